/*
 * Fills up to three TextMeshPro labels; a null string or an unassigned label leaves that label's
 * current text unchanged, so callers may pass only the first text.
 */
using TMPro;
using UnityEngine;

public class ToolTiptText : MonoBehaviour, IToolTipText
{
    [SerializeField] private TextMeshProUGUI _textA;
    [SerializeField] private TextMeshProUGUI _textB;
    [SerializeField] private TextMeshProUGUI _textC;

    public void SetText(string a = null, string b = null, string c = null)
    {
        if (_textA != null)
        {
            if (a != null)
                _textA.text = a;
        }

        if (_textB != null)
        {
            if (b != null)
                _textB.text = b;
        }

        if (_textC != null)
        {
            if (c != null)
                _textC.text = c;
        }
    }
}
