/*
 * Builds a static table from keyword to translated text out of LocalizedString entries set in the
 * inspector, so any code can fetch text by enum keyword without holding a component. Awake fills
 * the table for the current locale and subscribes to locale changes, and each change clears and
 * refills it. Get reads the table, and EnemyIDtoLocalizedString turns an enemy ID into its Enemy
 * keyword.
 */
namespace MyTools.CustomLocalizer{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Localization.Components;
    using UnityEngine.Localization.Settings;
    using UnityEngine.Localization;
    
    public class LocalizedDictionaly:MonoBehaviour
    {
        [SerializeField] private LocalizedItem [] _localizedItemList;

         /// <summary>
         /// EnemyIDtoLocalizedString builds keyword names by text, so the Enemy entries must keep
         /// the form Enemy plus two digits. Only Enemy00 to Enemy16 and Enemy99 exist.
         /// </summary>
         public enum Keyword
        {
            OK,
            Cancel,

            AskTitleBack,
            OKBack,
            AskStart,
            OKStart,
            AskSaveOverride,
            OKSave,
            AskLoad,
            OKLoad,
            AskCheatOn,
            OKCheat,

            Enemy00,
            Enemy01,
            Enemy02,
            Enemy03,
            Enemy04,
            Enemy05,
            Enemy06,
            Enemy07,
            Enemy08,
            Enemy09,
            Enemy10,
            Enemy11,
            Enemy12,
            Enemy13,
            Enemy14,
            Enemy15,
            Enemy16,
            Enemy99,

            
            Tutorial01,
            Tutorial02,
            Tutorial03,
            Tutorial04,
            Meet,
            Back,



            
        }
        [SerializeField] ScriptableInt [] intSOs;


        void Awake(){
            SetStrings();
            // The dictionary is static; the handler is removed when this component is destroyed.
            LocalizationSettings.SelectedLocaleChanged+= OnLocaleChanged;
            
        }

        void OnDestroy() => LocalizationSettings.SelectedLocaleChanged -= OnLocaleChanged;

        void OnLocaleChanged(Locale locale){
            // The dictionary is cleared before refilling.
            LocalizeDictionary.Clear();
            SetStrings();
        }
         void SetStrings()
        {
            foreach(var localItem in _localizedItemList){
                // Strings are looked up at once with GetLocalizedString, so the values are for the
                // locale selected at this moment. A keyword already present is overwritten.
                LocalizeDictionary[localItem.Keyword] = localItem.LocalizedString;
            }
        }
        /// <summary>
        /// Static, so it is shared by every instance and keeps its contents after this component is
        /// destroyed.
        /// </summary>
        static Dictionary<Keyword,string> LocalizeDictionary = new Dictionary<Keyword, string>();
        public static string Get(Keyword keyword){
            // The indexer throws KeyNotFoundException for a keyword with no LocalizedItem, or for
            // any keyword before some instance has run Awake.
            string result = LocalizeDictionary[keyword];
            // Null, empty and whitespace-only texts all come back as "".
            if(string.IsNullOrWhiteSpace(result)){
                return "";
            }else{
                return result;
            }
        }

        public static string EnemyIDtoLocalizedString(string id){
            // PadLeft only pads shorter IDs: "3" gives Enemy03 and "12" gives Enemy12. "17" has no
            // enum member, so Enum.Parse throws ArgumentException.
            string keyword = "Enemy"+id.PadLeft(2,'0');
            return Get((Keyword)System.Enum.Parse(typeof(Keyword),keyword));
        }
    }
    [System.Serializable]
    class LocalizedItem{
        [SerializeField] private LocalizedDictionaly.Keyword _keyword;
        [SerializeField] private LocalizedString _localizedString;
        [SerializeField] private bool _smart;
        public LocalizedDictionaly.Keyword Keyword => _keyword;

        /// <summary>
        /// Each read does a synchronous lookup for the locale that is selected at that moment.
        /// </summary>
        public string LocalizedString => _localizedString.GetLocalizedString();
    }
}
