/*
 * Outside the editor, loads the Init and System scenes modally in parallel and waits for both. It
 * then starts loading UI without awaiting it.
 */
using Cysharp.Threading.Tasks;
using MyTools.AddressablesSceneChanger;
using UnityEngine;

public class OnBuiltInScene : MonoBehaviour
{
    private async void Awake()
    {
        if (GameStatic.IsEditor) return;
        await UniTask.WhenAll(SceneChanger.LoadAsync(SceneName.Init,LoadSceneType.MODAL)
        ,SceneChanger.LoadAsync(SceneName.System,LoadSceneType.MODAL));
        SceneChanger.LoadAsync(SceneName.UI).Forget();
    }
}
