// Stand-in for Utage's text handling: TextData (page text made through the static
// CreateCustomTextParser hook, backlog text through MakeCustomLogText), TextParser (the default:
// keeps the text as it is), TextMeshProTextParser (NoneMetaString drops <tags>) and
// TextMeshProNovelText (a component writing into a TMP text on the same object).
using System;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

namespace Utage
{
    public class TextData
    {
        public static Func<string, TextParser> CreateCustomTextParser;
        public static Func<string, string> MakeCustomLogText;

        static TextData()
        {
            Host.OnReset += () => { CreateCustomTextParser = null; MakeCustomLogText = null; };
        }

        public string OriginalText { get; }
        public TextParser Parser { get; }
        public string NoneMetaString => Parser.NoneMetaString;

        public TextData(string text)
        {
            OriginalText = text ?? "";
            Parser = CreateCustomTextParser != null ? CreateCustomTextParser(OriginalText) : new TextParser(OriginalText);
        }

        public string MakeLogText()
        {
            return MakeCustomLogText != null ? MakeCustomLogText(OriginalText) : NoneMetaString;
        }
    }

    public class TextParser
    {
        public string OriginalText { get; }
        public TextParser(string text) { OriginalText = text ?? ""; }
        public virtual string NoneMetaString => OriginalText;
    }

    // isParseParamOnly is accepted as Utage's does; this stand-in parses tags the same way either way.
    public class TextMeshProTextParser : TextParser
    {
        static readonly Regex Tag = new Regex("<[^<>]*>");
        public TextMeshProTextParser(string text, bool isParseParamOnly) : base(text) { }
        public override string NoneMetaString => Tag.Replace(OriginalText, "");
    }

    public class TextMeshProNovelText : MonoBehaviour
    {
        public TMP_Text TextMeshPro => GetComponent<TMP_Text>();

        public Color Color
        {
            get => TextMeshPro.color;
            set => TextMeshPro.color = value;
        }

        public void SetText(string text) { TextMeshPro.text = text; }

        // The stand-in TMP text computes its layout from its text on demand, so nothing is rebuilt.
        public void ForceUpdate(bool ignoreActiveState) { }
    }
}
