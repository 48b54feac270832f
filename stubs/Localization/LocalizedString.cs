// Stand-in for Unity Localization's LocalizedReference / LocalizedString / LocalizedSprite (a table + entry
// reference looked up in LocalizationSettings' tables for the selected locale; StringChanged / AssetChanged
// are raised for a handler when it subscribes and for all handlers on each locale change), and for
// TableReference / TableEntryReference (built from names).
using System;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;

namespace UnityEngine.Localization.Tables
{
    [Serializable]
    public struct TableReference
    {
        public string TableCollectionName;
        /// <summary>
        /// Every string is kept as a collection name here, unlike Unity's TableReference, which
        /// reads a string beginning with "GUID:" as a table collection id.
        /// </summary>
        public static implicit operator TableReference(string name) => new TableReference { TableCollectionName = name };
    }

    [Serializable]
    public struct TableEntryReference
    {
        public string Key;
        public static implicit operator TableEntryReference(string key) => new TableEntryReference { Key = key };
    }
}

namespace UnityEngine.Localization
{
    [Serializable]
    public abstract class LocalizedReference
    {
        [SerializeField] TableReference m_TableReference;
        [SerializeField] TableEntryReference m_TableEntryReference;

        public TableReference TableReference { get => m_TableReference; set { m_TableReference = value; Refresh(); } }
        public TableEntryReference TableEntryReference { get => m_TableEntryReference; set { m_TableEntryReference = value; Refresh(); } }

        protected object Lookup(out bool found) =>
            (found = LocalizationSettings.TryGet(m_TableReference.TableCollectionName, m_TableEntryReference.Key, LocalizationSettings.SelectedLocale, out var v)) ? v : null;

        [NonSerialized] bool _listening;
        protected abstract bool HasHandlers { get; }
        protected abstract void Refresh();

        void OnLocaleChanged(Locale locale) => Refresh();

        // Follows locale changes while anyone listens.
        protected void UpdateListening()
        {
            if (HasHandlers && !_listening) { LocalizationSettings.SelectedLocaleChanged += OnLocaleChanged; _listening = true; }
            else if (!HasHandlers && _listening) { LocalizationSettings.SelectedLocaleChanged -= OnLocaleChanged; _listening = false; }
        }
    }

    [Serializable]
    public class LocalizedString : LocalizedReference
    {
        public delegate void ChangeHandler(string value);

        public LocalizedString() { }
        public LocalizedString(TableReference tableReference, TableEntryReference entryReference)
        {
            TableReference = tableReference;
            TableEntryReference = entryReference;
        }

        [NonSerialized] ChangeHandler _changed;

        public event ChangeHandler StringChanged
        {
            // The new handler runs at once, before add returns, with the value looked up now;
            // Unity's LocalizedString can call it later, once its table has finished loading
            // asynchronously.
            add { _changed += value; UpdateListening(); value?.Invoke(GetLocalizedString()); }
            remove { _changed -= value; UpdateListening(); }
        }

        // Unity's default for a missing entry is a "No translation found" message.
        public string GetLocalizedString()
        {
            var value = Lookup(out var found);
            return found ? value as string : $"No translation found for '{TableEntryReference.Key}' in {TableReference.TableCollectionName}";
        }

        protected override bool HasHandlers => _changed != null;
        protected override void Refresh() => _changed?.Invoke(GetLocalizedString());
    }

    [Serializable]
    public class LocalizedSprite : LocalizedReference
    {
        public delegate void ChangeHandler(Sprite value);

        [NonSerialized] ChangeHandler _changed;

        public event ChangeHandler AssetChanged
        {
            // As with StringChanged here, the handler gets the current sprite before add returns,
            // where Unity can deliver it only after an asynchronous load finishes.
            add { _changed += value; UpdateListening(); value?.Invoke(LoadAsset()); }
            remove { _changed -= value; UpdateListening(); }
        }

        public Sprite LoadAsset() => Lookup(out _) as Sprite;

        protected override bool HasHandlers => _changed != null;
        protected override void Refresh() => _changed?.Invoke(LoadAsset());
    }
}

// Namespaces the project imports without using any of their types.
namespace UnityEngine.Localization.Components { }
namespace UnityEngine.Localization.SmartFormat.PersistentVariables { }
