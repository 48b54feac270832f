// Stand-in for Unity Localization's LocalizationSettings: the selected locale (settable, with
// SelectedLocaleChanged), the available locales, and the string/asset tables, which the host registers as
// content with AddEntry / AddAsset (per table, key and locale code). Cleared on Host.Reset.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Localization;

namespace UnityEngine.Localization.Settings
{
    public class LocalesProvider
    {
        public List<Locale> Locales { get; } = new List<Locale>();
        public Locale GetLocale(LocaleIdentifier id) => Locales.FirstOrDefault(l => l != null && l.Identifier.Code == id.Code);
        public void AddLocale(Locale locale) { if (!Locales.Contains(locale)) Locales.Add(locale); }
    }

    public static class LocalizationSettings
    {
        static Locale _selected;
        static LocalesProvider _available = new LocalesProvider();
        // (table, key, locale code) -> value
        static readonly Dictionary<(string, string, string), object> _entries = new Dictionary<(string, string, string), object>();

        static LocalizationSettings() { Host.OnReset += Clear; }

        static void Clear()
        {
            _selected = null;
            _available = new LocalesProvider();
            _entries.Clear();
            SelectedLocaleChanged = null;
        }

        public static event Action<Locale> SelectedLocaleChanged;

        public static LocalesProvider AvailableLocales => _available;

        // Unity picks a startup locale on first use when none was selected; here: the first available one.
        public static Locale SelectedLocale
        {
            get => _selected != null ? _selected : (_selected = _available.Locales.FirstOrDefault());
            set
            {
                if (ReferenceEquals(_selected, value)) return;
                _selected = value;
                if (value != null) _available.AddLocale(value);
                SelectedLocaleChanged?.Invoke(value);
            }
        }

        // Host registration: string table entry. Registers the locale for that code if it is not known yet.
        public static void AddEntry(string table, string key, string localeCode, string value) => Add(table, key, localeCode, value);

        // Host registration: asset table entry (e.g. a Sprite for LocalizedSprite).
        public static void AddAsset(string table, string key, string localeCode, Object asset) => Add(table, key, localeCode, asset);

        static void Add(string table, string key, string localeCode, object value)
        {
            if (_available.GetLocale(localeCode) == null) _available.AddLocale(Locale.CreateLocale(localeCode));
            _entries[(table, key, localeCode)] = value;
        }

        public static bool TryGet(string table, string key, Locale locale, out object value)
        {
            value = null;
            return locale != null && _entries.TryGetValue((table, key, locale.Identifier.Code), out value);
        }
    }
}
