// Stand-in for Unity's asset types (Texture, Texture2D, Sprite, AudioClip, TextAsset) and the
// AudioSource component: plain holders of the state a person would see or hear.
namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Sprite : Object
    {
        public Rect rect;
    }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class AudioSource : Behaviour { }
}
