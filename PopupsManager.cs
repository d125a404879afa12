/*
 * Keeps a scene-wide registry of the popup instances behind static accessors and shows a shared
 * background image while any of them is open. Popups call OnPopupOpened after activating and
 * OnPopupClosed after deactivating, so AnyPopupOpen sees their new state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupsManager : MonoBehaviour
{
    public static PopupsManager Instance;

    public PasswordPopup password;
    public LanguagesPopup languages;
    public DialogPopup dialog;
    public SelfUpdaterUI selfUpdater;
    public SettingsPopup settings;

    public Image background;


    
    /// <summary>
    /// These return null when no manager has run Awake or it has been destroyed.
    /// </summary>
    public static PasswordPopup Password { get { return Instance ? Instance.password : null; } }
    public static LanguagesPopup Languages { get { return Instance ? Instance.languages : null; } }
    public static DialogPopup Dialog { get { return Instance ? Instance.dialog : null; } }
    public static SelfUpdaterUI SelfUpdater { get { return Instance ? Instance.selfUpdater : null; } }
    public static SettingsPopup Settings { get { return Instance ? Instance.settings : null; } }

    private void Awake()
    {
        Instance = this;
    }

    public static bool AnyPopupOpen(Type caller = null)
    {
        // A popup that passes its own type as caller is left out, so it can ask whether anything
        // else is open.
        return (caller != typeof(PasswordPopup) && Password.gameObject.activeSelf) ||
                (caller != typeof(LanguagesPopup) && Languages.active) ||
                (caller != typeof(DialogPopup) && Dialog.isActive) ||
                (caller != typeof(SelfUpdaterUI) && SelfUpdater.isActive) ||
                (caller != typeof(SettingsPopup) && Settings.active);
    }

    public static void OnPopupOpened(Type caller = null) => Instance.background.gameObject.SetActive(AnyPopupOpen());
    public static void OnPopupClosed(Type caller = null) => Instance.background.gameObject.SetActive(AnyPopupOpen());
}
