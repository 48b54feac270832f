/*
 * Component that only keeps an inspector-set array of ScriptableObject asset references.
 */
using UnityEngine;

public class LoadbleLIst : MonoBehaviour
{
    [SerializeField] ScriptableObject[] SOs;
}
