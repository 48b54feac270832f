/*
 * Holds one prefab; GetInstance clones it under the given parent, or at scene root when none is
 * given.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable/Prefab")]
public class ScriptablePrefab : ScriptableObject
{
    public GameObject Prefab => _prefab;
    [SerializeField] GameObject _prefab;

    public GameObject GetInstance(Transform transform = null)
    {
        return GameObject.Instantiate(_prefab,transform);
    }
}
