/*
 * Keeps UI Image sprites in step with localized sprite assets. On enable, ImageLocalizer has each
 * ImageLocalize entry subscribe to its LocalizedSprite's AssetChanged event, and on disable it
 * removes those handlers again. Each callback writes the loaded sprite into the entry's Image, so
 * the picture follows the selected locale.
 */
namespace MyTools.CustomLocalizer{
    using ReactiveUI;
    using UnityEngine;
    using UnityEngine.UI;
    using UniRx;
    using TMPro;
    using UnityEngine.Localization.Components;
    using UnityEngine.Localization;


    class ImageLocalizer:MonoBehaviour
    {
       [SerializeField] ImageLocalize [] localizeList;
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
    class ImageLocalize:System.IDisposable
    {
        [SerializeField] LocalizedSprite _localizedSprite;
        [SerializeField] Image _image;
        /// <summary>
        /// Must be paired with Dispose, as ImageLocalizer does from OnEnable and OnDisable;
        /// otherwise the handler stays attached after the component is disabled.
        /// </summary>
        public void Initalize(){
            if(_localizedSprite == null){
                Debug.Log("LocalizedString is Missing");
            }else {
                // Adding a handler makes the Localization package load the asset for the current
                // locale and call back again whenever the locale changes.
                _localizedSprite.AssetChanged+= OnUpdate;
            }
        }
        public void Dispose(){
             if(_localizedSprite == null){
                return;
            }else {
                _localizedSprite.AssetChanged-= OnUpdate;
            }
        }
        void OnUpdate(object obj){
            // A null asset is ignored, so the image keeps its previous sprite.
            if(obj!=null)_image.sprite = obj as Sprite;
        }
    }
}
