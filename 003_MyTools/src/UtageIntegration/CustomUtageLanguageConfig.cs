/*
 * Sets Utage's current language from the LocalizeSO asset, and does nothing when there is no
 * language manager or it has no languages.
 */
using Utage;
using UnityEngine;

namespace UtageIntegration
{
    public class CustomUtageLanguageConfig : MonoBehaviour
    {
        [SerializeField]
        private LocalizeSO _language;

        public void SetLanguage()
        {
            LanguageManagerBase languageManager = LanguageManagerBase.Instance;
            if (languageManager == null) return;
            if (languageManager.Languages.Count < 1) return;
            languageManager.CurrentLanguage = _language.Language.ToString();
        }
    }
}
