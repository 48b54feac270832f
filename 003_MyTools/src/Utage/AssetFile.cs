/*
 * Describes an asset file: its name, settings, type, load state and error text, plus typed access
 * to text, texture, sound or a generic Unity object. Use and Unuse each take an object that starts
 * or stops using the file, and AddReferenceComponent attaches a reference component to a
 * GameObject.
 */
using System;
using UnityEngine;

namespace Utage
{
    public interface AssetFile
    {
        string FileName { get; }
        IAssetFileSettingData SettingData { get; }
        AssetFileType FileType { get; }
        bool IsLoadEnd { get; }
        bool IsLoadError { get; }
        string LoadErrorMsg { get; }
        TextAsset Text { get; }
        Texture2D Texture { get; }
        AudioClip Sound { get; }
        UnityEngine.Object UnityObject { get; }
        void Use(object obj);
        void Unuse(object obj);
        void AddReferenceComponent(GameObject go);
    }

    public delegate void AssetFileEvent(AssetFile file);

    public delegate void AssetFileLoadComplete(AssetFile file);

    /// <summary>
    /// Values are powers of two so platforms can be combined; for example, Android | Windows is 9.
    /// </summary>
    [Flags]
    public enum AssetBundleTargetFlags : int
    {
        Android = 1,
        iOS = 2,
        WebGL = 4,
        Windows = 8,
        OSX = 16,
    }

    [Flags]
    public enum AssetFileLoadFlags : int
    {
        /// <summary>
        /// None, at 0, means no load option; Streaming | Tsv is 9.
        /// </summary>
        None = 0,
        Streaming = 1,
        Audio3D = 2,
        TextureMipmap = 4,
        Tsv = 8,
    }

    public enum AssetFileLoadPriority : int
    {
        Default, Preload, BackGround, DownloadOnly
    }

    public enum AssetFileStrageType : int
    {
        Server, StreamingAssets, Resources
    }

    public enum AssetFileType : int
    {
        Text, Texture, Sound, UnityObject
    }
}
