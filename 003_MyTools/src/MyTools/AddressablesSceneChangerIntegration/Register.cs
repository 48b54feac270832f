/*
 * Links scene loading to the fade. Before a scene loads it emits true on the shared EventSubject,
 * and after the load it emits false, so any listener on that subject fades in and then out.
 */
using UnityEngine;
using MyTools.AddressablesSceneChanger;
namespace MyTools.AddressablesSceneChangerIntegration
{
    public class Register : MonoBehaviour
    {
        [SerializeField]
        private EventSubject _eventSubject;

        private void Start()
        {


            SceneChanger.RegisterBeforeLoadEvent(() =>
            {
                _eventSubject.Subject.OnNext(true);
                return;
            });

            SceneChanger.RegisterAfterLoadEvent(() =>
            {
                _eventSubject.Subject.OnNext(false);
                return;

            });
        }
    }
}
