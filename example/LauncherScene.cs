/*
 * Creates the launcher's objects under one root that stays inactive while every popup, the version
 * manager and one game panel get their fields and listeners. The popups come first because the
 * version manager takes the self-updater and the custom-build button calls the settings popup.
 * Each Build helper hides its own popup before returning, and Add, Text and Button make every
 * object, so the names given here are the ones Program.Find looks up.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The launcher's scene, built and wired as a scene file would hold it; scripts wake when it is
/// activated at the end, as when a scene loads.
/// </summary>
public static class LauncherScene
{
    public static void Build(string onlineDataURL)
    {
        Host.Reset();
        GameObject root = new GameObject("Canvas");
        // Kept inactive until the end: KolossusVersionManager.Start calls Refresh, which fetches
        // onlineDataURL, so the URL set below must be in place before activation.
        root.SetActive(false);
        root.AddComponent<Canvas>();
        // Program's clicks and typing go through EventSystem.current, which this component
        // supplies once the root is active.
        Add<EventSystem>(root.transform, "EventSystem");

        PopupsManager popups = Add<PopupsManager>(root.transform, "Popups");
        popups.background = Add<Image>(popups, "Background");
        popups.background.gameObject.SetActive(false);
        popups.password = BuildPassword(popups);
        popups.dialog = BuildDialog(popups);
        popups.languages = BuildLanguages(popups);
        popups.selfUpdater = BuildSelfUpdater(popups);
        popups.settings = BuildSettings(popups);

        KolossusVersionManager versionManager = Add<KolossusVersionManager>(root.transform, "VersionManager");
        versionManager.UI = popups.selfUpdater;
        versionManager.currentVersion = new Version { major = 1, minor = 1 };
        versionManager.onlineDataURL = onlineDataURL;

        UpdaterManager game = Add<UpdaterManager>(root.transform, "Game");
        // IFSCL is the only Game value for which GetPluginsPath is not empty.
        game.game = Game.IFSCL;
        // One side button for each TypeButton value but Nothing.
        foreach (SideButton.TypeButton type in Enum.GetValues<SideButton.TypeButton>())
            if (type != SideButton.TypeButton.Nothing)
                BuildSideButton(game, type);

        Button(root.transform, "CustomBuild", delegate { popups.settings.ShowCustomBuildPopup(false); }, "Custom build");
        TMP_Text links = Text(root.transform, "Links");
        // Program.Screen prints each link's ID with a position counted from the characters and
        // lines before it, which a click can then pass as X Y.
        links.text = "<link=\"changelog_IFSCL\">Changelog</link>\n<link=\"stateMaintenanceMode_popup\">Maintenance</link>\n" +
            "<link=\"https://forum.example/\">Forum</link>\n<link=\"process_open -R ''/tmp''\">Temporary files</link>";
        links.gameObject.AddComponent<TMPLinkManager>();

        root.SetActive(true);
    }

    static PasswordPopup BuildPassword(PopupsManager popups)
    {
        PasswordPopup password = Add<PasswordPopup>(popups, "PasswordPopup");
        password.prompt = Text(password, "Prompt");
        password.icon = Add<Image>(password, "Icon");
        password.checkText = Text(password, "Status");
        password.inputField = Add<TMP_InputField>(password, "Input");
        // RefreshOk runs on every edit of the field, including the text Program's type command
        // sets.
        password.inputField.onValueChanged.AddListener(password.RefreshOk);
        // An empty label still creates the Text child that okText is read from; Cancel, given
        // null, has none.
        password.okButton = Button(password, "Ok", password.Check, "");
        password.okText = password.okButton.GetComponentInChildren<TMP_Text>();
        Button(password, "Cancel", password.Cancel, null);
        password.gameObject.SetActive(false);
        return password;
    }

    static DialogPopup BuildDialog(PopupsManager popups)
    {
        DialogPopup dialog = Add<DialogPopup>(popups, "DialogPopup");
        ScrollRect scrollView = Add<ScrollRect>(dialog, "ScrollView");
        dialog.text = Text(scrollView, "Text");
        scrollView.content = dialog.text.rectTransform;
        ScrollRectFittedLayout fitted = scrollView.gameObject.AddComponent<ScrollRectFittedLayout>();
        fitted.horizontalMax = 800;
        fitted.verticalMax = 80;
        // Three slots: DialogPopup.Show fills them in order with the options and then its own
        // buttons, hiding the rest, so a CancelInstall with one option uses all three, and with
        // two its no button gets no slot.
        for (int i = 0; i < 3; i++)
            dialog.buttons.Add(Button(dialog, "DialogButton" + i, null, ""));
        dialog.gameObject.SetActive(false);
        return dialog;
    }

    static LanguagesPopup BuildLanguages(PopupsManager popups)
    {
        LanguagesPopup languages = Add<LanguagesPopup>(popups, "LanguagesPopup");
        languages.title = Text(languages, "Title");
        string[] names = { "English", "Français", "Español", "Italiano", "Polski" };
        string[] codes = { "en", "fr", "es", "it", "pl" };
        for (int i = 0; i < codes.Length; i++)
        {
            // Copied per iteration so each delegate keeps its own code; capturing i would leave
            // every button reading i after the loop, which is 5 and out of range.
            string code = codes[i];
            // The flag comes from Resources at Flags/ plus the code, such as Flags/fr.
            Button(languages, code, delegate { languages.SetLanguage(code); }, names[i]).gameObject.AddComponent<Image>().sprite = LanguagesPopup.GetFlag(code);
        }
        languages.gameObject.SetActive(false);
        return languages;
    }

    static SelfUpdaterUI BuildSelfUpdater(PopupsManager popups)
    {
        SelfUpdaterUI selfUpdater = Add<SelfUpdaterUI>(popups, "SelfUpdater");
        selfUpdater.title = Text(selfUpdater, "Title");
        selfUpdater.statusText = Text(selfUpdater, "Status");
        selfUpdater.progressBar = Add<Image>(selfUpdater, "ProgressBar");
        selfUpdater.closeButton = Button(selfUpdater, "Close", selfUpdater.Cancel, null);
        selfUpdater.loadIcon = Add<Image>(selfUpdater, "LoadIcon");
        // Update and Reinstall both call StartUpdate; CancelUpdate gets no listener here.
        selfUpdater.buttons = new SelfUpdaterUI.Buttons
        {
            update = Option(selfUpdater, "Update", selfUpdater.StartUpdate),
            reinstall = Option(selfUpdater, "Reinstall", selfUpdater.StartUpdate),
            refresh = Option(selfUpdater, "Refresh", selfUpdater.Refresh),
            cancel = Option(selfUpdater, "CancelUpdate", null),
            install = Option(selfUpdater, "Install", selfUpdater.Install)
        };
        selfUpdater.buttons.refresh.active = false;
        selfUpdater.gameObject.SetActive(false);
        return selfUpdater;
    }

    static SettingsPopup BuildSettings(PopupsManager popups)
    {
        SettingsPopup settings = Add<SettingsPopup>(popups, "Settings");
        settings.gameObject.AddComponent<CanvasGroup>();
        settings.popup = Add<Image>(settings, "Popup").rectTransform;
        settings.title = Text(settings.popup, "Title");
        settings.buttonsContainer = Add<VerticalLayoutGroup>(settings.popup, "Rows");
        // One row per listed id, 0 to 6 and 10; each starts inactive.
        foreach (int id in new[] { 0, 1, 2, 3, 4, 5, 6, 10 })
        {
            SettingsButton row = Add<SettingsButton>(settings.buttonsContainer, "Row" + id);
            row.id = id;
            row.button = row.gameObject.AddComponent<Button>();
            row.description = Text(row, "Description");
            row.toggableImage = Add<Image>(row, "Icon");
            row.gameObject.AddComponent<LayoutElement>().preferredHeight = 50;
            row.gameObject.SetActive(false);
            settings.buttons.Add(row);
        }
        Button(settings.popup, "Close", settings.Cancel, null);
        settings.gameObject.SetActive(false);
        return settings;
    }

    static void BuildSideButton(UpdaterManager game, SideButton.TypeButton type)
    {
        // Named from typeStr once the type is set, which is the name Program.Find takes, as in
        // pluginsFolder/Tooltip.
        SideButton sideButton = Add<SideButton>(game, "");
        sideButton.typeButton = type;
        sideButton.name = sideButton.typeStr;
        sideButton.gameObject.AddComponent<Button>().onClick.AddListener(sideButton.OnClick);
        sideButton.gameObject.AddComponent<CanvasGroup>();
        Add<Image>(Add<Image>(sideButton, "Images"), "Small");
        Button tooltip = Add<Button>(sideButton, "Tooltip");
        tooltip.onClick.AddListener(sideButton.OnTooltipClick);
        // The tooltip stays clickable on a greyed button.
        tooltip.gameObject.AddComponent<CanvasGroup>().ignoreParentGroups = true;
        Text(sideButton, "Text");
    }

    static SelfUpdaterUI.Buttons.OptionButton Option(SelfUpdaterUI selfUpdater, string name, UnityAction onClick)
    {
        Button button = Button(selfUpdater, name, onClick, "");
        // The option's text is the empty Text child that Button creates for the "" label.
        return new SelfUpdaterUI.Buttons.OptionButton { button = button, text = button.GetComponentInChildren<TMP_Text>() };
    }

    /// <summary>
    /// A button with a text child holding its label, or with no text when label is null.
    /// </summary>
    static Button Button(Component parent, string name, UnityAction onClick, string label)
    {
        Button button = Add<Button>(parent, name);
        if (onClick != null)
            button.onClick.AddListener(onClick);
        // Null means no Text child at all, while "" makes one with an empty label that code can
        // fill later.
        if (label != null)
            Text(button, "Text").text = label;
        return button;
    }

    static TMP_Text Text(Component parent, string name) => Add<TextMeshProUGUI>(parent, name);

    /// <summary>
    /// The child joins parent before getting T; under the still-inactive root its Awake waits for
    /// the activation at the end of Build.
    /// </summary>
    static T Add<T>(Component parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child.AddComponent<T>();
    }
}
