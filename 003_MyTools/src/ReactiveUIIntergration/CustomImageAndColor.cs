/*
 * ScriptableObject assets that hold button feedback settings. They store sprites for the highlight
 * and disabled states, tint colors, canvas alpha values per state, a target scale with an optional
 * loop on highlight, and fall-off amounts per state. Each asset except the sprite one also carries
 * a duration, an ease-in and an ease-out curve, and an ignore-time-scale flag.
 */
namespace ReactiveUIIntergration{
    using UnityEngine;
    using DG.Tweening;
    // 画像と色変化、アルファ、輝度と大きさの変化
    [CreateAssetMenu(menuName = "ForButton/SpriteChangerSO")]
    public class SpriteChangerSO :ScriptableObject
    {
        public Sprite SpriteOnHighLight;
        public Sprite SpriteDisabled;

    }

    [CreateAssetMenu(menuName = "ForButton/ColorChangerSO")]
    public class ColorChangerSO : ScriptableObject
    {
        [SerializeField] public bool IgnoreTimeScale;
        /// <summary>
        /// Color.white converts to Color32 (255,255,255,255), so a new asset applies no visible
        /// tint.
        /// </summary>
        [SerializeField] public Color32 HighlightColor = Color.white ;
        [SerializeField] public Color32 PressedColor = Color.white ;
        [SerializeField] public Color32 DisableColor = Color.white;
        /// <summary>
        /// All the Duration fields in this file default to 0.2.
        /// </summary>
        [SerializeField] public float Duration = 0.2f;
        [SerializeField] public Ease EaseIn = Ease.InQuad;
        [SerializeField] public Ease EaseOut = Ease.OutQuad;
    }
    [CreateAssetMenu(menuName = "ForButton/CanvasAlphaChangerSO")]
    public class CanvasAlphaChangerSO : ScriptableObject{
        /// <summary>
        /// DefaultAlpha and AlphaDisabled default to 0 while the highlight and click values default
        /// to 1, so a new asset is invisible in its resting state.
        /// </summary>
        public float DefaultAlpha;public float AlphaOnHighLight = 1f;
        public float AlphaOnClick = 1f;
        public float AlphaDisabled;
        public bool IgnoreTimeScale;
        public float Duration = 0.2f;
        public Ease EaseIn = Ease.InQuad;
        public Ease EaseOut = Ease.OutQuad;
        
    }

    [CreateAssetMenu(menuName = "ForButton/ScaleChangerSO")]
    public class ScaleChangerSO:ScriptableObject
    {
        [SerializeField] public bool IgnoreTimeScale;
        /// <summary>
        /// Defaults to 1.2, meaning 20 percent larger at the end of the change.
        /// </summary>
        [SerializeField] public float ScaleOnEnd = 1.2f;
        [SerializeField] public float Duration = 0.2f;
        [SerializeField] public Ease EaseIn = Ease.InQuad;
        [SerializeField] public Ease EaseOut = Ease.OutQuad;
        [SerializeField] public bool IsLoopOnHighlight = true;
        
    }

    [CreateAssetMenu(menuName = "ForButton/FallOffSO")]
    public class FallOffSO: ScriptableObject{
        /// <summary>
        /// The fall-off amounts default to 0 until set in the asset.
        /// </summary>
        [SerializeField] public float HighlightFallOff;
        [SerializeField] public float PressedFallOff;
        [SerializeField] public float DisableFallOff;
        [SerializeField] public bool IgnoreTimeScale;
        [SerializeField] public float Duration = 0.2f;
        [SerializeField] public Ease EaseIn = Ease.InQuad;
        [SerializeField] public Ease EaseOut = Ease.OutQuad;
    }
}
