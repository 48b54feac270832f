// Stand-in for Unity Localization's Locale (a ScriptableObject naming a language by its code) and LocaleIdentifier.
using System;
using UnityEngine;

namespace UnityEngine.Localization
{
    [Serializable]
    public struct LocaleIdentifier
    {
        [SerializeField] string m_Code;
        public LocaleIdentifier(string code) { m_Code = code; }
        public string Code => m_Code;
        public static implicit operator LocaleIdentifier(string code) => new LocaleIdentifier(code);
    }

    public class Locale : ScriptableObject
    {
        [SerializeField] LocaleIdentifier m_Identifier;

        public LocaleIdentifier Identifier { get => m_Identifier; set => m_Identifier = value; }

        public static Locale CreateLocale(string code)
        {
            var locale = CreateInstance<Locale>();
            locale.m_Identifier = new LocaleIdentifier(code);
            locale.name = code;
            return locale;
        }
    }
}
