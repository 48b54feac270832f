/*
 * Instantiates the prefab under root and sets the instance's rise distance and lifetime before
 * returning it. The prefab needs an IPopTextItem component.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable/PopObj")]
public class ScriptablePopObject : ScriptableObject  
{
    [SerializeField] GameObject prefab;
    [SerializeField] float _moveY = 100f;
    [SerializeField] float _lifetime = 0.7f;

    public IPopTextItem Instance(RectTransform root)
    {
        var inst = Instantiate(prefab, root.transform).GetComponent<IPopTextItem>();
        inst.MoveY = _moveY;
        inst.Lifetime= _lifetime;
        return inst;
    }
}
