using System;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene for each test, with the settings as the launcher starts, stubs/ first
/// on PATH, and what the code logs kept in log.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected static readonly string root = FindRoot(AppContext.BaseDirectory);
    protected readonly StringWriter log = new StringWriter();
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
    readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        string stubs = Path.Combine(root, "stubs");
        if (!Environment.GetEnvironmentVariable("PATH").StartsWith(stubs))
            Environment.SetEnvironmentVariable("PATH", stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
        Console.SetOut(log);
        Localization.language = "en";
        WindowManager.closeAfterPlay = false;
        WindowManager.autoRefresh = 0;
        Build(Path.Combine(stubs, "online-data.json"));
    }

    /// <summary>
    /// The scene again, its self-update check reading the given online data.
    /// </summary>
    protected void BuildWithOnlineData(string json)
    {
        string file = Path.Combine(folder, "online-data.json");
        File.WriteAllText(file, json);
        Build(file);
    }

    protected static void Build(string onlineDataURL)
    {
        LauncherScene.Build(onlineDataURL);
        RunUntil(() => KolossusVersionManager.instance.state != KolossusVersionManager.State.Connecting);
    }

    protected static string Run(params string[] commands)
    {
        string screen = "";
        foreach (string command in commands)
            screen = Program.Run(command);
        return screen;
    }

    /// <summary>
    /// Frames until done, for work that goes on outside the frames (a download).
    /// </summary>
    protected static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500; i++)
        {
            Program.Run("wait 0");
            if (done())
                return;
            Thread.Sleep(10);
        }
        Assert.True(done());
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(folder, true);
    }

    static string FindRoot(string path) => File.Exists(Path.Combine(path, "Launcher.csproj")) ? path : FindRoot(Path.GetDirectoryName(path.TrimEnd('/')));
}
