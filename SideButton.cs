/*
 * Each SideButton resolves a target for its TypeButton, which is a web address, an internal_
 * command or a folder path from an UpdaterManager, and greys itself out when that target is empty.
 * Start finds the parent UpdaterManager, subscribes Refresh to its callbacks, loads icons from
 * Resources, shows the tooltip button only when a matching row exists and lays out the label.
 * OnClick passes the resolved target to Link, which opens a popup for internal_ commands, the
 * browser for http, and otherwise creates and reveals a folder. The static GetCurrentLink is also
 * used by TMPLinkManager for changelog links.
 */
using System;
using TMPro;
using Translations;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class SideButton : MonoBehaviour
{
    /// <summary>
    /// Nothing, and any type a game has no case for, resolve to an empty link, which greys the
    /// button out.
    /// </summary>
    public enum TypeButton
    {
        Nothing = 0,
        Changelog = 1,
        Website = 2,
        Discord = 3,
        Youtube = 4,
        Forum = 5,
        Facebook = 6,
        Reddit = 7,
        InstallationFolder = 8,
        SavedDataFolder = 9,
        PluginsFolder = 10,
        Language = 11,
        Options = 12
    }

    Button _button = null;
    TMP_Text _text = null;
    Image _image = null;
    Image _smallImage = null;
    Button _tooltipButton = null;
    CanvasGroup _cg = null;

    /// <summary>
    /// Replaced in Start by an UpdaterManager found among the parents if there is one; otherwise
    /// the assigned value is kept.
    /// </summary>
    public UpdaterManager updaterManager;
    public TypeButton typeButton;

    Button button
    {
        get
        {
            if (_button == null)
                _button = GetComponent<Button>();

            return _button;
        }
    }

    TMP_Text text
    {
        get
        {
            if (_text == null)
                _text = GetComponentInChildren<TMP_Text>();

            return _text;
        }
    }

    /// <summary>
    /// Child named "Images", or null if absent; smallImage searches inside it for "Small", so it
    /// depends on this child existing.
    /// </summary>
    Image image
    {
        get
        {
            if (_image == null)
            {
                Transform t = transform.Find("Images");
                if (t)
                    _image = t.GetComponent<Image>();
            }
            return _image;
        }
    }

    Image smallImage
    {
        get
        {
            if (_smallImage == null)
            {
                Transform t = image.transform.Find("Small");
                if (t)
                    _smallImage = t.GetComponent<Image>();
            }
            return _smallImage;
        }
    }

    /// <summary>
    /// Optional "Tooltip" child button; null when missing.
    /// </summary>
    Button tooltipButton
    {
        get
        {
            if (_tooltipButton == null)
            {
                Transform t = transform.Find("Tooltip");
                if (t)
                    _tooltipButton = t.GetComponent<Button>();
            }
            return _tooltipButton;
        }
    }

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
    /// Type name with a lowercase first letter, e.g. InstallationFolder gives "installationFolder";
    /// it serves as localization key, icon name suffix and tooltip row prefix.
    /// </summary>
    public string typeStr
    {
        get
        {
            return typeButton.ToString().ToLower()[0] + typeButton.ToString().Substring(1);
        }
    }

    /// <summary>
    /// Reactivates and runs Start again, re-applying icons, layout and text; Start's listener
    /// registrations are added again on each call.
    /// </summary>
    public void Reload()
    {
        gameObject.SetActive(true);
        Start();
    }

    /// <summary>
    /// Label comes from the generic table under typeStr; the Language button also shows the flag of
    /// the current language.
    /// </summary>
    public void UpdateTranslations()
    {
        if (text)
            text.text = Localization.getGeneric(typeStr);
        if (typeButton == TypeButton.Language)
            image.sprite = LanguagesPopup.GetFlag(Localization.language);
    }

    void Start()
    {
        // The small sprite is cleared first; only folder types set it again, and it is hidden
        // below unless a sprite was set.
        UpdaterManager manager = gameObject.GetComponentInParent<UpdaterManager>();
        if (smallImage)
            smallImage.sprite = null;

        if (manager != null)
            updaterManager = manager;

        // Any game change refreshes the button; folder types also refresh on state changes, since
        // their paths are empty while downloading or installing.
        if (updaterManager != null)
            updaterManager.gameChangedCallback.AddListener(delegate () { Refresh(); });

        if (updaterManager != null)
        {
            switch (typeButton)
            {
                case TypeButton.InstallationFolder:
                case TypeButton.SavedDataFolder:
                case TypeButton.PluginsFolder:
                    updaterManager.updateStateCallback.AddListener(delegate (UpdaterManager.State s) { Refresh(); });
                    break;
            }
        }

        switch (typeButton)
        {
            case TypeButton.Changelog:
            case TypeButton.Website:
            case TypeButton.Discord:
            case TypeButton.Youtube:
            case TypeButton.Forum:
            case TypeButton.Facebook:
            case TypeButton.Reddit:
                // Icon chosen by name, e.g. Youtube loads socialNetworkIcon_youtube.
                image.sprite = Resources.Load<Sprite>("ButtonIcons/Left/socialNetworkIcon_" + typeStr);
                break;
            case TypeButton.InstallationFolder:
                smallImage.sprite = Resources.Load<Sprite>("ButtonIcons/Right/folderIconInstalled");
                image.sprite = Resources.Load<Sprite>("ButtonIcons/Right/folderIcon");
                break;
            case TypeButton.SavedDataFolder:
                smallImage.sprite = Resources.Load<Sprite>("ButtonIcons/Right/folderIconSaves");
                image.sprite = Resources.Load<Sprite>("ButtonIcons/Right/folderIcon");
                break;
            case TypeButton.PluginsFolder:
                smallImage.sprite = Resources.Load<Sprite>("ButtonIcons/Right/folderIconLapi");
                image.sprite = Resources.Load<Sprite>("ButtonIcons/Right/folderIcon");
                break;
            case TypeButton.Language:
                image.sprite = LanguagesPopup.GetFlag(Localization.language);
                break;
            case TypeButton.Options:
                image.sprite = Resources.Load<Sprite>("ButtonIcons/Right/Gear");
                break;
        }

        if (smallImage)
            smallImage.gameObject.SetActive(smallImage.sprite != null);

        // Tooltip shown only when the popups table has a typeStr_tooltip row, e.g.
        // "pluginsFolder_tooltip".
        tooltipButton?.gameObject.SetActive(Popups.Instance.rowIDs.Contains($"{typeStr}_tooltip"));

        // Sets the label colour; with the tooltip button shown the label sits at x 15 with a width
        // offset of -70, otherwise at x 22.5 with -55.
        if (text)
        {
            text.color = new Color32(140,159,153, 255);

            RectTransform rectTransform = text.GetComponent<RectTransform>();
            rectTransform.localPosition = tooltipButton.gameObject.activeSelf ? new Vector3(15,0) :
                new Vector3(22.5f, 0);
            rectTransform.anchoredPosition = tooltipButton.gameObject.activeSelf ? new Vector2(15, 0) :
                new Vector2(22.5f, 0);
            rectTransform.sizeDelta = tooltipButton.gameObject.activeSelf ? new Vector2(-70, -16) :
                new Vector2(-55, -16);
        }

        UpdateTranslations();
        Refresh();
    }

    /// <summary>
    /// Greyed out at alpha 0.4 and non-interactable when GetCurrentLink is empty, e.g. Website for
    /// Game.LyokoConquerors; nothing happens without a CanvasGroup.
    /// </summary>
    public void Refresh()
    {
        if (cg)
        {
            bool isActive = GetCurrentLink() != "";
            cg.interactable = isActive;
            cg.alpha = isActive ? 1 : 0.4f;
        }
    }

    /// <summary>
    /// Falls back to Game.Nothing without a manager, so game-specific types take their default
    /// case.
    /// </summary>
    public string GetCurrentLink()
    {
        Game gameID = Game.Nothing;

        if (updaterManager != null)
            gameID = updaterManager.game;

        return GetCurrentLink(gameID, typeButton, updaterManager);
    }

    /// <summary>
    /// Static so links resolve without a button instance. Values starting with internal_ are
    /// commands handled by Link, and folder types return a path.
    /// </summary>
    public static string GetCurrentLink(Game game, TypeButton typeButton, UpdaterManager updaterManager = null)
    {
        switch (typeButton)
        {
            case TypeButton.Changelog:
                switch (game)
                {
                    case Game.IFSCL:
                        return "https://docs.example/document/changelog-1/";

                    case Game.LyokoConquerors:
                        return "https://docs.example/document/changelog-2";

                    default:
                        return "";
                }

            case TypeButton.Website:
                // French for language "fr", English for every other language.
                string l = Localization.language == "fr" ? "fr" : "en";
                switch (game)
                {
                    case Game.IFSCL:
                        return $"https://www.game-site.example/{l}";

                    default:
                        return "";
                }

            // Opens the Discord settings menu internally, except for LyokoConquerors, which gets a
            // direct link.
            case TypeButton.Discord:
                switch (game)
                {
                    case Game.IFSCL:
                        return "internal_discordLinks";
                    case Game.LyokoConquerors:
                        return "https://chat.example/main-server";
                    default:
                        return "internal_discordLinks";
                }

            case TypeButton.Youtube:
                return "https://video.example/playlist/main";

            case TypeButton.Forum:
                switch (game)
                {
                    case Game.IFSCL:
                        return "http://forum.example/viewtopic.php?p=1001";
                    case Game.LyokoConquerors:
                        return "http://forum.example/viewtopic.php?p=1002";
                    default:
                        return "";
                }

            case TypeButton.Facebook:
                switch (game)
                {
                    case Game.IFSCL:
                        return "https://social.example/game-one";
                    case Game.LyokoConquerors:
                        return "https://social.example/game-two";
                    default:
                        return "";
                }

            case TypeButton.Reddit:
                return "https://community.example/fangames";

            // Folder types return empty without a manager or while downloading or installing,
            // which greys them out in those states.
            case TypeButton.InstallationFolder:
                if (updaterManager == null)
                    return "";
                else if (updaterManager.state == UpdaterManager.State.Downloading ||
                    updaterManager.state == UpdaterManager.State.Installing)
                    return "";
                else
                    return updaterManager.GetGamePath();

            case TypeButton.SavedDataFolder:
                if (updaterManager == null)
                    return "";
                else if (updaterManager.state == UpdaterManager.State.Downloading ||
                    updaterManager.state == UpdaterManager.State.Installing)
                    return "";
                else
                    return updaterManager.GetSavedDataPath();

            case TypeButton.PluginsFolder:
                if (updaterManager == null)
                    return "";
                else if (updaterManager.state == UpdaterManager.State.Downloading ||
                    updaterManager.state == UpdaterManager.State.Installing)
                    return "";
                else
                    return updaterManager.GetPluginsPath();

            case TypeButton.Language:
                return "internal_language";

            case TypeButton.Options:
                return "internal_options";

            default:
                return "";
        }
    }

    public void OnClick()
    {
        Link(GetCurrentLink());
    }

    /// <summary>
    /// For PluginsFolder the dialog gets the localized tooltip text prefixed with untranslated_, a
    /// red line when a game path exists but no plugins path, and an option button opening a chat
    /// link; other types pass the key typeStr_tooltip.
    /// </summary>
    public void OnTooltipClick()
    {
        if (typeButton == TypeButton.PluginsFolder)
        {
            PopupsManager.Dialog.Show(DialogPopup.Type.Info, $"untranslated_{Localization.getPopup(typeStr + "_tooltip")}" +
                (updaterManager != null && !string.IsNullOrEmpty(updaterManager.GetGamePath()) &&
                 string.IsNullOrEmpty(updaterManager.GetPluginsPath()) ?
                 $"\n<color=red>{Localization.getPopup(typeStr + "_tooltip_unavGame")}</color>" : ""),
            null,
            new OptionButton($"{typeStr}_discord", DialogPopup.green, PopupsManager.Dialog.CreateButtonAction(delegate ()
            {
                Application.OpenURL("https://chat.example/plugins-server");
            }), OptionButton.TextMode.DoNotModify));
        }
        else
            PopupsManager.Dialog.Show(DialogPopup.Type.Info, typeStr + "_tooltip");
    }

    /// <summary>
    /// Blank links do nothing. After internal_ (9 characters) the rest picks a popup, and unknown
    /// commands are ignored; http links open in the browser; anything else is treated as a folder,
    /// created if missing and then revealed.
    /// </summary>
    void Link(string link)
    {
        Debug.Log($"Link clicked: {typeButton}: {link}");

        if (!string.IsNullOrEmpty(link.Trim()))
        {
            if (link.Trim().StartsWith("internal_"))
            {
                switch (link.Trim().Substring(9))
                {
                    case "discordLinks":
                        PopupsManager.Settings.ShowDiscord();
                        break;

                    case "language":
                        PopupsManager.Languages.Show();
                        break;

                    case "options":
                        PopupsManager.Settings.Show();
                        break;
                }

                return;
            }

            if (link.StartsWith("http"))
            {
                Application.OpenURL(link);
                return;
            }

            if (!System.IO.Directory.Exists(link))
                System.IO.Directory.CreateDirectory(link);

            // Runs open with -R, which on macOS reveals the item in the file browser; double
            // quotes in the path are backslash-escaped because the path sits inside quotes in the
            // argument string.
            string fileName = "open";
            string arguments = "-R \"{path}\"";
            string quotedLink = link.Replace("\"", "\\\"");
            System.Diagnostics.Process.Start(fileName, arguments.Replace("{path}", quotedLink));

            Debug.Log($"Running {fileName} {arguments.Replace("{path}", quotedLink)}");
        }
    }
}
