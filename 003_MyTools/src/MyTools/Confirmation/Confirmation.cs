/*
 * Keeps one confirmation dialog at a time. Create optionally destroys the previous dialog, loads
 * the prefab by Addressables address without yielding, instantiates it and returns its window
 * interface. Destroying the instance releases the prefab.
 */
using MyTools.Confirmation;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace MyTools.Confirmation
{
    //確認ウィンドウの生成を管理する
    public class Confirmation
    {
        public static GameObject curret = new GameObject();
        public static IConfirmationWindow Create(string resourceAddress = "ConfirmationWindow", bool clearPreviousDialog = true)
        {
            if ((curret.gameObject != null) & clearPreviousDialog)
            {
                Object.Destroy(curret.gameObject);
            }
            GameObject prefab = Addressables.LoadAssetAsync<GameObject>(resourceAddress).WaitForCompletion();
            curret = Object.Instantiate(prefab);
            // The prefab stays loaded while the dialog uses its assets.
            Disposable.Create(() => Addressables.Release(prefab)).AddTo(curret);
            // Returns null if the instantiated prefab has no IConfirmationWindow in its children.
            return curret.GetComponentInChildren<IConfirmationWindow>();
        }
    }
}
