/*
 * Runs a settings popup that rebuilds one shared set of SettingsButton components for whichever
 * Menu is current. InstantiateMenuType records the menu, deactivates and re-initializes every
 * button through Action, then shows or hides its own canvas group, sets the title and resizes the
 * panel. Action with the Click type then changes WindowManager settings, switches menus or opens
 * other popups. For Languages and KolossusUpdater another UI takes over, and Update returns to
 * Settings when that UI closes or Escape is pressed. The popup can also prompt for a custom build
 * location and hand it to an UpdaterManager as a download source.
 */
using System;
using System.Collections.Generic;
using Translations;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Utilities;

public class SettingsPopup : MonoBehaviour
{
    /// <summary>
    /// Selects which branch of Action configures the shared buttons and, through UpdateTitle, which
    /// localization key names the title; for Languages and KolossusUpdater this popup hides itself
    /// and another UI is shown instead.
    /// </summary>
    public enum Menu
    {
        Settings,
        DiscordRPC,
        AutoRefresh,
        Languages,
        KolossusUpdater,
        Discord
    }

    /// <summary>
    /// Current menu; in this class it is assigned only by InstantiateMenuType, and Action, Update,
    /// Back and UpdateTitle all read it.
    /// </summary>
    public Menu menuType;
    public TMP_Text title;
    public RectTransform popup;
    public VerticalLayoutGroup buttonsContainer;
    /// <summary>
    /// Buttons reused by every menu; Action matches on each one's id, so an id means different
    /// things per menu, e.g. id 0 is the updater entry in Settings but the zero-minute option in
    /// AutoRefresh.
    /// </summary>
    public List<SettingsButton> buttons = new List<SettingsButton>();

    CanvasGroup _cg = null;

    /// <summary>
    /// Hides through the CanvasGroup only, so the GameObject stays active and Update keeps running,
    /// which lets it notice a sub-UI closing. The getter reports true only at full alpha.
    /// </summary>
    public bool cgEnabled
    {
        get { return cg.alpha == 1; }
        set
        {
            cg.alpha = value ? 1 : 0;
            cg.blocksRaycasts = value;
        }
    }

    /// <summary>
    /// Every assignment toggles the GameObject and also tells PopupsManager whether the popup
    /// opened or closed, so Show and Cancel go through here rather than calling SetActive directly.
    /// </summary>
    public bool active
    {
        get { return gameObject.activeSelf; }
        set
        {
            gameObject.SetActive(value);
            if (value) PopupsManager.OnPopupOpened();
            else PopupsManager.OnPopupClosed();
        }
    }

    /// <summary>
    /// Lazily cached; GetComponent runs again only while the cache is null.
    /// </summary>
    CanvasGroup cg
    {
        get
        {
            if (_cg == null)
                _cg = GetComponent<CanvasGroup>();

            return _cg;
        }
    }

    /// <summary>
    /// Any version-manager state change rebuilds the current menu while the popup is open, so the
    /// updater entry's info state stays current.
    /// </summary>
    void Start()
    {
        KolossusVersionManager.instance.updateStateCallback.AddListener(delegate (KolossusVersionManager.State s) { if (active) RefreshMenu(); });
    }

    /// <summary>
    /// Activates before building so the popup is open when the buttons are laid out; it always
    /// starts on the Settings menu.
    /// </summary>
    public void Show()
    {
        active = true;
        InstantiateMenuType(Menu.Settings);
    }

    /// <summary>
    /// Opens straight into the Discord menu, whose Back closes the popup instead of returning to
    /// Settings.
    /// </summary>
    public void ShowDiscord()
    {
        active = true;
        InstantiateMenuType(Menu.Discord);
    }

    /// <summary>
    /// ForceUpdateCanvases makes preferredHeight reflect buttons just shown or hidden; the panel
    /// gets 75 units on top of that with a floor of 150, e.g. a preferred height of 40 gives 150
    /// and 300 gives 375. Only the height changes.
    /// </summary>
    public void CheckPopupSize()
    {
        Canvas.ForceUpdateCanvases();
        float height = Mathf.Max(buttonsContainer.preferredHeight + 75, 150);
        popup.sizeDelta = new Vector2(popup.sizeDelta.x, height);
    }

    /// <summary>
    /// Rebuilds the current menu in place, e.g. after a setting or the translations change.
    /// </summary>
    public void RefreshMenu()
    {
        InstantiateMenuType(menuType);
    }

    /// <summary>
    /// menuType is set before the loop because Action dispatches on it, and the size check runs
    /// last so it measures the buttons as initialized.
    /// </summary>
    public void InstantiateMenuType(Menu type)
    {
        menuType = type;

        // Each button is deactivated, then initialized for the new menu; an id that no branch
        // handles only gets RefreshUI.
        foreach (var b in buttons)
        {
            b.gameObject.SetActive(false);
            Action(b, SettingsButton.ActionType.Initialize);
        }

        // For these two menus the popup stays active but invisible while the other UI is shown;
        // Update calls Back once that UI is no longer active.
        if (menuType == Menu.Languages)
        {
            cgEnabled = false;
            PopupsManager.Languages.Show();
        }
        else if (menuType == Menu.KolossusUpdater)
        {
            cgEnabled = false;
            KolossusVersionManager.instance.UI.Show();
        }
        else
            cgEnabled = true;

        UpdateTitle();
        CheckPopupSize();
    }

    /// <summary>
    /// Dispatches on menuType, then button.id, then action: Initialize fills label, type and state
    /// through Setup, Click performs the entry's effect. Ids without a case do nothing in that
    /// menu. RefreshUI runs after every call, including clicks that have already rebuilt the menu.
    /// </summary>
    public void Action(SettingsButton button, SettingsButton.ActionType action)
    {
        switch (menuType)
        {
            case Menu.Settings:
                switch (button.id)
                {
                    case 0: //Kolossus Updater
                        switch (action)
                        {
                            case SettingsButton.ActionType.Initialize:
                                // Maps the version state to an info index: Updated 0, Obsolete 1,
                                // Unsupported 2; any other state gives -1 and a plain button with
                                // no info.
                                KolossusVersionManager.State state = KolossusVersionManager.instance.state;

                                int st = -1;
                                if (state == KolossusVersionManager.State.Updated)
                                    st = 0;
                                else if (state == KolossusVersionManager.State.Obsolete)
                                    st = 1;
                                else if (state == KolossusVersionManager.State.Unsupported)
                                    st = 2;

                                button.Setup(Localization.getKolossusUpdater("kolossusSelfUpdater"), st == -1 ? SettingsButton.ButtonType.Nothing : SettingsButton.ButtonType.Info, st);
                                break;

                            case SettingsButton.ActionType.Click:
                                InstantiateMenuType(Menu.KolossusUpdater);
                                break;
                        }
                        break;

                    case 2: //Languages
                        switch (action)
                        {
                            case SettingsButton.ActionType.Initialize:
                                button.Setup(Localization.getSettings("languageSelection").FirstToUpper());
                                break;

                            case SettingsButton.ActionType.Click:
                                InstantiateMenuType(Menu.Languages);
                                break;
                        }
                        break;

                    case 3: //Close after launching
                        switch (action)
                        {
                            case SettingsButton.ActionType.Initialize:
                                // The toggle's state is 1 while closeAfterPlay is on and 0
                                // otherwise; a click only flips the flag.
                                button.Setup(Localization.getSettings("closeAfterPlay"), SettingsButton.ButtonType.Toggle, WindowManager.closeAfterPlay ? 1 : 0);
                                break;
                            case SettingsButton.ActionType.Click:
                                WindowManager.closeAfterPlay = !WindowManager.closeAfterPlay;
                                break;
                        }
                        break;

                    case 4: //Auto-refresh games
                        switch (action)
                        {
                            case SettingsButton.ActionType.Initialize:
                                // Shown as selected with state 1 whenever any interval is set, and
                                // state 0 when autoRefresh is 0.
                                button.Setup(Localization.getSettings("autoRefresh"), SettingsButton.ButtonType.Selected, WindowManager.autoRefresh == 0 ? 0 : 1);
                                break;
                            case SettingsButton.ActionType.Click:
                                InstantiateMenuType(Menu.AutoRefresh);
                                break;
                        }
                        break;

                    case 6: //About
                        switch (action)
                        {
                            case SettingsButton.ActionType.Initialize:
                                button.Setup(Localization.getSettings("about"));
                                break;
                            case SettingsButton.ActionType.Click:
                                // The dialog's callback reopens Settings, and Cancel closes this
                                // popup in the meantime.
                                PopupsManager.Dialog.Show(DialogPopup.Type.About, delegate { Show(); });
                                Cancel();
                                break;
                        }
                        break;

                }
                break;

            // Ids 0 to 5 stand for 0, 1, 5, 10, 30 and 60 minutes. An entry is Selected with state
            // 1 only when WindowManager.autoRefresh equals its minutes, e.g. a value of 10 marks
            // only id 3; a click stores the minutes and rebuilds so the mark moves.
            case Menu.AutoRefresh:
                switch (button.id)
                {
                    case 0: //0
                        switch (action)
                        {
                            case SettingsButton.ActionType.Initialize:
                                int time = 0;
                                bool isActive = WindowManager.autoRefresh == time;
                                button.Setup(GetAutoRefreshText(time), isActive ? SettingsButton.ButtonType.Selected : SettingsButton.ButtonType.Nothing, isActive ? 1 : 0);
                                break;
                            case SettingsButton.ActionType.Click:
                                WindowManager.autoRefresh = 0;
                                RefreshMenu();
                                break;
                        }
                        break;

                    case 1: //1
                        switch (action)
                        {
                            case SettingsButton.ActionType.Initialize:
                                int time = 1;
                                bool isActive = WindowManager.autoRefresh == time;
                                button.Setup(GetAutoRefreshText(time), isActive ? SettingsButton.ButtonType.Selected : SettingsButton.ButtonType.Nothing, isActive ? 1 : 0);
                                break;
                            case SettingsButton.ActionType.Click:
                                WindowManager.autoRefresh = 1;
                                RefreshMenu();
                                break;
                        }
                        break;

                    case 2: //5
                        switch (action)
                        {
                            case SettingsButton.ActionType.Initialize:
                                int time = 5;
                                bool isActive = WindowManager.autoRefresh == time;
                                button.Setup(GetAutoRefreshText(time), isActive ? SettingsButton.ButtonType.Selected : SettingsButton.ButtonType.Nothing, isActive ? 1 : 0);
                                break;
                            case SettingsButton.ActionType.Click:
                                WindowManager.autoRefresh = 5;
                                RefreshMenu();
                                break;
                        }
                        break;

                    case 3: //10
                        switch (action)
                        {
                            case SettingsButton.ActionType.Initialize:
                                int time = 10;
                                bool isActive = WindowManager.autoRefresh == time;
                                button.Setup(GetAutoRefreshText(time), isActive ? SettingsButton.ButtonType.Selected : SettingsButton.ButtonType.Nothing, isActive ? 1 : 0);
                                break;
                            case SettingsButton.ActionType.Click:
                                WindowManager.autoRefresh = 10;
                                RefreshMenu();
                                break;
                        }
                        break;

                    case 4: //30
                        switch (action)
                        {
                            case SettingsButton.ActionType.Initialize:
                                int time = 30;
                                bool isActive = WindowManager.autoRefresh == time;
                                button.Setup(GetAutoRefreshText(time), isActive ? SettingsButton.ButtonType.Selected : SettingsButton.ButtonType.Nothing, isActive ? 1 : 0);
                                break;
                            case SettingsButton.ActionType.Click:
                                WindowManager.autoRefresh = 30;
                                RefreshMenu();
                                break;
                        }
                        break;

                    case 5: //60
                        switch (action)
                        {
                            case SettingsButton.ActionType.Initialize:
                                int time = 60;
                                bool isActive = WindowManager.autoRefresh == time;
                                button.Setup(GetAutoRefreshText(time), isActive ? SettingsButton.ButtonType.Selected : SettingsButton.ButtonType.Nothing, isActive ? 1 : 0);
                                break;
                            case SettingsButton.ActionType.Click:
                                WindowManager.autoRefresh = 60;
                                RefreshMenu();
                                break;
                        }
                        break;
                }
                break;

            // Both entries open external chat links in the browser; neither changes a setting.
            case Menu.Discord:
                switch (button.id)
                {
                    case 0: //Discord Off
                        switch (action)
                        {
                            case SettingsButton.ActionType.Initialize:
                                button.Setup(Localization.getSettings("discord_off"));
                                break;
                            case SettingsButton.ActionType.Click:
                                Application.OpenURL("https://chat.example/main-server");
                                break;
                        }
                        break;

                    case 1: //Discord Help
                        switch (action)
                        {
                            case SettingsButton.ActionType.Initialize:
                                button.Setup(Localization.getSettings("discord_help"));
                                break;
                            case SettingsButton.ActionType.Click:
                            Application.OpenURL("https://chat.example/help-server");
                                break;
                        }
                        break;
                }
                break;
        }

        // Id 10 is the Back entry in every menu except Settings and Discord, where Back would
        // close the popup instead.
        if (menuType != Menu.Settings && menuType != Menu.Discord)
        {
            if (button.id == 10)
            {
                switch (action)
                {
                    case SettingsButton.ActionType.Initialize:
                        button.Setup(Localization.getGeneric("back"));
                        break;
                    case SettingsButton.ActionType.Click:
                        Back();
                        break;
                }
            }
        }

        button.RefreshUI();
    }

    /// <summary>
    /// Escape goes back one level; the other two conditions return to Settings once the Languages
    /// popup or the updater UI has been closed while its menu is current.
    /// </summary>
    void Update()
    {
        if ((Keyboard.current[Key.Escape].wasPressedThisFrame || (menuType == Menu.Languages && !PopupsManager.Languages.active) ||
            (menuType == Menu.KolossusUpdater && !KolossusVersionManager.instance.UI.isActive)))
        {
            Back();
        }
    }

    /// <summary>
    /// Settings and Discord are top-level, so Back closes the popup; every other menu returns to
    /// Settings.
    /// </summary>
    public void Back()
    {
        switch (menuType)
        {
            case Menu.Settings:
            case Menu.Discord:
                Cancel();
                break;
            default:
                InstantiateMenuType(Menu.Settings);
                break;
        }
    }

    /// <summary>
    /// The key is the menu name with a lowercase first letter, e.g. AutoRefresh gives
    /// "autoRefresh"; it is looked up in the settings table if listed there, otherwise in the
    /// generic one, then upper-cased. A hidden popup gets an empty title.
    /// </summary>
    public void UpdateTitle()
    {
        if (cgEnabled)
        {
            string type = menuType.ToString().ToLower()[0] + menuType.ToString().Substring(1);
            title.text = (Settings.Instance.rowIDs.Contains(type) ? Localization.getSettings(type) : Localization.getGeneric(type)).ToUpper();
        }
        else
            title.text = "";
    }

    public void UpdateTranslations()
    {
        RefreshMenu();
    }

    /// <summary>
    /// 0 gives the "never" text and 1 the singular text; any other value fills {min} in the
    /// template, e.g. 30 replaces {min} with "30".
    /// </summary>
    public static string GetAutoRefreshText(int time)
    {
        if (time == 0) return Localization.getSettings("autoRefresh_Never");
        if (time == 1) return Localization.getSettings("autoRefresh_singular");
        return Localization.getSettings("autoRefresh_Time").Replace("{min}", time.ToString());
    }

    /// <summary>
    /// Uses the first active UpdaterManager in the scene; if none exists it logs an error and shows
    /// no prompt.
    /// </summary>
    public void ShowCustomBuildPopup(bool inPatchMode)
    {
        UpdaterManager currentUM = FindFirstObjectByType<UpdaterManager>(FindObjectsInactive.Exclude);

        if (currentUM == null)
        {
            Debug.LogError("Impossible to find any UpdaterManager");
            return;
        }

        // On confirm the response becomes the URL of a Custom version: onlineData is created if
        // missing, downloadMeta is cleared, downloading starts and the popup closes. Dismissing
        // only closes the popup.
        PopupsManager.Password.ShowCustom(delegate (string response)
            {
                if (currentUM.onlineData == null)
                {
                    currentUM.onlineData = new OnlineDataGame();
                }
                currentUM.onlineData.curVerNum = Version.Custom;
                currentUM.onlineData.URL = FormatLocalPath(response);
                currentUM.onlineData.downloadMeta = null;
                currentUM.StateDownloading();
                Cancel();
            },
            delegate () { Cancel(); },
            "promptCustomBuild",
            "statusCustomBuild",
            "checkCustomBuild",
            "ButtonIcons/Right/Gear",
            "https://cdn.example/public/"
        );
    }

    internal static string FormatLocalPath(string rawResponse)
    {
        if (!rawResponse.StartsWith("http"))
        {
            // A rooted Unix path brings its own third slash.
            return "file://" + (rawResponse.Trim('"').StartsWith("/") ? "" : "/") + Uri.EscapeUriString(rawResponse.Trim('"').Replace("\\", "/"));
        }
        return rawResponse;
    }

    /// <summary>
    /// Closes through active, so PopupsManager is notified.
    /// </summary>
    public void Cancel()
    {
        active = false;
    }
}
