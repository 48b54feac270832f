/*
 * In the editor, shows the preview sprite of the chosen map number whenever a value is changed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapSelect : MonoBehaviour
{
    [SerializeField] MapSO map;
    [SerializeField] Image image;
    [SerializeField] int number;

    void OnValidate()
    {
        image.sprite = map.GetMap(number).Sprite;
    }
}
