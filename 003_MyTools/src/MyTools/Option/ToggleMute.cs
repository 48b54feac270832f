/*
 * Swaps an Image between its original sprite and a mute sprite whenever the mute state of a
 * VolumeSO changes.
 */
namespace MyTools.Option
{
    using UnityEngine;
    using MyTools;
    using UnityEngine.UI;
    using UniRx;
    
   public class ToggleMute:MonoBehaviour
    {
        [SerializeField] Image _target;
        [SerializeField] VolumeSO VolumeSO;
        Sprite _defaultImage;
        [SerializeField] Sprite _muteImage; 

        void Start()
        {
            // The sprite present at Start is cached as the unmuted image, so it must be assigned
            // before Start.
            _defaultImage = _target.sprite;
            Subscribe(VolumeSO);
        }

        void Subscribe(IVolueme volueme){
            // The subscription is disposed together with this component.
            volueme.IsMute.Subscribe(isMute=>MuteVolume(isMute)).AddTo(this);
        }
        void MuteVolume(bool isMute){
            if(isMute) _target.sprite = _muteImage;
            else _target.sprite = _defaultImage;
        }
    }

   
}
