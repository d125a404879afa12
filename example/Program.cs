using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part for the launcher. It builds the scene, reads typed commands, one a
/// line, runs a frame after each and prints what the screen would show.
/// </summary>
public static class Program
{
    const float FrameTime = 0.1f;
    const string Usage = "commands: click NAME [X Y] | key Enter|NumpadEnter|Escape | type TEXT | wait SECONDS";

    public static void Main(string[] args)
    {
        LauncherScene.Build(args.Length > 0 ? args[0] : "stubs/online-data.json");
        Console.WriteLine(Usage);
        Console.WriteLine(Run("wait 0"));
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Run(line));
    }

    /// <summary>
    /// Runs one command, then its frames (a wait runs one a FrameTime, in real time), and gives
    /// the screen.
    /// </summary>
    public static string Run(string command)
    {
        string[] words = command.Trim().Split(' ', 2);
        int frames = 1;
        try
        {
            switch (words[0])
            {
                case "click":
                    Click(words[1].Split(' '));
                    break;
                case "key":
                    Keyboard.current.Press(Enum.Parse<Key>(words[1], true));
                    break;
                case "type":
                    // A frame passes before a player types, in which a shown field takes focus; a
                    // focused field has all its text selected, so typing replaces it.
                    Frame();
                    EventSystem.current.currentSelectedGameObject.GetComponent<TMP_InputField>().text = words[1];
                    break;
                case "wait":
                    frames = Math.Max(1, (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime));
                    break;
                default:
                    return Usage;
            }
        }
        catch (Exception)
        {
            return $"cannot run \"{command}\"; {Usage}";
        }
        for (int i = 0; i < frames; i++)
        {
            if (frames > 1)
                Thread.Sleep(TimeSpan.FromSeconds(FrameTime));
            Frame();
        }
        return Screen();
    }

    static void Frame()
    {
        Time.deltaTime = FrameTime;
        Host.RunFrame();
    }

    static void Click(string[] words)
    {
        GameObject target = Find(words[0]);
        Vector2 position = words.Length == 3 ? new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)) : Vector2.zero;
        if (target == null || !EventSystem.current.Click(target, position))
            Console.WriteLine("nothing to click: " + string.Join(" ", words));
    }

    /// <summary>
    /// An active object by name, or by a path from one ("pluginsFolder/Tooltip").
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/', 2);
        Transform first = UnityEngine.Object.FindObjectsByType<Transform>(FindObjectsSortMode.None).FirstOrDefault(t => t.name == names[0]);
        return (names.Length == 1 ? first : first?.Find(names[1]))?.gameObject;
    }

    /// <summary>
    /// Each visible object that shows something: its text and links, input, sprite, button state
    /// and fading; then the sizes that layout gives.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        foreach (Transform root in UnityEngine.Object.FindObjectsByType<Transform>(FindObjectsSortMode.None).Where(t => t.parent == null))
            Print(root, 0, screen);
        if (PopupsManager.Settings.active && PopupsManager.Settings.cgEnabled)
            screen.AppendLine("settings popup height: " + PopupsManager.Settings.popup.sizeDelta.y);
        if (PopupsManager.Dialog.isActive)
        {
            RectTransform scrollView = (RectTransform)PopupsManager.Dialog.text.transform.parent;
            screen.AppendLine($"dialog scroll view: {LayoutUtility.GetPreferredSize(scrollView, 0)} x {LayoutUtility.GetPreferredSize(scrollView, 1)}");
        }
        return screen.ToString();
    }

    static void Print(Transform transform, int depth, StringBuilder screen)
    {
        GameObject gameObject = transform.gameObject;
        CanvasGroup group = gameObject.GetComponent<CanvasGroup>();
        if (!gameObject.activeSelf || group?.alpha == 0)
            return;
        string indent = new string(' ', 2 * depth);
        List<string> shown = new List<string>();
        TMP_Text text = gameObject.GetComponent<TMP_Text>();
        if (text != null && text.GetParsedText() != "")
            shown.Add("\"" + text.GetParsedText().Replace("\n", "\n" + indent + "    ") + "\"");
        foreach (TMP_LinkInfo link in text?.textInfo.linkInfo ?? new TMP_LinkInfo[0])
        {
            string before = text.GetParsedText().Substring(0, link.linkTextfirstCharacterIndex);
            int row = before.Count(c => c == '\n'), column = before.Length - before.LastIndexOf('\n') - 1;
            shown.Add($"\n{indent}    link {link.GetLinkID()} at {column * TMP_Text.characterWidth} {row * TMP_Text.lineHeight}");
        }
        TMP_InputField input = gameObject.GetComponent<TMP_InputField>();
        if (input != null)
            shown.Add($"input \"{input.text}\"");
        Image image = gameObject.GetComponent<Image>();
        if (image != null)
            shown.Add(image.sprite ? $"[{image.sprite.name}]" : "[image]");
        Button button = gameObject.GetComponent<Button>();
        if (button != null)
            shown.Add("button" + (button.colors.normalColor.Equals(Color.white) ? "" : " " + button.colors.normalColor) + (button.IsInteractable() ? "" : " disabled"));
        if (group != null && group.alpha < 1)
            shown.Add("alpha " + group.alpha.ToString(CultureInfo.InvariantCulture));
        if (shown.Count > 0)
            screen.AppendLine(indent + gameObject.name + ": " + string.Join(" ", shown));
        for (int i = 0; i < transform.childCount; i++)
            Print(transform.GetChild(i), depth + 1, screen);
    }
}
