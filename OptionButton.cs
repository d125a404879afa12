/*
 * Holds a serializable description of a button (text key, colors, click event, casing mode and
 * interactable flag) and applies it to a Unity Button in Setup. Setup looks the key up in the
 * popup table first, then the generic table, then checks for an untranslated_ prefix, and
 * otherwise shows the raw key behind "NF:". It also records the configured button in
 * assignedButton.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Utilities;

[Serializable]
public class OptionButton
{
    public string textID;

    public ColorBlock colors;

    public Color NormalColor;

    public Color HighlightedColor;

    public Color PressedColor;

    public Color DisabledColor;

    public Button.ButtonClickedEvent action;

    public TextMode textMode;

    public bool interactable = true;

    public Button assignedButton;

    /// <summary>
    /// Unlike the other constructor, this one always uses FirstToUpper casing.
    /// </summary>
    public OptionButton(string _textID, ColorBlock _colors, Button.ButtonClickedEvent _action, bool _interactable)
    {
        textID = _textID;
        colors = _colors;
        action = _action;
        textMode = TextMode.FirstToUpper;
        interactable = _interactable;
    }

    public OptionButton(string _textID, ColorBlock _colors, Button.ButtonClickedEvent _action, TextMode _textMode = TextMode.FirstToUpper, bool _interactable = true)
    {
        textID = _textID;
        colors = _colors;
        action = _action;
        textMode = _textMode;
        interactable = _interactable;
    }

    public void Setup(Button b)
    {
        TMPro.TMP_Text buttonText = b.gameObject.GetComponentInChildren<TMPro.TMP_Text>();

        b.colors = colors;
        // The button's click event is replaced by this object's action rather than having
        // listeners added to it.
        b.onClick = action;

        string inputText = "";

        // The popup table is checked before the generic one, so a key present in both gets the
        // popup text.
        if (!string.IsNullOrEmpty(textID) && Translations.Popups.Instance.rowIDs.Contains(textID))
        {
            inputText = Localization.getPopup(textID);
        }
        else if (!string.IsNullOrEmpty(textID) && Translations.Generic.Instance.rowIDs.Contains(textID))
        {
            inputText = Localization.getGeneric(textID);
        }
        else if (!string.IsNullOrEmpty(textID) && textID.StartsWith("untranslated_"))
        {
            // Skips the 13-character prefix, so "untranslated_Retry" displays as "Retry".
            inputText = textID.Substring(13);
        }
        else
        {
            // Null and unknown keys end up here; a null textID shows just "NF:".
            inputText = "NF:" + textID;
        }

        switch (textMode)
        {
            case TextMode.FirstToUpper:
                buttonText.text = inputText.FirstToUpper();
                break;

            case TextMode.ToUpper:
                buttonText.text = inputText.ToUpper();
                break;

            case TextMode.ToLower:
                buttonText.text = inputText.ToLower();
                break;

            default:
                buttonText.text = inputText;
                break;
        }

        b.interactable = interactable;

        assignedButton = b;
    }

    public enum TextMode
    {
        DoNotModify,

        FirstToUpper,

        ToUpper,

        ToLower
    }
}
