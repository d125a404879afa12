/*
 * Drives the self-updater popup from the state of KolossusVersionManager. State and download
 * callbacks registered in Start rebuild the status text and button visibility through
 * OnStateChange, but only while the popup is active. Update handles Escape, shows the loading icon
 * while connecting, and reveals the refresh button after five seconds in NoConnexion. Closing is
 * allowed only when the manager reports canClose.
 */
using UnityEngine;
using UnityEngine.UI;
using Utilities;
using TMPro;
using UnityEngine.Events;
using UnityEngine.InputSystem;

public class SelfUpdaterUI : MonoBehaviour
{
    public TMP_Text title;
    public TMP_Text statusText;
    public Image progressBar;
    public Button closeButton;
    public Image loadIcon;

    public Buttons buttons;

    /// <summary>
    /// Maps the progress bar's 0–1 fill onto a 0–100 percentage, so setting 42 gives a fillAmount
    /// of 0.42.
    /// </summary>
    public float downloadPercentage { get => progressBar.fillAmount * 100f; set => progressBar.fillAmount = value/100f; }
    /// <summary>
    /// Unity's truthiness check turns a destroyed manager instance into a real null.
    /// </summary>
    public KolossusVersionManager manager => KolossusVersionManager.instance ? KolossusVersionManager.instance : null;
    public KolossusVersionManager.State state { get => manager.state; set => manager.state = value; }

    public bool isActive { get => gameObject.activeSelf; set => gameObject.SetActive(value); }

    public float refreshCountdown = 5f;

    // Start is called before the first frame update
    void Start()
    {
        // Updates that arrive while the popup is hidden are ignored; Show catches up through
        // UpdateTranslations, which calls OnStateChange.
        manager.updateStateCallback.AddListener((s) => { if (isActive) OnStateChange(); });
        manager.updateDownloadDataCallback.AddListener(() => { if (isActive) OnStateChange(); });
    }

    public void Show()
    {
        gameObject.SetActive(true);
        PopupsManager.OnPopupOpened();
        UpdateTranslations();
    }

    private void Update()
    {
        if (Keyboard.current[Key.Escape].wasPressedThisFrame && manager.canClose)
        {
            Cancel();
        }
        if (state == KolossusVersionManager.State.NoConnexion)
        {
            // The countdown runs only while the refresh button is hidden. It starts at 5 and loses
            // Time.deltaTime each frame, and once it drops below zero the button appears and the
            // counter resets to 5.
            if (!buttons.refresh.active)
            {
                if (refreshCountdown < 0f)
                {
                    buttons.refresh.active = true;
                    refreshCountdown = 5f;
                }
                else
                {
                    buttons.refresh.active = false;
                    refreshCountdown -= Time.deltaTime;
                }
            }
        }
        else if (buttons.refresh.active == true)
        {
            buttons.refresh.active = false;
            refreshCountdown = 5f;
        }
        loadIcon.gameObject.SetActive(state == KolossusVersionManager.State.Connecting);
    }


    public void OnStateChange()
    {
        closeButton.gameObject.SetActive(manager.canClose);

        // forceBuild is passed to niceNumber for both version strings; it is true when there is no
        // online data or when the two versions differ only in build.
        bool forceBuild = manager.onlineData == null || manager.currentVersion.IsSameVersionDifferentBuild(manager.onlineData.curVerNum);
        // The size is divided by 1024 twice and rounded to two decimals, so 5767168 gives 5.5.
        // Zero or missing metadata drops the MB suffix below.
        float size = manager.onlineData == null || manager.onlineData.downloadMeta == null ? 0f : (manager.onlineData.downloadMeta.GetSize() / 1024f / 1024f).RoundToDecimals(2);

        switch (state)
        {
            case KolossusVersionManager.State.NoConnexion: //Check manually
                statusText.text = Localization.getUpdaterManager("noConnexion");
                break;
            case KolossusVersionManager.State.Connecting: //Checks if update is neededS
                statusText.text = Localization.getUpdaterManager("connecting");
                break;
            case KolossusVersionManager.State.Updated: //upToDate
                statusText.text = Localization.getKolossusUpdater("kolossusUpdated").Replace("{cur}", manager.currentVersion.niceNumber(forceBuild));
                break;
            case KolossusVersionManager.State.Obsolete: //There's an update available
            case KolossusVersionManager.State.Unsupported:
                // Both states share one message whose first line comes from "kolossus" plus the
                // state name, such as kolossusObsolete.
                statusText.text = Localization.getKolossusUpdater("kolossus" + state.ToString()) + "\n" + Localization.getUpdaterManager("obsoleteCurLat").Replace("{cur}", manager.currentVersion.niceNumber(forceBuild)).Replace("{lat}", manager.onlineData.curVerNum.niceNumber(forceBuild)) + (size > 0f ? $" ({size:0.0} MB)" : "");
                break;
            case KolossusVersionManager.State.Error:
                statusText.text = Localization.getUpdaterManager("error") + (!string.IsNullOrEmpty(manager.errorCode) ? ": " + manager.errorCode : "");
                break;
            case KolossusVersionManager.State.MaintenanceMode:
                statusText.text = Localization.getKolossusUpdater("maintenanceMode");
                break;
            default:
                // Any other state closes the popup, though Cancel does nothing while the close
                // button is hidden.
                Cancel();
                break;
        };

        // Update appears only for Obsolete or Unsupported with a non-empty download URL; cancel
        // and install are always hidden here.
        buttons.update.active = (state == KolossusVersionManager.State.Obsolete || state == KolossusVersionManager.State.Unsupported) && !string.IsNullOrEmpty(manager.onlineData.URL);
        buttons.reinstall.active = state == KolossusVersionManager.State.Updated && !string.IsNullOrEmpty(manager.onlineData.URL);
        buttons.cancel.active = false;
        buttons.install.active = false;
    }

    public void UpdateTranslations()
    {
        title.text = Localization.getKolossusUpdater("kolossusSelfUpdater").ToUpper();
        statusText.text = "";
        buttons.refresh.Text = Localization.getUpdaterManager("refresh").FirstToUpper();
        buttons.update.Text = Localization.getUpdaterManager("update").ToUpper();
        buttons.reinstall.Text = Localization.getUpdaterManager("reinstall").FirstToUpper();
        buttons.install.Text = Localization.getUpdaterManager("install").ToUpper();
        buttons.cancel.Text = Localization.getGeneric("cancel").FirstToUpper();
        OnStateChange();
    }

    public void Cancel()
    {
        // The close button's visibility, set from canClose in OnStateChange, decides whether the
        // popup may close.
        if (!closeButton.gameObject.activeSelf)
            return;
        gameObject.SetActive(false);
        PopupsManager.OnPopupClosed();
    }

    public void Refresh()
    {
        manager.Refresh();
    }

    public void StartUpdate()
    {
        manager.StartDownload();
    }


    public void Install()
    {
        Debug.LogWarning("Installing not available on current platform. Shouldn't have triggered.");
    }

    [System.Serializable]
    public class Buttons
    {
        public OptionButton update;
        public OptionButton reinstall;
        public OptionButton refresh;

        public OptionButton cancel;
        public OptionButton install;

        [System.Serializable]
        public class OptionButton
        {
            public Button button;
            public TMP_Text text;

            public bool active { get => button.gameObject.activeSelf; set => button.gameObject.SetActive(value); }
            public string Text {get => text.text; set => text.text = value; }
        }
    }
}
