/*
 * Checks the settings popup through its rows. Row(id) finds a row in the current menu's button
 * list by id, and the same rows are clicked on screen as "RowN". The theory sets row 0 up directly
 * with each type and value and compares its icon sprite, whether the icon shows, and its normal
 * colour. The facts walk the main, auto-refresh and chat menus and check that popups opened from
 * the menu return to it.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : SceneTest
{
    static SettingsPopup settings => PopupsManager.Settings;

    /// <summary>
    /// Returns null when no row in the current list has that id.
    /// </summary>
    static SettingsButton Row(int id) => settings.buttons.Find(b => b.id == id);

    [Theory]
    [InlineData(SettingsButton.ButtonType.Button, -1, null, 12, 120, 135)]
    [InlineData(SettingsButton.ButtonType.Toggle, 1, "Tick", 92, 200, 9)]
    [InlineData(SettingsButton.ButtonType.Toggle, 0, "Empty", 70, 74, 75)]
    [InlineData(SettingsButton.ButtonType.TickCross, 0, "Cross", 92, 9, 9)]
    [InlineData(SettingsButton.ButtonType.Update, 0, "Tick", 92, 200, 9)]
    [InlineData(SettingsButton.ButtonType.Update, 1, "Kolossus_Obsolete", 92, 9, 9)]
    [InlineData(SettingsButton.ButtonType.Update, 2, "Kolossus_Deprecated", 92, 9, 9)]
    public void ARowShowsTheIconAndColoursOfItsTypeAndValue(SettingsButton.ButtonType type, int value, string icon, byte r, byte g, byte b)
    {
        SettingsButton row = Row(0);
        row.Setup("Row", type, value);

        // Only a null icon hides the image; Toggle at 0 still shows its "Empty" icon.
        Assert.Equal(icon, row.toggableImage.sprite ? row.toggableImage.sprite.name : null);
        Assert.Equal(icon != null, row.toggableImage.gameObject.activeSelf);
        // The bytes go through Color32 so that 92 compares as 92/255 in Color.
        Assert.Equal((Color)new Color32(r, g, b, 255), row.button.colors.normalColor);
    }

    [Fact]
    public void TheMainMenuLeadsToAutoRefreshAndBackAndItsToggleFlips()
    {
        string screen = Run("click options");
        Assert.Contains("Title: \"SETTINGS\"", screen);
        // The main menu is expected at height 325, auto-refresh at 425, and the chat menu at 175.
        Assert.Contains("settings popup height: 325", screen);
        Assert.Equal("Kolossus_Obsolete", Row(0).toggableImage.sprite.name);

        screen = Run("click Row4");
        Assert.Contains("Title: \"AUTO-REFRESH\"", screen);
        Assert.Contains("settings popup height: 425", screen);
        Assert.Equal("Tick", Row(0).toggableImage.sprite.name);

        // In auto-refresh, Row3 changes autoRefresh from the constructor's 0 to 10 and moves the
        // tick from row 0 to row 3.
        Run("click Row3");
        Assert.Equal(10, WindowManager.autoRefresh);
        Assert.Equal("Tick", Row(3).toggableImage.sprite.name);
        Assert.False(Row(0).toggableImage.gameObject.activeSelf);

        // Row10 returns to the main menu, where row 4 is now ticked and Row3 flips closeAfterPlay
        // from false to true.
        Run("click Row10");
        Assert.Equal(SettingsPopup.Menu.Settings, settings.menuType);
        Assert.Equal("Tick", Row(4).toggableImage.sprite.name);

        Run("click Row3");
        Assert.True(WindowManager.closeAfterPlay);
        Assert.Equal("Tick", Row(3).toggableImage.sprite.name);

        Run("key Escape");
        Assert.False(settings.active);
    }

    [Fact]
    public void TheAboutDialogClosesTheSettingsAndItsButtonOpensThemAgain()
    {
        // The about dialog replaces the settings, and its button brings them back.
        string screen = Run("click options", "click Row6");
        Assert.False(settings.active);
        Assert.Contains("Created by Taro Ven.", screen);

        Run("click DialogButton0");
        Assert.False(PopupsManager.Dialog.isActive);
        Assert.True(settings.active);
    }

    [Fact]
    public void TheLanguagesAndSelfUpdaterRowsOpenTheirPopupsAndTheMenuComesBackWhenTheyClose()
    {
        // While languages is open the settings rows are gone and the title is empty; Escape plus a
        // frame restores the menu.
        string screen = Run("click options", "click Row2");
        Assert.True(PopupsManager.Languages.active);
        Assert.DoesNotContain("Row0", screen);
        Assert.Equal("", settings.title.text);

        Run("key Escape", "wait 0");
        Assert.False(PopupsManager.Languages.active);
        Assert.Equal(SettingsPopup.Menu.Settings, settings.menuType);
        Assert.Equal("SETTINGS", settings.title.text);

        Run("click Row0");
        Assert.True(PopupsManager.SelfUpdater.isActive);
        Run("key Escape", "wait 0");
        Assert.False(PopupsManager.SelfUpdater.isActive);
        Assert.Equal(SettingsPopup.Menu.Settings, settings.menuType);
        Assert.True(settings.active);
    }

    [Fact]
    public void TheDiscordSideButtonOpensTheDiscordMenu()
    {
        // The side button opens the settings popup in its own short menu, whose Row1 opens the
        // help chat link.
        string screen = Run("click discord");
        Assert.Contains("Title: \"DISCORD\"", screen);
        Assert.Contains("settings popup height: 175", screen);

        Run("click Row1");
        Assert.Contains("OpenURL: https://chat.example/help-server", log.ToString());

        Run("key Escape");
        Assert.False(settings.active);
    }
}
