/*
 * Drives the launcher scene through SceneTest's Run and RunUntil, checking the screen text those
 * return and the console output kept in log. The custom-build test zips a temporary folder and
 * feeds its path to the custom-build prompt. It records each UpdaterManager state change together
 * with the folder link at that moment, to check the download, install and idle sequence and that
 * the link stays empty while busy. The other tests cover SideButton.GetCurrentLink for each game,
 * button and state, how side buttons render and react to clicks, greyed-out buttons with the
 * plugins tooltip dialog, and links inside text.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading;
using UnityEngine;
using Xunit;
using TypeButton = SideButton.TypeButton;

public class GameTests : SceneTest
{
    /// <summary>
    /// Looked up on every read rather than cached, so after each test's constructor rebuilds the
    /// scene it finds that scene's active UpdaterManager.
    /// </summary>
    static UpdaterManager game => GameObject.FindFirstObjectByType<UpdaterManager>(FindObjectsInactive.Exclude);

    [Fact]
    public void ACustomBuildFromALocalZipIsDownloadedAndInstalledOverTheGame()
    {
        string source = Path.Combine(folder, "build");
        Directory.CreateDirectory(source);
        File.WriteAllText(Path.Combine(source, "game.txt"), "custom build");
        string zip = Path.Combine(folder, "build.zip");
        ZipFile.CreateFromDirectory(source, zip);
        // Starting with no game folder shows that game.txt afterwards can only have come from the
        // zip.
        if (Directory.Exists(game.GetGamePath()))
            Directory.Delete(game.GetGamePath(), true);
        List<UpdaterManager.State> states = new List<UpdaterManager.State>();
        List<string> folderLinks = new List<string>();
        // Runs on each state change and samples the installation-folder link at that moment, which
        // is expected to be "" during Downloading and Installing and the game path once Idle.
        game.updateStateCallback.AddListener(delegate (UpdaterManager.State state)
        {
            states.Add(state);
            folderLinks.Add(SideButton.GetCurrentLink(game.game, TypeButton.InstallationFolder, game));
        });

        Assert.Contains("CUSTOM BUILD URL", Run("click CustomBuild"));
        Run("type " + zip, "key Enter");
        // Download and unpacking go on outside the frames, so frames keep running until three
        // states are recorded or RunUntil's 500 tries run out.
        RunUntil(() => states.Count == 3);

        Assert.Equal(new[] { UpdaterManager.State.Downloading, UpdaterManager.State.Installing, UpdaterManager.State.Idle }, states);
        Assert.Equal(new[] { "", "", game.GetGamePath() }, folderLinks);
        Assert.Equal("custom build", File.ReadAllText(Path.Combine(game.GetGamePath(), "game.txt")));
        Assert.False(File.Exists(Path.Combine(game.GetGamePath(), "download.zip")));
        Assert.False(PopupsManager.Password.gameObject.activeSelf);
        // Removes the installed folder so that later tests start without it.
        Directory.Delete(game.GetGamePath(), true);
    }

    [Theory]
    [InlineData("/tmp/b.zip", "file:///tmp/b.zip")]
    [InlineData("\"C:\\Games\\b.zip\"", "file:///C:/Games/b.zip")]
    [InlineData("https://cdn.example/b.zip", "https://cdn.example/b.zip")]
    public void FormatLocalPathMakesAFileURLOfAPath(string response, string url)
    {
        Assert.Equal(url, SettingsPopup.FormatLocalPath(response));
    }

    [Fact]
    public void FolderLinksFollowTheGameAndItsState()
    {
        string gamePath = game.GetGamePath();
        Assert.EndsWith("IFSCL", gamePath);
        Assert.Equal(gamePath, SideButton.GetCurrentLink(Game.IFSCL, TypeButton.InstallationFolder, game));
        // The plugins link is the installation path with two subfolders appended.
        Assert.Equal(Path.Combine(gamePath, "LyokoAPI", "Plugins"), SideButton.GetCurrentLink(Game.IFSCL, TypeButton.PluginsFolder, game));
        Assert.EndsWith("IFSCL", SideButton.GetCurrentLink(Game.IFSCL, TypeButton.SavedDataFolder, game));
        // Without the UpdaterManager argument the saved-data link is "", while with it the link
        // ends like the game path.
        Assert.Equal("", SideButton.GetCurrentLink(Game.IFSCL, TypeButton.SavedDataFolder));

        // While Installing, both the installation and the plugins links are "".
        game.state = UpdaterManager.State.Installing;
        Assert.Equal("", SideButton.GetCurrentLink(Game.IFSCL, TypeButton.InstallationFolder, game));
        Assert.Equal("", SideButton.GetCurrentLink(Game.IFSCL, TypeButton.PluginsFolder, game));

        game.state = UpdaterManager.State.Idle;
        // For this other game even the plugins link is "", and for Game.Nothing so is the
        // installation link.
        game.game = Game.LyokoConquerors;
        Assert.Equal("", SideButton.GetCurrentLink(Game.LyokoConquerors, TypeButton.PluginsFolder, game));
        game.game = Game.Nothing;
        Assert.Equal("", SideButton.GetCurrentLink(Game.Nothing, TypeButton.InstallationFolder, game));
    }

    [Fact]
    public void SideButtonsShowTheirLabelAndIconAndOpenTheirLinks()
    {
        // "wait 0" runs one frame with no input and returns the screen text, used here only to
        // read the layout.
        string screen = Run("wait 0");
        Assert.Contains("website: button\n      Images: [socialNetworkIcon_website]\n      Text: \"Website\"", screen);
        Assert.Contains("Small: [folderIconLapi]", screen);
        Assert.Contains("language: button\n      Images: [en]", screen);

        // Switching language before the click makes the website link end in that language code.
        Localization.language = "fr";
        Run("click website");
        Assert.Contains("OpenURL: https://www.game-site.example/fr", log.ToString());

        // With the folder deleted, the click must create it before the open command runs; that
        // command shows up in log through the stubs SceneTest puts first on PATH.
        if (Directory.Exists(game.GetGamePath()))
            Directory.Delete(game.GetGamePath(), true);
        Run("click installationFolder");
        Assert.True(Directory.Exists(game.GetGamePath()));
        Assert.Contains($"Running open -R \"{game.GetGamePath()}\"", log.ToString());

        Run("click language");
        Assert.True(PopupsManager.Languages.active);
    }

    [Fact]
    public void ButtonsWithoutALinkGreyOutAndThePluginsTooltipTellsOfAGameWithoutLyokoAPI()
    {
        game.game = Game.LyokoConquerors;
        // The callback is invoked by hand so that the side buttons refresh for the new game;
        // clicking the disabled website button then logs nothing.
        game.gameChangedCallback.Invoke();
        string screen = Run("click website");
        Assert.Contains("website: button disabled alpha 0.4", screen);
        Assert.DoesNotContain("Link clicked", log.ToString());

        screen = Run("click pluginsFolder/Tooltip");
        Assert.Contains("LyokoAPI allows you to use Plugins", screen);
        Assert.Contains("This game does not integrate LyokoAPI as of now", screen);
        Assert.Contains("Text: \"Join LyokoAPI on Discord\"", screen);
        // The tooltip opens a dialog whose first button opens the plugins chat link and closes the
        // dialog.
        Run("click DialogButton0");
        Assert.Contains("OpenURL: https://chat.example/plugins-server", log.ToString());
        Assert.False(PopupsManager.Dialog.isActive);
    }

    [Fact]
    public void ClickingALinkInATextFollowsIt()
    {
        // Clicks at points inside the Links text: rows 20 units apart hit a link, the maintenance
        // message, and another link, while x 200 hits nothing and leaves log unchanged.
        Run("click Links 5 5");
        Assert.Contains("OpenURL: https://docs.example/document/changelog-1/", log.ToString());
        Assert.Contains("We are currently performing some updates", Run("click Links 5 25"));
        Run("click Links 5 45");
        Assert.Contains("OpenURL: https://forum.example/", log.ToString());
        string logged = log.ToString();
        Run("click Links 200 5");
        Assert.Equal(logged, log.ToString());

        string touched = Path.Combine(folder, "touched");
        // LinkClicked returns true for this process link; the doubled single quotes wrap the file
        // argument.
        Assert.True(TMPLinkManager.LinkClicked($"process_touch ''{touched}''"));
        // The started process may finish later, so the file is polled for up to 100 × 20 ms = 2 s.
        for (int i = 0; i < 100 && !File.Exists(touched); i++)
            Thread.Sleep(20);
        Assert.True(File.Exists(touched));
    }
}
