/*
 * Stores a language and locale, and makes the locale the selected one whenever this asset is
 * enabled.
 */
using UnityEngine;
using UnityEngine.Localization.Settings;

[CreateAssetMenu()]
public class LocalizeSO : ScriptableObject
{
    [SerializeField] SystemLanguage _language = SystemLanguage.Japanese;
    [SerializeField] UnityEngine.Localization.Locale _locale;

    public SystemLanguage Language => _language;
    public UnityEngine.Localization.Locale Locale => _locale;
    void OnEnable()
    {
        LocalizationSettings.SelectedLocale = _locale;
    }
}
