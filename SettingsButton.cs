/*
 * Shows one settings row. Setup stores the label, type and value, wires the click and redraws.
 * RefreshUI turns type and value into an icon from Resources and one of four color schemes.
 * OnClick reports the click to Settings, reached through the static import of PopupsManager,
 * before flipping a Toggle. It then redraws the row and asks Settings to refresh the whole menu.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static PopupsManager;

/// <summary>
/// Settings row whose type picks the icon and color scheme; value carries toggle or update status.
/// </summary>
public class SettingsButton : MonoBehaviour
{
    public int id;
    public TMP_Text description;
    public  Button button;
    public Image toggableImage;
    public ButtonType type = ButtonType.Button;
    /// <summary>
    /// Toggle and TickCross count only exactly 1 as on. Update reads 0, 1 or any other number as
    /// its three states.
    /// </summary>
    public int value;


    /// <summary>
    /// Each getter builds a fresh ColorBlock from Unity's default, so callers can change it freely.
    /// </summary>
    UnityEngine.UI.ColorBlock blueColors
    {
        get
        {
            // Starting from Unity's default block keeps its color multiplier and fade duration;
            // only the four state colors are replaced.
            ColorBlock colors = UnityEngine.UI.ColorBlock.defaultColorBlock;

            //Normal
            colors.normalColor = new Color32(12, 120, 135, 255);
            colors.highlightedColor = new Color32(53, 172, 172, 255);
            colors.pressedColor = new Color32(116, 221, 212, 255);
            colors.disabledColor = new Color32(152, 152, 152, 255);

            return colors;
        }
    }

    UnityEngine.UI.ColorBlock redColors
    {
        get
        {
            ColorBlock colors = UnityEngine.UI.ColorBlock.defaultColorBlock;

            //Normal
            colors.normalColor = new Color32(92, 9, 9, 255);
            colors.highlightedColor = new Color32(191, 70, 70, 255);
            colors.pressedColor = new Color32(255, 70, 70, 255);
            // Red, green and grey draw their disabled color at alpha 128, about half transparent.
            // Blue's disabled grey stays opaque.
            colors.disabledColor = new Color32(191, 70, 70, 128);

            return colors;
        }
    }

    UnityEngine.UI.ColorBlock greenColors
    {
        get
        {
            ColorBlock colors = UnityEngine.UI.ColorBlock.defaultColorBlock;

            //Normal
            colors.normalColor = new Color32(92, 200, 9, 255);
            colors.highlightedColor = new Color32(157, 222, 9, 255);
            colors.pressedColor = new Color32(174, 228, 132, 255);
            colors.disabledColor = new Color32(157, 222, 9, 128);

            return colors;
        }
    }

    UnityEngine.UI.ColorBlock greyColors
    {
        get
        {
            ColorBlock colors = UnityEngine.UI.ColorBlock.defaultColorBlock;

            //Normal
            colors.normalColor = new Color32(70, 74, 75, 255);
            colors.highlightedColor = new Color32(119, 126, 127, 255);
            colors.pressedColor = new Color32(5, 9, 9, 255);
            colors.disabledColor = new Color32(70, 74, 75, 128);

            return colors;
        }
    }

    public void Setup(string text, ButtonType setType = ButtonType.Button, int setValue = -1, bool dependsOn = true)
    {
        description.text = text;
        type = setType;
        // For a plain Button, setValue is ignored and value keeps whatever it held before.
        if (type != ButtonType.Button)
        {
            if (setValue == -1)
            {
                // Missing value defaults to on for Toggle, up to date (0) for Update, and -1
                // otherwise, including TickCross.
                setValue = type == ButtonType.Toggle ? 1 : type == ButtonType.Update ? 0 : -1;
            }
            value = setValue;
        }

        // dependsOn only controls interactability; the button is shown either way.
        button.interactable = dependsOn;

        // Only listeners added at runtime are removed, so calling Setup again on a reused row
        // still leaves a single OnClick.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(OnClick);

        RefreshUI();
        // The row is activated last, so it first appears already drawn with its final icon and
        // colors.
        gameObject.SetActive(true);
    }

    public enum ActionType{
        Initialize,
        Click
    }

    public enum ButtonType
    {
        Button,
        Toggle,
        Update,
        TickCross,
        // The names SettingsPopup gives the same rows.
        Nothing = Button,
        Selected = Toggle,
        Info = Update
    }

    public void OnClick()
    {
        // Settings sees the value from before a Toggle flips it.
        Settings.Action(this, ActionType.Click);
        if (type == ButtonType.Toggle)
            value = (value == 0)? 1 : 0;

        RefreshUI();
        Settings.RefreshMenu();
    }

    public void RefreshUI()
    {
        // Hiding the image for Button type means the null sprite set below is never shown.
        toggableImage.gameObject.SetActive(type != ButtonType.Button);
        // Non-plain types shrink the label 60 units to leave room for the icon.
        description.GetComponent<RectTransform>().sizeDelta = new Vector2(type == ButtonType.Button ? 0 : -60, 0);
        ColorBlock colors = UnityEngine.UI.ColorBlock.defaultColorBlock;
        if (type == ButtonType.Toggle)
        {
            // A Toggle at -1 or 0 shows the empty grey state.
            if (value == 1)
            {
                toggableImage.sprite = Resources.Load<Sprite>("Tick");
                colors = greenColors;
            }
            else
            {
                toggableImage.sprite = Resources.Load<Sprite>("Empty");
                colors = greyColors;
            }
        }
        else if (type == ButtonType.TickCross)
        {
            // Setup's -1 default for TickCross lands here in the else branch, so it shows a red
            // cross.
            if (value == 1)
            {
                toggableImage.sprite = Resources.Load<Sprite>("Tick");
                colors = greenColors;
            }
            else
            {
                toggableImage.sprite = Resources.Load<Sprite>("Cross");
                colors = redColors;
            }
        }
        else if (type == ButtonType.Update)
        {
            // Update: 0 is current, 1 obsolete, anything else deprecated.
            if (value == 0)
            {
                toggableImage.sprite = Resources.Load<Sprite>("Tick");
                colors = greenColors;
            }
            else if (value == 1)
            {
                toggableImage.sprite = Resources.Load<Sprite>("Kolossus_Obsolete");
                colors = redColors;

            }
            else
            {
                toggableImage.sprite = Resources.Load<Sprite>("Kolossus_Deprecated");
                colors = redColors;
            }
        }
        else
        {
            toggableImage.sprite = null;
            colors = blueColors;
        }
        // Every branch above replaces the default block, so exactly one of the four schemes
        // reaches the button.
        button.colors = colors;
    }
}
