// Stand-in for TextMesh Pro's TMP_Text / TextMeshProUGUI: text, fontSize and a plain
// preferredHeight (line count * fontSize, no wrapping); color and rectTransform come from Graphic.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [UnityEngine.SerializeField] protected string m_text = "";
        [UnityEngine.SerializeField] protected float m_fontSize = 36f;

        public virtual string text { get { return m_text; } set { m_text = value; } }
        public float fontSize { get { return m_fontSize; } set { m_fontSize = value; } }

        public virtual float preferredHeight
        {
            get
            {
                if (string.IsNullOrEmpty(m_text)) return 0f;
                return m_text.Split('\n').Length * m_fontSize;
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
