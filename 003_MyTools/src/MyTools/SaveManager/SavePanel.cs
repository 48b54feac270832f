/*
 * A save/load screen that holds several slot panels. While it is enabled, it pauses the game by
 * setting Time.timeScale to 0, which is set back to 1 when it is destroyed, and it adds an
 * EventSystem if the scene has none. Initialize highlights the Save or Load heading. It then gives
 * each panel a slot number starting at 1, whether that slot's file exists, and the save keys of
 * the level and progress values. Saving in a slot closes the screen, and loading starts the
 * Loading scene. In load mode, slots with no file are made non-interactive.
 */
using System;
using System.Linq;
using DG.Tweening;
using MyTools.AddressablesSceneChanger;
using UnityEngine;
namespace MyTools.SaveManager
{
    public class SavePanel : MonoBehaviour
    {
        [SerializeField]
        private GameObject _rootObj;
        [SerializeField]
        private CanvasGroup _rootCanvasGroup;
        [SerializeField]
        private GameObject[] _panels;
        [SerializeField]
        private ScriptableInt _LVSO;
        [SerializeField]
        private ScriptableInt _progressSO;
        [SerializeField]
        private CanvasGroup _saveText;
        [SerializeField]
        private CanvasGroup _loadText;

        public void Initialize(SaveLoad saveLoad, bool confirm)
        {
            //文字の調整
            _saveText.alpha = 0.3f;
            _loadText.alpha = 0.3f;
            if (saveLoad == SaveLoad.Save)
            {
                _saveText.alpha = 1;
            }
            else
            {
                _loadText.alpha = 1;
            }

            // スロットを初期化する
            foreach (var (item, index) in _panels.Select((item, index) => (item, index)))
            {
                //インデックスを渡す
                var str = (index + 1).ToString();
                // The panel at array index 0 uses slot "1", which is Save1.sav under the default
                // settings.
                var isEXISTS = SaveManager.FileExists(str.ToString());
                //スロット初期化
                var ISavePanel = item.GetComponent<ISavePanel>();

                // Each key is the asset's SaveKeyPrefix followed by its asset name.
                ISavePanel.Initialize(saveLoad, str.ToString(), confirm, isEXISTS, _LVSO.SaveKeyPrefix + _LVSO.name, _progressSO.SaveKeyPrefix + _progressSO.name);

                ISavePanel.onSave = () =>
                {
                    SelfDestroy();
                    return;
                };
                ISavePanel.onLoad = () =>
                {
                    OnLoad();
                    return;
                };

                if (!isEXISTS && saveLoad == SaveLoad.Load)
                {
                    item.GetComponent<ReactiveUI.ReactiveButton>().GetUIBehaviourComponent().SetInteractable(false);
                }
            }
        }

        private void OnEnable()
        {
            if (FindObjectOfType<UnityEngine.EventSystems.EventSystem>() == null)
            {
                new GameObject().AddComponent<UnityEngine.EventSystems.EventSystem>();
            }
            //時間を停止する
            Time.timeScale = 0;

            // Starting from alpha 0 makes the fade-in begin fully transparent.
            _rootCanvasGroup.alpha = 0;
            _rootCanvasGroup.FadingInWithActivation(0.2f, null, Ease.InQuad, true);
        }

        public void SelfDestroy()
        {
            _rootCanvasGroup.FadingOutWithInActivation(0.2f, null, Ease.OutQuad, true)
            .OnComplete(
            () =>
            {
                Destroy(_rootObj);
            });
        }

        private void OnDestroy()
        {
            // OnDestroy runs however this object is removed, so the pause set in OnEnable is
            // undone even without SelfDestroy.
            Time.timeScale = 1;
        }

        private void OnLoad()
        {
            SceneChanger.LoadAsync(SceneName.Loading, LoadSceneType.Single);
        }
    }
}
