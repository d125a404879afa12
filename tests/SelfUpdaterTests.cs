/*
 * Rebuilds the scene with generated online data for each case and checks the resulting
 * KolossusVersionManager state and the SelfUpdaterUI text and buttons. The expected texts show a
 * running launcher at 1.1.0. OnlineData sets the latest and minimum versions as 1.minor, the
 * maintenance flag, the download URL and the size.
 */
using System.Collections.Generic;
using Xunit;
using State = KolossusVersionManager.State;

public class SelfUpdaterTests : SceneTest
{
    static KolossusVersionManager manager => KolossusVersionManager.instance;
    static SelfUpdaterUI ui => PopupsManager.SelfUpdater;

    /// <summary>
    /// Example: (false, 0, 2) gives minimum 1.0 and latest 1.2, so Obsolete. A minimum of 1.2 gives
    /// Unsupported, and a latest of 1.1 gives Updated. With maintenance true the state is
    /// MaintenanceMode even though the versions alone would give Obsolete. The size 15728640 bytes
    /// is 15 × 1048576, shown as "15.0 MB".
    /// </summary>
    static string OnlineData(bool maintenance, int minimumMinor, int latestMinor) =>
        $"{{\"curVerNum\":{{\"major\":1,\"minor\":{latestMinor}}},\"minVerNum\":{{\"major\":1,\"minor\":{minimumMinor}}}," +
        $"\"maintenanceMode\":{maintenance.ToString().ToLower()},\"URL\":\"https://downloads.example/launcher.zip\",\"downloadMeta\":{{\"size\":15728640}}}}";

    [Theory]
    [InlineData(true, 0, 2, State.MaintenanceMode)]
    [InlineData(false, 2, 2, State.Unsupported)]
    [InlineData(false, 0, 2, State.Obsolete)]
    [InlineData(false, 0, 1, State.Updated)]
    public void RefreshGivesTheStateThatTheOnlineDataCallsFor(bool maintenance, int minimumMinor, int latestMinor, State expected)
    {
        BuildWithOnlineData(OnlineData(maintenance, minimumMinor, latestMinor));
        Assert.Equal(expected, manager.state);
    }

    [Fact]
    public void AnAnswerThatIsNotTheDataGivesAnError()
    {
        // An answer that is not the expected JSON leads to Error, and the UI shows the
        // download-error prefix.
        BuildWithOnlineData("<html>Not found</html>");
        Assert.Equal(State.Error, manager.state);
        ui.Show();
        Assert.Contains("An error has occurred during the download: ", ui.statusText.text);
    }

    [Fact]
    public void TheObsoleteLauncherShowsBothVersionsAndTheSizeAndUpdateOpensTheDownload()
    {
        // The default stub data leaves the launcher obsolete, so Update shows and Reinstall does
        // not.
        string screen = Run("click options", "click Row0");
        Assert.Contains("A new version of the launcher is available.", screen);
        Assert.Contains("Current: 1.1.0 → Latest: 1.2.0 (15.0 MB)", screen);
        Assert.True(ui.buttons.update.active);
        Assert.False(ui.buttons.reinstall.active);

        Run("click Update");
        Assert.Contains("OpenURL: https://downloads.example/launcher/1.2.0.zip", log.ToString());

        // Only the latest version's "minor":1} is followed by a brace, so it alone gains build 3,
        // and both versions are then shown with four parts.
        BuildWithOnlineData(OnlineData(false, 0, 1).Replace("\"minor\":1}", "\"minor\":1,\"build\":3}"));
        ui.Show();
        Assert.EndsWith("Current: 1.1.0.0 → Latest: 1.1.0.3 (15.0 MB)", ui.statusText.text);
    }

    [Fact]
    public void AnUpToDateLauncherOffersToReinstall()
    {
        BuildWithOnlineData(OnlineData(false, 0, 1));
        ui.Show();
        Assert.Equal("The launcher is up to date (1.1.0).", ui.statusText.text);
        Assert.True(ui.buttons.reinstall.active);
        Assert.False(ui.buttons.update.active);
    }

    [Fact]
    public void WithoutConnectionRefreshAppearsAfterFiveSeconds()
    {
        // Nothing answers on this local port, so the check ends in NoConnexion.
        Build("http://127.0.0.1:9/");
        Assert.Equal(State.NoConnexion, manager.state);
        ui.Show();
        Assert.Equal("Impossible to establish a connection to the Internet", ui.statusText.text);

        // The refresh button is still hidden after 45 frames and shown after 55.
        for (int frame = 0; frame < 45; frame++)
            Run("wait 0");
        Assert.False(ui.buttons.refresh.active);
        for (int frame = 0; frame < 10; frame++)
            Run("wait 0");
        Assert.True(ui.buttons.refresh.active);

        List<State> states = new List<State>();
        // Clicking Refresh first reports Connecting and hides the button again.
        manager.updateStateCallback.AddListener(states.Add);
        Run("click Refresh");
        Assert.Equal(State.Connecting, states[0]);
        Assert.False(ui.buttons.refresh.active);
    }

    [Fact]
    public void EscapeDoesNotCloseTheSelfUpdaterOfAnUnsupportedLauncher()
    {
        // An unsupported launcher hides the close button and stays open on Escape.
        BuildWithOnlineData(OnlineData(false, 2, 2));
        ui.Show();
        Assert.False(ui.closeButton.gameObject.activeSelf);
        Run("key Escape");
        Assert.True(ui.isActive);
    }
}
