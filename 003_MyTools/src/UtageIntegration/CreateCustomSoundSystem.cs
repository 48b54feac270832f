/*
 * Hooks into Utage asset loading so that sound files are created as CustomSoundAsset, and can swap
 * a SoundManager's playback system for CustomSoundSystem. The find-asset handler is added to the
 * custom load manager in Awake and removed in OnDestroy, so it is active only while this component
 * exists.
 */
using UnityEngine;
using Utage;

namespace UtageIntegration
{
    public class CreateCustomSoundSystem : MonoBehaviour // UtageAdvのシステムに対してCustomSoundAssetとCustomSoundSystemを適用させる
    {
        public void Create(SoundManager soundManager)
        {
            soundManager.System = new CustomSoundSystem();
        }


        void Awake()
        {
            CustomLoadManager customLoadManager = AssetFileManager.GetCustomLoadManager();
            customLoadManager.OnFindAsset += FindAsset;
        }

        void OnDestroy()
        {
            AssetFileManager.GetCustomLoadManager().OnFindAsset -= FindAsset;
        }

        /// <summary>
        /// For any file type other than Sound, asset is left as it was passed in.
        /// </summary>
        void FindAsset(AssetFileManager mangager, AssetFileInfo fileInfo, IAssetFileSettingData settingData, ref AssetFileBase asset)
        {
            //サウンドのとき
            if (fileInfo.Setting.FileType == AssetFileType.Sound)
            {
                asset = new CustomSoundAsset(mangager, fileInfo, settingData);
            }
        }
    }

}
