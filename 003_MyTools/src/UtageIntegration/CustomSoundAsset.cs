/*
 * A Utage asset for sound files that never loads audio data itself. It reports no cached or local
 * copy, its load finishes in a single step by invoking the given callbacks and setting IsLoadEnd,
 * and Unload clears IsLoadEnd again.
 */
using System;
using System.Collections;
using UnityEngine;
using Utage;

namespace UtageIntegration
{
    public class CustomSoundAsset : AssetFileBase
    {
        public CustomSoundAsset(AssetFileManager mangager, AssetFileInfo fileInfo, IAssetFileSettingData settingData) : base(mangager, fileInfo, settingData)
        {
            var label = settingData.RowData.ParseCellOptional<string>("Label", "noString");

        }

        public override bool CheckCacheOrLocal()
        {
            return false; //クラウドを使わないように
        }

        public override IEnumerator LoadAsync(Action onComplete, Action onFailed)
        {
            onFailed?.Invoke();
            onComplete?.Invoke();
            IsLoadEnd = true;
            yield break;
        }

        public override void Unload()
        {
            IsLoadEnd = false;
        }
    }

}
