/*
 * Swaps an Image's sprite at once for the highlight and disabled states, using sprites from a
 * settings asset. On return to normal it restores the sprite captured at Initialize.
 */
using UnityEngine;
using UnityEngine.UI;
using ReactiveUI;

using ReactiveUIIntergration;

    public class SpriteChangerForButton : BaseForButton<Image>, ICustomButtonCompont
    {
        [SerializeField] SpriteChangerSO _setting;
        Sprite _defalutSprite;

        public void Initialize()
        {
            _defalutSprite = _target.sprite;
        }

        public void OnStateChanged()
        {
            
        }

        public void OnPress()
        {
            
        }
        public void OnHighlighted()
        {
            // A missing highlight sprite leaves the current sprite in place. OnDisableEvent treats
            // a missing disabled sprite the same way.
            if (_setting.SpriteOnHighLight == null)
                return;

            _target.sprite = _setting.SpriteOnHighLight;
        }
        public void OnNormalBack()
        {
            _target.sprite = _defalutSprite;
        }
        public void OnDisableEvent()
        {
            if (_setting.SpriteDisabled == null)
                return;

            _target.sprite = _setting.SpriteDisabled;
        }
    }
