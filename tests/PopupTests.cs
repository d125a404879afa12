/*
 * Shows the password prompt, dialogs and language popup directly through PopupsManager and drives
 * them with Run. Check plays the caller's password check: it records the text and reopens the
 * prompt with an error for anything but "secret", so the prompt stays open after a wrong entry and
 * closes on the right one. cancelled records whether the cancel callback ran. background tells
 * whether the shared backdrop is active, which must go away together with its popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PopupTests : SceneTest
{
    static PasswordPopup password => PopupsManager.Password;
    static bool background => PopupsManager.Instance.background.gameObject.activeSelf;

    /// <summary>
    /// xUnit makes a new instance for each test, so these start empty and false every time.
    /// </summary>
    string checkedText;
    bool cancelled;

    /// <summary>
    /// A check that reports a wrong password, as a caller does: by showing the prompt again with the error.
    /// </summary>
    void Check(string text)
    {
        checkedText = text;
        if (text != "secret")
            password.Show(Check, Cancel, text, true, true);
    }

    void Cancel() => cancelled = true;

    [Fact]
    public void TypingEnablesOkAndEnterChecksAndClosesUnlessTheCheckReportsAnError()
    {
        // Emptying the field disables OK, and typing re-enables it.
        password.Show(Check, Cancel, "x");
        Assert.True(background);

        password.inputField.text = "";
        Assert.False(password.okButton.interactable);
        string screen = Run("type wrong", "key Enter");
        Assert.True(password.okButton.interactable);
        Assert.Equal("wrong", checkedText);
        Assert.Contains("Password mismatch", screen);
        Assert.True(password.gameObject.activeSelf);

        Run("type secret", "key Enter");
        Assert.Equal("secret", checkedText);
        Assert.False(password.gameObject.activeSelf);
        Assert.False(background);
    }

    [Fact]
    public void EscapeAsksToConfirmAndOnlyTheConfirmingButtonCancels()
    {
        // With the fourth argument true, Escape opens a confirmation dialog instead of cancelling.
        password.Show(Check, Cancel, "", true);

        string screen = Run("key Escape");
        Assert.Contains("The previously installed version should be restored", screen);
        // The second dialog button only dismisses the dialog; the prompt and backdrop stay, and
        // only the first button runs Cancel.
        Run("click DialogButton1");
        Assert.False(cancelled);
        Assert.False(PopupsManager.Dialog.isActive);
        Assert.True(password.gameObject.activeSelf);
        Assert.True(background);

        Run("key Escape", "click DialogButton0");
        Assert.True(cancelled);
        Assert.False(password.gameObject.activeSelf);
        Assert.False(background);
    }

    [Fact]
    public void EscapeWithoutConfirmCancelsAtOnce()
    {
        // Unlike the confirming prompt above, Escape here calls Cancel without a dialog.
        password.ShowCustom(Check, Cancel, "promptCustomBuild");
        Run("key Escape");
        Assert.True(cancelled);
        Assert.False(password.gameObject.activeSelf);
    }

    [Fact]
    public void AnInfoDialogShowsItsTextAndButtonsThenItsCloseButtonRunsTheAction()
    {
        bool closed = false;
        Button.ButtonClickedEvent extra = new Button.ButtonClickedEvent();
        // The "untranslated_" prefix shows the rest as is without lookup, and the screen text has
        // the colour tags removed. The extra button becomes DialogButton0 and OK becomes
        // DialogButton1, so no third button exists.
        PopupsManager.Dialog.Show(DialogPopup.Type.Info, "untranslated_A <color=red>plain</color> text", delegate { closed = true; },
            new OptionButton("untranslated_more", DialogPopup.green, extra));

        string screen = Run("wait 0");
        Assert.Contains("Text: \"A plain text\"", screen);
        Assert.Contains("Text: \"More\"", screen);
        Assert.Contains("Text: \"OK\"", screen);
        Assert.DoesNotContain("DialogButton2", screen);

        Run("click DialogButton1");
        Assert.True(closed);
        Assert.False(PopupsManager.Dialog.isActive);
        Assert.False(background);
    }

    [Fact]
    public void TheDialogsScrollViewTakesItsTextsSizeUpToItsMaxima()
    {
        // A short text gives a 50 x 20 scroll view, while the long maintenance text is expected to
        // stop at 800 x 80.
        PopupsManager.Dialog.Show(DialogPopup.Type.Info, "untranslated_Short");
        Assert.Contains("dialog scroll view: 50 x 20", Run("wait 0"));

        PopupsManager.Dialog.Show(DialogPopup.Type.Info, "stateMaintenanceMode_popup");
        Assert.Contains("dialog scroll view: 800 x 80", Run("wait 0"));
    }

    [Fact]
    public void PickingALanguageTranslatesTheOpenTextsAndTheLanguageButton()
    {
        // Row2 of the main settings opens language selection. Picking pl sets the language, closes
        // the popup, retranslates the open settings, and swaps the language button's sprite.
        Run("click options", "click Row2");
        Assert.Equal("LANGUAGE SELECTION", PopupsManager.Languages.title.text);

        string screen = Run("click pl", "wait 0");
        Assert.Equal("pl", Localization.language);
        Assert.False(PopupsManager.Languages.active);
        Assert.Contains("Title: \"USTAWIENIA\"", screen);
        Assert.Contains("Text: \"Język\"", screen);
        Assert.Equal("pl", Program.Find("language/Images").GetComponent<Image>().sprite.name);
    }
}
