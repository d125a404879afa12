/*
 * Runs a modal text-entry popup. Show or ShowCustom activates it, stores the check and cancel
 * callbacks, and resets the icon and texts. Enter or the OK button then passes the field to check,
 * and Escape goes to cancel. Each open and close notifies PopupsManager so the shared background
 * follows.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using UnityEngine.InputSystem;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PasswordPopup : MonoBehaviour
{
    public TMP_Text prompt;
    public Image icon;

    public TMP_Text checkText;

    public TMP_InputField inputField;
    public Button okButton;
    public TMP_Text okText;

    /// <summary>
    /// allowBlank and withConfirm are reset by every Show call; ShowCustom always turns both off.
    /// </summary>
    private bool allowBlank = false;
    private bool withConfirm = true;
    private UnityAction<string> check;
    private UnityAction cancel;
    private bool errored = false;

    private Sprite originalIcon;
    private string customPrompt;
    private string customStatus;
    private string customOkText;

    private void Awake()
    {
        originalIcon = icon.sprite;
    }

    public void Show(UpdaterManager calledFrom, bool error = false)
    {
    }

    public void Show(UnityAction<string> check, UnityAction cancel, string defaultText = "", bool withConfirm = false, bool error = false, bool allowBlank = false)
    {
        gameObject.SetActive(true); 
        PopupsManager.OnPopupOpened();

        this.withConfirm = withConfirm;
        this.allowBlank = allowBlank;
        this.check = check;
        this.cancel = cancel;
        icon.sprite = originalIcon;
        customPrompt = "";
        if (error)
            customStatus = "passwordErr";
        else //clear errors
            customStatus = "";
        customOkText = "";
        UpdateTranslations();
        inputField.text = defaultText;
        // Set after everything else, so a Show call with error true made inside the check callback
        // leaves errored true when Check inspects it and keeps the popup open.
        errored = error;
    }

    public void ShowCustom(UnityAction<string> check, UnityAction cancel, string promptTextID = "", string messageTextID = "", string okTextID = "", string iconResourceID = null, string defaultText = "")
    {
        gameObject.SetActive(true);
        PopupsManager.OnPopupOpened();

        withConfirm = false;
        allowBlank = false;
        this.check = check;
        this.cancel = cancel;
        if (!string.IsNullOrEmpty(iconResourceID))
            icon.sprite = Resources.Load<Sprite>(iconResourceID);
        else
            icon.sprite = originalIcon;
        customPrompt = promptTextID;
        customStatus = messageTextID;
        customOkText = okTextID;
        UpdateTranslations();
        inputField.text = defaultText;
        errored = false;
    }


    private void Update()
    {
        // Forces focus back onto the input field every frame, so typing always lands in it even
        // after a click elsewhere.
        if (EventSystem.current.currentSelectedGameObject != inputField.gameObject)
            EventSystem.current.SetSelectedGameObject(inputField.gameObject);
        if (Keyboard.current[Key.Enter].wasPressedThisFrame || Keyboard.current[Key.NumpadEnter].wasPressedThisFrame)
        {
            // An empty field only submits when allowBlank is set, matching the OK button rule in
            // RefreshOk.
            if (allowBlank || inputField.text != "")
                Check();
        }
        if (Keyboard.current[Key.Escape].wasPressedThisFrame)
        {
            Cancel();
        }
    }

    public void UpdateTranslations()
    {
        // Blank custom IDs fall back to the default prompt and OK keys; a blank status leaves the
        // status text empty instead of looking anything up.
        prompt.text = Localization.getPopup(string.IsNullOrWhiteSpace(customPrompt) ? "passwordAsk" : customPrompt);
        checkText.text = string.IsNullOrWhiteSpace(customStatus) ? "" : Localization.getPopup(customStatus);
        okText.text = Localization.getPopup(string.IsNullOrWhiteSpace(customOkText) ? "passwordCheck" : customOkText);
    }

    public void RefreshOk(string input)
    {
        okButton.interactable = allowBlank || input != "";
    }

    public void Check()
    {
        EventSystem.current.SetSelectedGameObject(null);
        // Cleared first so an error from the previous attempt doesn't keep the popup open.
        errored = false;
        check?.Invoke(inputField.text);
        if (!errored)
        {
            gameObject.SetActive(false);
            check = null;
            cancel = null;
            PopupsManager.OnPopupClosed();
        }
    }

    public void Cancel()
    {
        if (withConfirm)
            PopupsManager.Dialog.Show(DialogPopup.Type.CancelInstall, CancelConfirmed);
        else
            CancelConfirmed();
    }

    public void CancelConfirmed()
    {
        // The cancel callback runs before the references are dropped and the popup hides.
        cancel?.Invoke();
        check = null;
        cancel = null;
        gameObject.SetActive(false);
        PopupsManager.OnPopupClosed();
    }
}
