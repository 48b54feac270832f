/*
 * Keeps TextMeshPro labels in step with localized strings. On enable, SimpleTextLocalizer has each
 * TextLocalize entry subscribe to its LocalizedString's StringChanged event, and on disable it
 * unsubscribes them. Each callback writes the translated text into the entry's label.
 */
namespace MyTools.CustomLocalizer{
    using ReactiveUI;
    using UnityEngine;
    using UnityEngine.UI;
    using UniRx;
    using TMPro;
    using UnityEngine.Localization.Components;
    using UnityEngine.Localization;


    internal class SimpleTextLocalizer:MonoBehaviour
    {
       [SerializeField] TextLocalize [] localizeList;
       void OnEnable(){
           foreach(var localize in localizeList){
               localize.Initalize();
           }
       }

       void OnDisable(){
           foreach(var localize in localizeList){
               localize.Dispose();
           }
       }
    }

    [System.Serializable]
    internal class TextLocalize:System.IDisposable
    {
        [SerializeField] LocalizedString myString;
        [SerializeField] TextMeshProUGUI _textMesh;
        /// <summary>
        /// Must be paired with Dispose; SimpleTextLocalizer calls the two from OnEnable and
        /// OnDisable.
        /// </summary>
        public void Initalize(){
            if(myString == null){
                Debug.Log("LocalizedString is Missing");
            }else {
                // Subscribing makes the string get fetched for the current locale, and the handler
                // runs again on every locale change.
                myString.StringChanged+= OnUpdate;
            }
        }
        public void Dispose(){
             if(myString == null){
                return;
            }else {
                myString.StringChanged-= OnUpdate;
            }
        }
        void OnUpdate(string str){
            // Null or whitespace results are skipped, so the label keeps its last text.
            if(!string.IsNullOrWhiteSpace(str))_textMesh.text = str;
        }
    }



}
