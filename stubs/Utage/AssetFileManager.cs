// Stand-in for Utage's asset loading: AssetFileManager (load type, a cache of files by path,
// loading through the asset's LoadAsync stepped in the frame loop), CustomLoadManager (OnFindAsset
// hooks choose the asset object for a file), AssetFileInfo/AssetFileSetting, AssetFileBase (the
// base of project assets like CustomSoundAsset), the sound setting data and its StringGridRow.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Utage
{
    public class AssetFileManagerSettings
    {
        public enum LoadType { Server, Local }
    }

    public class AssetFileManager
    {
        static AssetFileManager instance;
        static CustomLoadManager customLoadManager;
        static readonly Dictionary<string, AssetFileBase> files = new Dictionary<string, AssetFileBase>();

        static AssetFileManager()
        {
            Host.OnReset += () => { instance = null; customLoadManager = null; files.Clear(); LoadType = AssetFileManagerSettings.LoadType.Server; };
        }

        public static AssetFileManagerSettings.LoadType LoadType { get; private set; } = AssetFileManagerSettings.LoadType.Server;

        static AssetFileManager Instance => instance ?? (instance = new AssetFileManager());

        public static void InitLoadTypeSetting(AssetFileManagerSettings.LoadType loadType) { LoadType = loadType; }

        public static CustomLoadManager GetCustomLoadManager() => customLoadManager ?? (customLoadManager = new CustomLoadManager());

        // Finds or makes the file for the path and starts loading it if it is not loaded.
        public static AssetFile Load(string path, IAssetFileSettingData settingData)
        {
            if (!files.TryGetValue(path, out var file))
            {
                var info = new AssetFileInfo(path, settingData.FileType);
                AssetFileBase asset = null;
                GetCustomLoadManager().FindAsset(Instance, info, settingData, ref asset);
                file = asset ?? new AssetFileLocal(Instance, info, settingData);
                files[path] = file;
            }
            if (!file.IsLoadEnd && !file.IsLoading) StartLoad(file);
            return file;
        }

        static void StartLoad(AssetFileBase file)
        {
            file.IsLoading = true;
            IEnumerator e = file.LoadAsync(() => { }, () => Debug.Log("Utage: load failed: " + file.FileName));
            bool Step()
            {
                if (e.MoveNext()) return true;
                file.IsLoading = false;
                return false;
            }
            if (Step()) Host.AddTicker(Step);
        }
    }

    public class CustomLoadManager
    {
        public delegate void FindAssetEvent(AssetFileManager manager, AssetFileInfo fileInfo, IAssetFileSettingData settingData, ref AssetFileBase asset);
        public event FindAssetEvent OnFindAsset;

        public void FindAsset(AssetFileManager manager, AssetFileInfo fileInfo, IAssetFileSettingData settingData, ref AssetFileBase asset)
        {
            OnFindAsset?.Invoke(manager, fileInfo, settingData, ref asset);
        }
    }

    public class AssetFileSetting
    {
        public AssetFileType FileType { get; }
        public AssetFileSetting(AssetFileType fileType) { FileType = fileType; }
    }

    public class AssetFileInfo
    {
        public string FileName { get; }
        public AssetFileSetting Setting { get; }
        public AssetFileInfo(string fileName, AssetFileType fileType) { FileName = fileName; Setting = new AssetFileSetting(fileType); }
    }

    public interface IAssetFileSettingData
    {
        StringGridRow RowData { get; }
        AssetFileType FileType { get; }
    }

    // The setting row of a sound command: columns Label, Type (the group), FileName.
    public class AdvSoundSettingData : IAssetFileSettingData
    {
        public StringGridRow RowData { get; }
        public AssetFileType FileType => AssetFileType.Sound;
        public AdvSoundSettingData(string group, string label, string file)
        {
            RowData = new StringGridRow(new[] { "Label", "Type", "FileName" }, new[] { label ?? "", group ?? "", file ?? "" });
        }
    }

    // One row of a setting sheet: cells by column name.
    public class StringGridRow
    {
        readonly string[] columnNames;
        public string[] Strings { get; }

        public StringGridRow(string[] columnNames, string[] strings) { this.columnNames = columnNames; Strings = strings; }

        // The cell parsed as T; the default when the column is missing, the cell empty or unparsable.
        public T ParseCellOptional<T>(string columnName, T defaultVal)
        {
            int i = Array.IndexOf(columnNames, columnName);
            if (i < 0 || i >= Strings.Length || string.IsNullOrEmpty(Strings[i])) return defaultVal;
            try
            {
                if (typeof(T).IsEnum) return (T)Enum.Parse(typeof(T), Strings[i], true);
                return (T)Convert.ChangeType(Strings[i], typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception) { return defaultVal; }
        }
    }

    public abstract class AssetFileBase : AssetFile
    {
        readonly HashSet<object> users = new HashSet<object>();

        protected AssetFileBase(AssetFileManager manager, AssetFileInfo fileInfo, IAssetFileSettingData settingData)
        {
            FileInfo = fileInfo;
            SettingData = settingData;
        }

        public AssetFileInfo FileInfo { get; }
        public string FileName => FileInfo.FileName;
        public IAssetFileSettingData SettingData { get; }
        public AssetFileType FileType => FileInfo.Setting.FileType;
        public bool IsLoadEnd { get; protected set; }
        public bool IsLoading { get; set; }
        public bool IsLoadError { get; protected set; }
        public string LoadErrorMsg { get; protected set; } = "";
        public TextAsset Text { get; protected set; }
        public Texture2D Texture { get; protected set; }
        public AudioClip Sound { get; protected set; }
        public UnityEngine.Object UnityObject { get; protected set; }

        public void Use(object obj) { users.Add(obj); }
        public void Unuse(object obj) { users.Remove(obj); }
        public void AddReferenceComponent(GameObject go) { Use(go); }

        public abstract bool CheckCacheOrLocal();
        public abstract IEnumerator LoadAsync(Action onComplete, Action onFailed);
        public abstract void Unload();
    }

    // The default asset when no OnFindAsset hook supplies one: a local file that is loaded at once
    // (no real data is read).
    public class AssetFileLocal : AssetFileBase
    {
        public AssetFileLocal(AssetFileManager manager, AssetFileInfo fileInfo, IAssetFileSettingData settingData) : base(manager, fileInfo, settingData) { }
        public override bool CheckCacheOrLocal() => true;
        public override IEnumerator LoadAsync(Action onComplete, Action onFailed)
        {
            IsLoadEnd = true;
            onComplete?.Invoke();
            yield break;
        }
        public override void Unload() { IsLoadEnd = false; }
    }
}
