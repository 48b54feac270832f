/*
 * On application quit, writes save data unless GameStatic.IsEditor is set.
 */
using MyTools.SaveManager;
using UnityEngine;

public class OnQuitGame : MonoBehaviour
{
    void OnApplicationQuit()
    {
        if(!GameStatic.IsEditor) 
        {
            SaveManager.SaveData();
        }
    }
}
