using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Modal message: a text from the Popups table and its buttons, set up on the scene's buttons in
/// order; the ones left over are hidden.
/// </summary>
public class DialogPopup : MonoBehaviour
{
    public enum Type
    {
        Info,
        About,
        CancelInstall
    }

    public TMP_Text text;
    public List<Button> buttons = new List<Button>();

    public bool isActive { get => gameObject.activeSelf; }

    public static ColorBlock green
    {
        get
        {
            ColorBlock colors = ColorBlock.defaultColorBlock;
            colors.normalColor = new Color32(92, 200, 9, 255);
            colors.highlightedColor = new Color32(157, 222, 9, 255);
            colors.pressedColor = new Color32(174, 228, 132, 255);
            return colors;
        }
    }

    public void Show(Type type, UnityAction action)
    {
        Show(type, null, action);
    }

    /// <summary>
    /// textID is a Popups ID, or "untranslated_" and the text itself; Info and About add a button
    /// that closes the dialog and runs the action, CancelInstall one that confirms (runs the
    /// action) and one that only closes.
    /// </summary>
    public void Show(Type type, string textID, UnityAction action = null, params OptionButton[] options)
    {
        List<OptionButton> shown = new List<OptionButton>(options);
        if (type == Type.CancelInstall)
        {
            textID = "cancelInstall";
            shown.Add(new OptionButton("yes", green, CreateButtonAction(action)));
            shown.Add(new OptionButton("no", ColorBlock.defaultColorBlock, CreateButtonAction(null)));
        }
        else
        {
            if (type == Type.About)
                textID = "about_content";
            shown.Add(new OptionButton("ok", green, CreateButtonAction(action)));
        }

        gameObject.SetActive(true);
        PopupsManager.OnPopupOpened();

        text.text = textID.StartsWith("untranslated_") ? textID.Substring(13) : Localization.getPopup(textID);
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].gameObject.SetActive(i < shown.Count);
            if (i < shown.Count)
                shown[i].Setup(buttons[i]);
        }
    }

    /// <summary>
    /// A button's action that closes the dialog, then runs the given action.
    /// </summary>
    public Button.ButtonClickedEvent CreateButtonAction(UnityAction action)
    {
        Button.ButtonClickedEvent clicked = new Button.ButtonClickedEvent();
        clicked.AddListener(delegate ()
        {
            gameObject.SetActive(false);
            PopupsManager.OnPopupClosed();
            action?.Invoke();
        });
        return clicked;
    }
}
