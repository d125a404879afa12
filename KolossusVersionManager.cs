using System;
using System.Collections;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The launcher's own update check: reads the launcher's online data from onlineDataURL and
/// compares it with currentVersion.
/// </summary>
public class KolossusVersionManager : MonoBehaviour
{
    public enum State
    {
        NoConnexion,
        Connecting,
        Updated,
        Obsolete,
        Unsupported,
        Error,
        MaintenanceMode
    }

    public static KolossusVersionManager instance;

    public SelfUpdaterUI UI;
    public Version currentVersion;

    /// <summary>
    /// An http(s) or file URL, or a local path.
    /// </summary>
    public string onlineDataURL;

    public OnlineDataGame onlineData;
    public string errorCode;

    public UnityEvent<State> updateStateCallback = new UnityEvent<State>();
    public UnityEvent updateDownloadDataCallback = new UnityEvent();

    private State _state;
    public State state
    {
        get { return _state; }
        set
        {
            _state = value;
            updateStateCallback.Invoke(value);
        }
    }

    /// <summary>
    /// The self-updater may not be dismissed while the launcher must be updated or is in
    /// maintenance.
    /// </summary>
    public bool canClose => state != State.Unsupported && state != State.MaintenanceMode;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        Refresh();
    }

    public void Refresh()
    {
        state = State.Connecting;
        StartCoroutine(FetchOnlineData());
    }

    private IEnumerator FetchOnlineData()
    {
        using WebClient client = new WebClient();
        Task<string> download = client.DownloadStringTaskAsync(onlineDataURL);
        while (!download.IsCompleted)
            yield return null;

        if (download.IsFaulted)
        {
            state = State.NoConnexion;
            yield break;
        }

        try
        {
            onlineData = JsonUtility.FromJson<OnlineDataGame>(download.Result);
            errorCode = onlineData?.curVerNum == null ? "no version in the online data" : "";
        }
        catch (Exception e)
        {
            onlineData = null;
            errorCode = e.Message;
        }

        if (errorCode != "")
        {
            state = State.Error;
            yield break;
        }

        updateDownloadDataCallback.Invoke();
        if (onlineData.maintenanceMode)
            state = State.MaintenanceMode;
        else if (currentVersion.CompareTo(onlineData.minVerNum) < 0)
            state = State.Unsupported;
        else if (currentVersion.CompareTo(onlineData.curVerNum) < 0)
            state = State.Obsolete;
        else
            state = State.Updated;
    }

    /// <summary>
    /// The launcher can't install itself on this platform (see SelfUpdaterUI.Install): the
    /// system downloads the new version.
    /// </summary>
    public void StartDownload()
    {
        Application.OpenURL(onlineData.URL);
    }
}
