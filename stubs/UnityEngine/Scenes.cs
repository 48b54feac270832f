// Stand-in for Unity's UnityEngine.SceneManagement: scenes as named lists of root GameObjects; an
// active scene receives new objects; a "DontDestroyOnLoad" scene that is not counted.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    internal sealed class SceneData
    {
        internal readonly string name;
        internal readonly int handle = ++Host.NextHandle;
        internal bool loaded = true;
        internal readonly List<GameObject> Roots = new List<GameObject>();
        internal SceneData(string name) { this.name = name; }
    }

    public readonly record struct Scene
    {
        internal readonly SceneData Data;
        internal Scene(SceneData data) { Data = data; }
        public string name => Data?.name;
        public int handle => Data?.handle ?? 0;
        public bool isLoaded => Data != null && Data.loaded;
    }

    public static class SceneManager
    {
        public static int sceneCount => Host.Scenes.Count;
        public static Scene GetSceneAt(int index) => new Scene(Host.Scenes[index]);
        public static Scene GetActiveScene() => new Scene(Host.ActiveScene);

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded || !Host.Scenes.Contains(scene.Data)) return false;
            Host.ActiveScene = scene.Data;
            return true;
        }

        public static Scene CreateScene(string sceneName)
        {
            // A name already used by another scene is accepted here, while Unity's CreateScene
            // throws an ArgumentException for it.
            var data = new SceneData(sceneName);
            Host.Scenes.Add(data);
            return new Scene(data);
        }

        // Destroys the scene's objects (OnDisable, OnDestroy) at once and drops the scene.
        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded || !Host.Scenes.Contains(scene.Data)) return null;
            if (Host.Scenes.Count == 1) { Debug.LogError("Unloading the last loaded scene is not supported."); return null; }
            foreach (var go in scene.Data.Roots.ToArray()) Object.DestroyNow(go);
            scene.Data.loaded = false;
            Host.Scenes.Remove(scene.Data);
            if (Host.ActiveScene == scene.Data) Host.ActiveScene = Host.Scenes[0];
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

    }
}
