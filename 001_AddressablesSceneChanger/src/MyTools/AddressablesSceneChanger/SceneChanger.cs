/*
 * Switches scenes through Addressables with one lazily created instance that remembers the current
 * and previous SceneName. A Single load fires the before-load handlers, moves the names, awaits
 * the load, then fires the after-load handlers and the caller's callback; BackScene and ResetScene
 * reuse that path with a stored name. Any other LoadSceneType loads additively and leaves the
 * names and handlers untouched.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace MyTools.AddressablesSceneChanger
{
    /// <summary>
    /// Addressablesを使ったシーン切り替えのクラス
    /// </summary>
    public class SceneChanger
    {
        private static SceneChanger _instacne;
        /// <summary>
        /// Holds only the latest additive load's handle; each additive load overwrites it.
        /// </summary>
        private SceneInstance _sceneInstance;
        /// <summary>
        /// Both names start as Title, so BackScene before any Single load reloads Title.
        /// </summary>
        private SceneName _currentSceneName = SceneName.Title;
        private SceneName _prevSceneName = SceneName.Title;
        private SceneChanger() { }
        private static SceneChanger Instance => _instacne ?? (_instacne = new SceneChanger());
        /// <summary>
        /// シーンを読み込む
        /// </summary>
        /// <param name="sceneName">切り替えたいシーン名</param>
        /// <param name="loadSceneMode">切り替え方法。分割読み込みかフルロードか</param>
        /// <param name="onComplete">読み込んだ時に呼ばれるメソッド</param>
        /// <returns>シーンインスタンス</returns>
        public static async UniTask<SceneInstance> LoadAsync(
        SceneName sceneName,
        LoadSceneType loadSceneMode = LoadSceneType.Single,
        Action onComplete = null)
        {
            // Single takes the tracked path; Additive, MODAL and IgnoreLoadingMode all fall to the
            // additive load.
            switch (loadSceneMode)
            {
                case LoadSceneType.Single:
                    return await Instance.LoadAsync(sceneName, onComplete);
                default:
                    return await Instance.LoadAdditiveAsync(sceneName, onComplete);
            }
        }
        /// <summary>
        /// 前のシーンに戻る
        /// </summary>
        public static void BackSceneAsync() => Instance.BackScene();
        /// <summary>
        /// 今のシーンをリロードする
        /// </summary>
        public static void ResetSceneAsync() => Instance.ResetScene();
        /// <summary>
        /// 今のシーン名を取得する
        /// </summary>
        public static SceneName GetCurrentActiveSceneName() => Instance._currentSceneName;
        /// <summary>
        /// シーン読み込み前に関数を実行する
        /// </summary>
        public static void RegisterBeforeLoadEvent(Action action) { Instance._beforSceneLoad += action; }
        /// <summary>
        /// シーン読み込み後に関数を実行する
        /// </summary>
        public static void RegisterAfterLoadEvent(Action action) { Instance._afterSceneLoaded += action; }
        /// <summary>
        /// 重複する場合があるので初期化する
        /// </summary>
        public static void ClearBeforeLoadEvent() { Instance._beforSceneLoad = null; }
        /// <summary>
        /// 重複する場合があるので初期化する
        /// </summary>
        public static void ClearAfterLoadEvent() { Instance._afterSceneLoaded = null; }
        /// <summary>
        /// These handlers run only around Single loads, including BackScene and ResetScene; the
        /// Clear methods drop every registered handler at once.
        /// </summary>
        private event Action _beforSceneLoad;
        private event Action _afterSceneLoaded;
        private async UniTask<SceneInstance> LoadAsync(SceneName name, Action onComplete = null)
        {
            _beforSceneLoad?.Invoke();
            // Set before the await, so if the load throws, the previous name has already moved
            // while the current name stays and no after-load handler runs.
            _prevSceneName = _currentSceneName;
            // Uses the default Addressables mode, which replaces the open scenes;
            // WithCancellation(default) awaits with no cancellation token.
            var handle = await Addressables.LoadSceneAsync(name.GetAddress()).WithCancellation(default);
            _currentSceneName = name;
            _afterSceneLoaded?.Invoke();
            onComplete?.Invoke();
            return handle;
        }
        /// <summary>
        /// Not awaited, so callers return before the load ends. Loading the previous name swaps the
        /// pair: after Title then Play, one back gives Title and a second gives Play.
        /// </summary>
        private void BackScene() => this.LoadAsync(_prevSceneName).Forget();
        private void ResetScene() => this.LoadAsync(_currentSceneName).Forget();
        private async UniTask<SceneInstance> LoadAdditiveAsync(SceneName name, Action onComplete = null)
        {
            // Changes no scene names and fires no before/after handlers, so
            // GetCurrentActiveSceneName still reports the last Single load.
            var handle = await Addressables.LoadSceneAsync(name.GetAddress(), LoadSceneMode.Additive).WithCancellation(default);
            _sceneInstance = handle;
            onComplete?.Invoke();
            return _sceneInstance;
        }
    }
}
