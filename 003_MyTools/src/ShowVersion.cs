/*
 * On Start, writes the prefix followed by Application.version into the text.
 */
using UnityEngine;
using TMPro;

public class ShowVersion : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI _text;
    [SerializeField] string _prefix = "Ver_";

    void Start()
    {
        _text.text = _prefix + Application.version;
    }

}
