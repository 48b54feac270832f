/*
 * Marks the GameObject with DontDestroyOnLoad in Awake, so changing isEnable afterwards has no
 * effect.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    [SerializeField] bool isEnable = true;
    void Awake()
    {
        //trueならDontDestroy　falseなら自動破棄で破棄される
        if (isEnable == true)
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
