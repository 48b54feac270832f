// Stand-in for Utage's CustomProjectSetting (project settings asset; Instance comes from the
// scene's BootCustomProjectSetting unless set) and LanguageManagerBase (the settings' language
// list and current language).
using System.Collections.Generic;
using UnityEngine;

namespace Utage
{
    public class CustomProjectSetting : ScriptableObject
    {
        static CustomProjectSetting instance;

        static CustomProjectSetting()
        {
            Host.OnReset += () => instance = null;
        }

        public LanguageManagerBase Language;

        public static CustomProjectSetting Instance
        {
            get
            {
                if (instance == null)
                {
                    var boot = FindObjectOfType<BootCustomProjectSetting>();
                    if (boot != null) instance = boot.CustomProjectSetting;
                }
                return instance;
            }
            set => instance = value;
        }
    }

    public class LanguageManagerBase : ScriptableObject
    {
        [SerializeField] List<string> languages = new List<string>();
        [SerializeField] string currentLanguage = "";

        public static LanguageManagerBase Instance
        {
            get
            {
                var setting = CustomProjectSetting.Instance;
                return setting == null ? null : setting.Language;
            }
        }

        public List<string> Languages => languages;

        // Only a language of the list can be chosen; another name is refused with a warning.
        public string CurrentLanguage
        {
            get => currentLanguage;
            set
            {
                if (languages.Contains(value)) currentLanguage = value;
                else Debug.LogWarning("Utage: unknown language " + value);
            }
        }
    }
}
