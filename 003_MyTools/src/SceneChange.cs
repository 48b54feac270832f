/*
 * Button command that starts loading _sceneName through SceneChanger and does not wait for it,
 * using Forget.
 */
using Cysharp.Threading.Tasks;
using MyTools.AddressablesSceneChanger;
using UnityEngine;

public class SceneChange : IButtonCommand
{
    [SerializeField] SceneName _sceneName;

    public void Execute()
    {
        SceneChanger.LoadAsync(_sceneName).Forget();
    }
}
