/*
 * Deactivates its own GameObject in Awake, so the object starts hidden in play.
 */
using UnityEngine;

public class OnAwakeActiveOff : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActive(false);
    }

}
