// Stand-in for TextMesh Pro (TMPro): not Unity. Text is laid out on a monospace grid, one cell a
// character (characterWidth wide), one row a line (lineHeight high), rich-text tags left out. A
// position on a text counts from its top-left corner, x to the right and y downward.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public struct TMP_LinkInfo
    {
        internal string linkID;
        public int linkTextfirstCharacterIndex;
        public int linkTextLength;

        public string GetLinkID() => linkID;
    }

    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
        /// <summary>
        /// Always the array length here; in TMP the linkInfo array can be longer than linkCount.
        /// </summary>
        public int linkCount => linkInfo.Length;
    }

    public class TMP_Text : Graphic, ILayoutElement
    {
        public const float characterWidth = 10, lineHeight = 20;
        static readonly Regex tags = new Regex("<link=\"([^\"]*)\">|(</link>)|<[^<>]+>");

        string m_text = "";
        string parsedText = "";

        public TMP_TextInfo textInfo { get; } = new TMP_TextInfo();

        public string text
        {
            get => m_text;
            // Links are parsed at once here; TMP fills textInfo.linkInfo only when it regenerates
            // the text, on its next update or on ForceMeshUpdate.
            set
            {
                m_text = value ?? "";
                StringBuilder parsed = new StringBuilder();
                List<TMP_LinkInfo> links = new List<TMP_LinkInfo>();
                int end = 0;
                foreach (Match tag in tags.Matches(m_text))
                {
                    parsed.Append(m_text, end, tag.Index - end);
                    end = tag.Index + tag.Length;
                    if (tag.Groups[1].Success)
                        links.Add(new TMP_LinkInfo { linkID = tag.Groups[1].Value, linkTextfirstCharacterIndex = parsed.Length });
                    else if (tag.Groups[2].Success && links.Count > 0)
                    {
                        TMP_LinkInfo link = links[^1];
                        link.linkTextLength = parsed.Length - link.linkTextfirstCharacterIndex;
                        links[^1] = link;
                    }
                }
                parsedText = parsed.Append(m_text, end, m_text.Length - end).ToString();
                textInfo.linkInfo = links.ToArray();
            }
        }

        /// <summary>The text as shown: without its tags.</summary>
        public string GetParsedText() => parsedText;

        internal string[] lines => parsedText == "" ? new string[0] : parsedText.Split('\n');

        public void CalculateLayoutInputHorizontal() { }
        public void CalculateLayoutInputVertical() { }
        public float minWidth => 0;
        public float preferredWidth => lines.Select(l => l.Length).DefaultIfEmpty(0).Max() * characterWidth;
        public float flexibleWidth => 0;
        public float minHeight => 0;
        public float preferredHeight => lines.Length * lineHeight;
        public float flexibleHeight => 0;
        public int layoutPriority => 0;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }

        string m_text = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public string text
        {
            get => m_text;
            set
            {
                if (m_text == (value ?? ""))
                    return;
                m_text = value ?? "";
                onValueChanged.Invoke(m_text);
            }
        }
    }

    /// <summary>
    /// Both methods ignore the camera and take a local position here; TMP takes a screen position
    /// and maps it through the camera.
    /// </summary>
    public static class TMP_TextUtilities
    {
        public static bool IsIntersectingRectTransform(RectTransform rectTransform, Vector3 position, Camera camera) =>
            position.x >= 0 && position.y >= 0 && position.x < LayoutUtility.GetPreferredSize(rectTransform, 0) && position.y < LayoutUtility.GetPreferredSize(rectTransform, 1);

        /// <summary>The index in textInfo.linkInfo of the link under the position, or -1.</summary>
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            string[] lines = text.lines;
            int row = (int)System.Math.Floor(position.y / TMP_Text.lineHeight), column = (int)System.Math.Floor(position.x / TMP_Text.characterWidth);
            if (row < 0 || row >= lines.Length || column < 0 || column >= lines[row].Length)
                return -1;
            int index = lines.Take(row).Sum(l => l.Length + 1) + column;
            return System.Array.FindIndex(text.textInfo.linkInfo, l => index >= l.linkTextfirstCharacterIndex && index < l.linkTextfirstCharacterIndex + l.linkTextLength);
        }
    }
}
