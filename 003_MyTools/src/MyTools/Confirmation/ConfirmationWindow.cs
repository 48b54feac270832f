/*
 * A modal dialog that shows a message and a row of buttons. Initialize sets the text, makes a
 * click on the back panel close the dialog, and then fades the window in. After that, AddButton
 * can be called any number of times; each call adds a button from an Addressables prefab that runs
 * its action and, by default, closes the dialog. Closing fades the CanvasGroup out and then
 * destroys RootObject. Both fades use SetUpdate(true), so they still run while Time.timeScale is
 * 0.
 */
using System;
using DG.Tweening;
using TMPro;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.EventSystems;

namespace MyTools.Confirmation
{
    //OK or キャンセルなどを確認するウィンドウ
    public class ConfirmationWindow : MonoBehaviour, IConfirmationWindow
    {
        [SerializeField]
        private GameObject RootObject = null;
        [SerializeField]
        private CanvasGroup _canvasGroup = null;
        [SerializeField]
        private GameObject backPanel = null;
        [SerializeField]
        private TextMeshProUGUI _dialogText = null;
        [SerializeField]
        private RectTransform _buttonRoot = null;

        [SerializeField]
        private GameObject _prefab;


        [SerializeField]
        private float _duration = 0.2f;



        public void Initialize(string mainDialog = "OK?")
        {
            _dialogText.text = mainDialog;

            //パネルクリックでも終了するように設定
            if (!backPanel.TryGetComponent(out UIBehaviour mB))
            {
                // A clear image takes the clicks without showing anything.
                mB = backPanel.AddComponent<UnityEngine.UI.Image>();
                ((UnityEngine.UI.Image)mB).color = Color.clear;
            }
            // The subscription ends when this component's object is destroyed, so a panel click
            // cannot close the dialog twice after teardown.
            mB.OnPointerClickAsObservable()
            .Subscribe(x =>
            {
                SelfDestroy();
                return;
            })
            .AddTo(this);

            Activation();
        }

        private void Activation()
        {
            // OnStart resets alpha to 0 and stops the group from taking clicks, so nothing can be
            // pressed until the window is fully shown.
            _canvasGroup.DOFade(1, _duration)
            .OnStart(() =>
            {
                _canvasGroup.alpha = 0;
                _canvasGroup.blocksRaycasts = false;
            })
            .OnComplete(() =>
            {
                _canvasGroup.blocksRaycasts = true;
            })
            .SetUpdate(true);
            return;
        }

        private void SelfDestroy()
        {
            // Raycasts turn off as soon as the fade-out starts, so a second click during the fade
            // cannot start another close.
            _canvasGroup.DOFade(0, _duration)
            .OnStart(() =>
            {
                _canvasGroup.blocksRaycasts = false;
            })
            .OnComplete(() =>
            {
                Destroy(RootObject.gameObject);
            })
            .SetUpdate(true);
        }
        /// <summary>
        /// Loads the button prefab without yielding and places the instance under _buttonRoot. The
        /// label is set only if the prefab has a TextMeshProUGUI.
        /// </summary>
        public void AddButton(string dialog = "---", Action action = null, bool selfDestroy = true, string buttonAddress = "ConfirmationButton")
        {
            GameObject prefab = Addressables.LoadAssetAsync<GameObject>(buttonAddress).WaitForCompletion();
            //ボタンを生成
            var newButton = Instantiate(prefab, _buttonRoot);
            //テキスト設定
            var TMP = newButton.GetComponentInChildren<TextMeshProUGUI>();
            if (TMP)
            {
                TMP.text = dialog;
            }

            //イベント登録
            //クリックでアクションを実行
            //自分を削除するスクリプトもここで登録
            if (!newButton.TryGetComponent(out UIBehaviour UI))
            {
                UI = newButton.AddComponent<UnityEngine.UI.Image>();
                ((UnityEngine.UI.Image)UI).color = Color.clear;
            }
            // The action runs before the close begins. The subscription is tied to the button, not
            // the window, so it lasts as long as the button does.
            UI.OnPointerClickAsObservable()
            .Subscribe(x =>
            {
                action?.Invoke();
                if (selfDestroy)
                {
                    SelfDestroy();
                }
                return;
            })
            .AddTo(newButton);
            // The prefab stays loaded while the button uses its assets.
            Disposable.Create(() => Addressables.Release(prefab)).AddTo(newButton);

        }
    }
}
