// Stand-in for Unity's TextMeshPro: text with a font, typed reveal and a line count from wrapping.
using System.Text.RegularExpressions;
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : Object
    {
        public TMP_FontAsset(string name)
        {
            this.name = name;
        }
    }

    public class TMP_TextInfo
    {
        public int lineCount;
    }

    public class TMP_Text : Behaviour
    {
        public string text = "";
        public TMP_FontAsset font;
        public int maxVisibleCharacters = 99999;
        public readonly TMP_TextInfo textInfo = new TMP_TextInfo();

        /// <summary>
        /// The text without its rich-text tags.
        /// </summary>
        public static string Plain(string text)
        {
            return Regex.Replace(text ?? "", "<[^>]*>", "");
        }

        /// <summary>
        /// Wraps at word breaks to the RectTransform's width, one unit a character; tags take no
        /// room.
        /// </summary>
        public void ForceMeshUpdate()
        {
            var width = transform is RectTransform rect ? rect.sizeDelta.x : 0;
            var lines = 0;
            foreach (var paragraph in Plain(text).Split('\n'))
            {
                lines++;
                var used = -1;
                foreach (var word in paragraph.Split(' '))
                {
                    if (used >= 0 && width > 0 && used + 1 + word.Length > width)
                    {
                        lines++;
                        used = word.Length;
                    }
                    else
                    {
                        used += 1 + word.Length;
                    }
                }
            }
            textInfo.lineCount = string.IsNullOrEmpty(text) ? 0 : lines;
        }
    }
}
