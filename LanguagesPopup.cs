using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The language choice: each of the scene's language buttons calls SetLanguage with one of Row's
/// columns (en, fr, es, it, pl).
/// </summary>
public class LanguagesPopup : MonoBehaviour
{
    public TMP_Text title;

    public bool active { get => gameObject.activeSelf; }

    public static Sprite GetFlag(string language)
    {
        return Resources.Load<Sprite>("Flags/" + language);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        PopupsManager.OnPopupOpened();
        title.text = Localization.getSettings("languageSelection");
    }

    private void Update()
    {
        if (Keyboard.current[Key.Escape].wasPressedThisFrame)
            Close();
    }

    /// <summary>
    /// Re-translates every open text, then closes; SettingsPopup goes back to its main menu when
    /// this closes.
    /// </summary>
    public void SetLanguage(string language)
    {
        Localization.language = language;
        foreach (SideButton sideButton in FindObjectsByType<SideButton>(FindObjectsSortMode.None))
            sideButton.UpdateTranslations();
        if (PopupsManager.Settings.active)
            PopupsManager.Settings.UpdateTranslations();
        if (PopupsManager.Password.gameObject.activeSelf)
            PopupsManager.Password.UpdateTranslations();
        if (PopupsManager.SelfUpdater.isActive)
            PopupsManager.SelfUpdater.UpdateTranslations();
        Close();
    }

    private void Close()
    {
        gameObject.SetActive(false);
        PopupsManager.OnPopupClosed();
    }
}
