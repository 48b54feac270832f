// Stand-in for Unity's CanvasGroup (alpha, blocksRaycasts), Canvas (worldCamera), CanvasRenderer,
// SpriteRenderer (sprite), Camera (only as Canvas.worldCamera's type) and
// RectTransformUtility.ScreenPointToLocalPointInRectangle (plain math, camera ignored).
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;
        [SerializeField] private bool m_BlocksRaycasts = true;

        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
        public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
    }

    public class Camera : Behaviour
    {
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        [SerializeField] private Camera m_Camera;

        public Camera worldCamera { get { return m_Camera; } set { m_Camera = value; } }
    }

    public class CanvasRenderer : Component
    {
    }

    public class SpriteRenderer : Component
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public static class RectTransformUtility
    {
        // As on a screen-space overlay canvas: the screen point is taken as a world point on the
        // rect's plane and brought into the rect's local space (relative to its pivot).
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            var local = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z));
            localPoint = new Vector2(local.x, local.y);
            return true;
        }
    }
}
