/*
 * Holds a CustomProjectSetting reference behind a read-write property; ExecuteInEditMode lets the
 * component also run inside the editor.
 */
using UnityEngine;
using Utage;

[ExecuteInEditMode]
[AddComponentMenu("Utage/Lib/Other/BootCustomProjectSetting")]
public class BootCustomProjectSetting : MonoBehaviour
{
    [SerializeField] CustomProjectSetting customProjectSetting;

    public CustomProjectSetting CustomProjectSetting
    {
        get => customProjectSetting;
        set => customProjectSetting = value;
    }
}
