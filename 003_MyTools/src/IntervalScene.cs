/*
 * Starts loading the Intermission scene on start, without waiting for the load.
 */
using Cysharp.Threading.Tasks;
using MyTools.AddressablesSceneChanger;
using UnityEngine;

public class IntervalScene : MonoBehaviour
{

    void Start()
    {
        _ = SceneChanger.LoadAsync(SceneName.Intermission, LoadSceneType.IgnoreLoadingMode);
    }

   
}
