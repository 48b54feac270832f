/*
 * Startup hooks. OnInitializeApplication runs automatically before the first scene loads; it logs
 * an entry marker, and when not in the editor it also logs the system language. ForEidtorMode is
 * marked Conditional on UNITY_EDITOR, so calls to it are dropped in other builds. It sets
 * GameStatic.IsEditor and additively loads whichever of SystemScene and Managers is not already
 * open, which lets play start from any scene.
 */
using Cysharp.Threading.Tasks;
using MyTools.AddressablesSceneChanger;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;
namespace MyTools.Initializer
{
    public class GameInitialize
    {

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void OnInitializeApplication()
        {
            Debug.Log("* Entry Point *");
            if (!GameStatic.IsEditor)
            {
                Debug.Log($"System Language: {Application.systemLanguage}");
            }
        }

        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public static void ForEidtorMode()
        {
            GameStatic.IsEditor = true;
            var isSystemExists = false;
            var isManager = false;

            // A scene counts as present when any loaded scene's name equals the enum member's
            // name.
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                var sceneName = SceneManager.GetSceneAt(i).name;
                if (sceneName == SceneName.SystemScene.ToString())
                {
                    isSystemExists = true;
                }
                if (sceneName == SceneName.Managers.ToString())
                {
                    isManager = true;
                }
            }

            if (!isSystemExists)
            {
                // Forget starts the load without awaiting it, so both loads can be in flight at
                // once.
                SceneChanger.LoadAsync(SceneName.SystemScene, LoadSceneType.Additive).Forget();
            }
            if (!isManager)
            {
                SceneChanger.LoadAsync(SceneName.Managers, LoadSceneType.Additive).Forget();
            }
        }
    }
}
