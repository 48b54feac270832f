/*
 * Runs the life cycle of the option screen and holds its resolution presets. Enabling the screen
 * pauses game time and fades the panel in. SelfDestroy fades it out and then destroys the root
 * object, and OnDestroy saves data, publishes a Saving message and sets time back to normal speed.
 * OptionSetting stores the three width and height pairs that ResolutionChanger reads.
 */
namespace MyTools.Option
{
    using UnityEngine;
    using UnityEngine.EventSystems;
    using MyTools;
    using UniRx;
    using DG.Tweening;
    public class OptionManager : MonoBehaviour
    {
        [SerializeField] GameObject _rootObj;
        [SerializeField] CanvasGroup _rootCanvasGroup;

        void OnEnable()
        {
            // Creates an EventSystem with an input module if the scene has none, so the option UI
            // can still take input.
            if (FindObjectOfType<EventSystem>() == null) {
                var obj = new GameObject();
                obj.AddComponent<EventSystem>();
                obj.AddComponent<StandaloneInputModule>();

            }
            // Stops time-scaled updates and tweens while the options are open.
            Time.timeScale = 0;
            // Reset to transparent so each fade-in starts from zero, even if the object was left
            // visible.
            _rootCanvasGroup.alpha = 0;
            _rootCanvasGroup.FadingInWithActivation(0.2f, null, Ease.InQuad, true);
        }
      public void SelfDestroy(){
         _rootCanvasGroup.FadingOutWithInActivation(0.2f, null, Ease.OutQuad, true).OnComplete(()=>{
             Destroy(_rootObj);
         });
     }

        void OnDestroy(){
            MyTools.SaveManager.SaveManager.SaveData("");
            MessageBroker.Default.Publish(new Saving());
            // Sets the time scale to 1 whatever it was before the screen opened.
            Time.timeScale = 1;
        }
    }

    [CreateAssetMenu(menuName = "Settings/OptionSetting",fileName = "OptionSetting")]
    public class OptionSetting:ScriptableObject
    {
        /// <summary>
        /// Defaults: HD is 1280x720, HDPlus is 1600x900 and FullHD is 1920x1080.
        /// </summary>
        public int HD_Width = 1280;
        public int HD_Height = 720;
        public int HDPlus_Width = 1600;
        public int HDPlus_Height = 900;
         public int FullHD_Width = 1920;
         public int FullHD_Heigth = 1080;
    }

}
