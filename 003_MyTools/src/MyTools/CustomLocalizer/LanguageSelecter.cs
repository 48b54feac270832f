/*
 * Lets UI buttons switch the active locale by assigning an entry of the locales array to
 * LocalizationSettings.SelectedLocale.
 */
namespace MyTools.CustomLocalizer{
    using UnityEngine;
    using UnityEngine.Localization;
    using UnityEngine.Localization.Settings;

    internal class LanguageSelecter:MonoBehaviour
    {
        [SerializeField] LocalizeSO _localizeSO;
        /// <summary>
        /// The methods expect this order: Japanese, English, Simplified Chinese, Traditional
        /// Chinese at indexes 0 to 3. With fewer entries, the matching method throws
        /// IndexOutOfRangeException.
        /// </summary>
        [SerializeField] Locale [] locales;

        public void SetJapanese(){
            LocalizationSettings.SelectedLocale = locales[0];
        }

        public void SetEnglish() {
            LocalizationSettings.SelectedLocale = locales[1];
        }

        public void SetChineseSimplified(){
            LocalizationSettings.SelectedLocale = locales[2];
        }
        public void SetChineseTraditional(){
            LocalizationSettings.SelectedLocale = locales[3];
        }
    }
}
