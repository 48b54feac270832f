// Stand-in for Unity's UnityEngine.AddressableAssets.Addressables: a catalog of the shipped prefab files
// (<output>/Addressables/<address>.json), addresses the host registers (Register), and scenes: an address
// ending in ".unity" loads a scene named after its file name, filled by the builder the host registered for
// that name (RegisterScene), if any. Handles complete in the frame loop. Registrations clear on Host.Reset.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace UnityEngine.AddressableAssets
{
    public class InvalidKeyException : Exception
    {
        public InvalidKeyException(object key) : base($"No Location found for Key={key}") { }
    }

    public static class Addressables
    {
        static readonly Dictionary<string, Object> _registered = new Dictionary<string, Object>();
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        // Loaded catalog assets with their reference counts; an asset is dropped when released to 0.
        static readonly Dictionary<string, (Object asset, int refs)> _loaded = new Dictionary<string, (Object, int)>();
        static readonly Dictionary<GameObject, Object> _instances = new Dictionary<GameObject, Object>();

        static Addressables()
        {
            Host.OnReset += () => { _registered.Clear(); _scenes.Clear(); _loaded.Clear(); _instances.Clear(); };
        }

        // Host registration: an asset (e.g. a prefab made with Host.CreatePrefab) at an address.
        public static void Register(string address, Object asset) => _registered[address] = asset;

        // Host registration: the content of a scene; the builder runs with the new scene active.
        public static void RegisterScene(string sceneName, Action builder) => _scenes[sceneName] = builder;

        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key) =>
            new AsyncOperationHandle<TObject>(new AsyncOperationBase<TObject>(() =>
                LoadAsset(key) is TObject asset ? asset : throw new InvalidKeyException(key)));

        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Transform parent = null) =>
            new AsyncOperationHandle<GameObject>(new AsyncOperationBase<GameObject>(() =>
            {
                if (!(LoadAsset(key) is GameObject prefab)) throw new InvalidKeyException(key);
                var instance = parent != null ? Object.Instantiate(prefab, parent) : Object.Instantiate(prefab);
                _instances[instance] = prefab;
                return instance;
            }));

        public static void Release<TObject>(TObject obj)
        {
            foreach (var pair in _loaded)
                if (ReferenceEquals(pair.Value.asset, obj))
                {
                    if (pair.Value.refs <= 1) _loaded.Remove(pair.Key);
                    else _loaded[pair.Key] = (pair.Value.asset, pair.Value.refs - 1);
                    return;
                }
        }

        // Destroys an instance made by InstantiateAsync; returns false (and does nothing) for other objects.
        public static bool ReleaseInstance(GameObject instance)
        {
            if (instance is null || !_instances.Remove(instance, out var prefab)) return false;
            Object.Destroy(instance);
            Release(prefab);
            return true;
        }

        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key, LoadSceneMode loadMode = LoadSceneMode.Single) =>
            new AsyncOperationHandle<SceneInstance>(new AsyncOperationBase<SceneInstance>(() =>
            {
                var address = key?.ToString() ?? "";
                var name = address.EndsWith(".unity") ? Path.GetFileNameWithoutExtension(address)
                    : _scenes.ContainsKey(address) ? address : throw new InvalidKeyException(key);
                var previous = SceneManager.GetActiveScene();
                var old = new List<Scene>();
                for (var i = 0; i < SceneManager.sceneCount; i++) old.Add(SceneManager.GetSceneAt(i));
                var scene = SceneManager.CreateScene(name);
                SceneManager.SetActiveScene(scene);
                // Unloading destroys the old scenes' objects at once; DontDestroyOnLoad objects are in no counted scene.
                if (loadMode == LoadSceneMode.Single)
                    foreach (var s in old) SceneManager.UnloadSceneAsync(s);
                if (_scenes.TryGetValue(name, out var builder)) builder?.Invoke();
                if (loadMode == LoadSceneMode.Additive) SceneManager.SetActiveScene(previous);
                return new SceneInstance { Scene = scene };
            }));

        static Object LoadAsset(object key)
        {
            var address = key?.ToString() ?? "";
            if (_registered.TryGetValue(address, out var registered)) return registered;
            if (_loaded.TryGetValue(address, out var loaded))
            {
                _loaded[address] = (loaded.asset, loaded.refs + 1);
                return loaded.asset;
            }
            var asset = PlainTextAssets.LoadFile(Path.Combine(PlainTextAssets.AddressablesFolder, address + ".json"));
            if (asset != null) _loaded[address] = (asset, 1);
            return asset;
        }
    }
}
