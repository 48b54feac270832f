/*
 * Holds the current translation of a help string and publishes it as a HelpMessageClass on
 * MessageBroker.Default when the UI area is entered, then publishes an empty message on exit. The
 * cached text is updated through StringChanged only while the component is enabled.
 */
namespace MyTools.CustomLocalizer
{
    using ReactiveUI;
    using UniRx;
    using UnityEngine;
    using UnityEngine.Localization.SmartFormat.PersistentVariables;
    using UnityEngine.UI;
    using UnityEngine.Localization;

    public class LocalizedHelp : MonoBehaviour ,IEnterExitUIArea
    {
        /// <summary>
        /// Starts empty, so entering the area before the first StringChanged callback publishes "".
        /// </summary>
        string _message = "";
        [SerializeField] LocalizedString myString;

        public void OnEnable() {
            if(myString == null){
                Debug.Log("LocalizedString is Missing");
            }else {
                myString.StringChanged+= OnUpdate;
            }
        }

        public void OnDisable(){
             if(myString == null){
                return;
            }else {
                myString.StringChanged-= OnUpdate;
            }
        }
        void OnUpdate(string str){
            _message = str;
        }

        public void OnEnterArea()
        {
            MessageBroker.Default.Publish(new HelpMessageClass(){Value = _message});
        }
        

        public void OnExitArea()
        {
            // The empty value tells subscribers to clear the help text.
            MessageBroker.Default.Publish(new HelpMessageClass(){Value = ""});
        }
        

    }
}
