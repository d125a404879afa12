using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One game's panel: the game's folders, its online data, and the download and install of a build
/// over the game's folder.
/// </summary>
public class UpdaterManager : MonoBehaviour
{
    public enum State
    {
        Idle,
        Downloading,
        Installing
    }

    public Game game;
    public State state = State.Idle;
    public OnlineDataGame onlineData;

    public UnityEvent<State> updateStateCallback = new UnityEvent<State>();
    public UnityEvent gameChangedCallback = new UnityEvent();

    /// <summary>
    /// The game's folder, beside the launcher.
    /// </summary>
    public string GetGamePath()
    {
        return game == Game.Nothing ? "" : Path.Combine(AppContext.BaseDirectory, game.ToString());
    }

    public string GetSavedDataPath()
    {
        return game == Game.Nothing ? "" : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), game.ToString());
    }

    /// <summary>
    /// The LyokoAPI plugins folder, "" for a game that doesn't integrate LyokoAPI.
    /// </summary>
    public string GetPluginsPath()
    {
        return game == Game.IFSCL ? Path.Combine(GetGamePath(), "LyokoAPI", "Plugins") : "";
    }

    /// <summary>
    /// Downloads the build at onlineData.URL (a zip), then installs it over the game's folder.
    /// </summary>
    public void StateDownloading()
    {
        StartCoroutine(DownloadAndInstall());
    }

    private IEnumerator DownloadAndInstall()
    {
        SetState(State.Downloading);
        string gamePath = GetGamePath();
        string archive = Path.Combine(gamePath, "download.zip");
        Directory.CreateDirectory(gamePath);
        using WebClient client = new WebClient();
        Task download = client.DownloadFileTaskAsync(onlineData.URL, archive);
        while (!download.IsCompleted)
            yield return null;

        if (!download.IsFaulted)
        {
            SetState(State.Installing);
            yield return null;
        }
        try
        {
            // Wait rethrows the download's error.
            download.Wait();
            ZipFile.ExtractToDirectory(archive, gamePath, true);
        }
        catch (Exception e)
        {
            Debug.LogError("The build could not be installed: " + e.GetBaseException().Message);
        }
        File.Delete(archive);
        SetState(State.Idle);
    }

    private void SetState(State newState)
    {
        state = newState;
        updateStateCallback.Invoke(newState);
    }
}
