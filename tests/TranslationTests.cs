/*
 * Checks Localization lookups and OptionButton setup. Localization.language selects the language,
 * and each get method reads its own table. An unknown ID returns "NF:" plus the ID and logs an
 * enum error, an unrecognised code returns "UNKNOWN LANGUAGE", and an empty one returns "NO
 * LANGUAGE".
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class TranslationTests : SceneTest
{
    [Fact]
    public void EachTableGivesATextInTheCurrentLanguage()
    {
        Localization.language = "fr";
        Assert.Equal("Paramètres", Localization.getSettings("settings"));
        Assert.Equal("Retour", Localization.getGeneric("back"));
        Assert.Equal("Valider", Localization.getPopup("passwordCheck"));
        Assert.Equal("Mise à jour du launcher", Localization.getKolossusUpdater("kolossusSelfUpdater"));
        Localization.language = "pl";
        Assert.Equal("Ustawienia", Localization.getSettings("settings"));
        Assert.Equal("ODINSTALUJ", Localization.getUpdaterManager("uninstall"));
    }

    [Fact]
    public void UnknownIDsAndLanguagesTakeTheirErrorPaths()
    {
        Assert.Equal("NF:nothing", Localization.getPopup("nothing"));
        Assert.Contains("\"nothing\" is not a member of the \"Popups\" IDs enumeration.", log.ToString());
        // Codes are case-sensitive, so "EN" counts as unknown.
        Localization.language = "EN";
        Assert.Equal("UNKNOWN LANGUAGE", Localization.getGeneric("back"));
        Localization.language = "";
        Assert.Equal("NO LANGUAGE", Localization.getGeneric("back"));
    }

    /// <summary>
    /// ToUpper turns the translated text into "VALIDATE"; the untranslated prefix skips lookup
    /// before the first letter is raised; a missing ID keeps its NF text unmodified.
    /// </summary>
    [Theory]
    [InlineData("passwordCheck", OptionButton.TextMode.ToUpper, "VALIDATE")]
    [InlineData("back", OptionButton.TextMode.ToLower, "back")]
    [InlineData("untranslated_some text", OptionButton.TextMode.FirstToUpper, "Some text")]
    [InlineData("missing", OptionButton.TextMode.DoNotModify, "NF:missing")]
    public void OptionButtonSetsUpAButtonFromItsTextID(string textID, OptionButton.TextMode textMode, string shown)
    {
        Button button = new GameObject("Button").AddComponent<Button>();
        TMP_Text text = new GameObject("Text").AddComponent<TextMeshProUGUI>();
        text.transform.SetParent(button.transform);
        Button.ButtonClickedEvent action = new Button.ButtonClickedEvent();

        // Setup uses the very event object as onClick and the colour block's normal colour, and
        // the final false leaves the button not interactable.
        new OptionButton(textID, DialogPopup.green, action, textMode, false).Setup(button);

        Assert.Equal(shown, text.text);
        Assert.Same(action, button.onClick);
        Assert.Equal(DialogPopup.green.normalColor, button.colors.normalColor);
        Assert.False(button.interactable);
    }
}
