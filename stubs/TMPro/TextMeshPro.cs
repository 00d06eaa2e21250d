// Stand-in for TextMeshPro's UI text: it holds what the code sets, and estimates preferredWidth and
// GetPreferredValues from the visible characters (rich-text tags left out) and the font size. Nothing is rendered.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft, Top, TopRight, Left, Center, Right, MidlineLeft, Midline, MidlineRight, BottomLeft, Bottom, BottomRight }

    public enum TextWrappingModes { NoWrap, Normal, PreserveWhitespace, PreserveWhitespaceNoWrap }

    public enum TextOverflowModes { Overflow, Ellipsis, Masking, Truncate, ScrollRect, Page, Linked }

    public class TMP_FontAsset : ScriptableObject
    {
        public Material material { get; set; }
    }

    public class TMP_Text : MaskableGraphic
    {
        private const float CharWidth = 0.5f;
        private const float LineHeight = 1.2f;

        public string text { get; set; } = string.Empty;
        public TMP_FontAsset font { get; set; }
        public Material fontSharedMaterial { get; set; }
        public float fontSize { get; set; } = 36f;
        public float lineSpacing { get; set; }
        public float paragraphSpacing { get; set; }
        public TextAlignmentOptions alignment { get; set; }
        public TextWrappingModes textWrappingMode { get; set; } = TextWrappingModes.Normal;
        public TextOverflowModes overflowMode { get; set; }
        public bool richText { get; set; } = true;
        public bool enableAutoSizing { get; set; }

        // The text as it shows, without rich-text tags.
        public string GetParsedText() => richText ? Regex.Replace(text ?? string.Empty, "<[^>]*>", string.Empty) : text ?? string.Empty;

        public float preferredWidth => GetPreferredValues(float.PositiveInfinity, float.PositiveInfinity).x;
        public float preferredHeight => GetPreferredValues(float.PositiveInfinity, float.PositiveInfinity).y;

        /// <summary>
        /// Does nothing in this stub, unlike TextMeshPro, which rebuilds the text mesh and text
        /// info here.
        /// </summary>
        public void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false) { }

        public Vector2 GetPreferredValues(float width, float height)
        {
            string[] lines = GetParsedText().Split('\n');
            float widest = lines.Max(l => l.Length) * fontSize * CharWidth;
            int lineCount = lines.Length;
            if (textWrappingMode == TextWrappingModes.Normal && widest > width)
            {
                lineCount = lines.Sum(l => Math.Max(1, (int)Math.Ceiling(l.Length * fontSize * CharWidth / width)));
                widest = width;
            }
            return new Vector2(widest, lineCount * fontSize * LineHeight);
        }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
