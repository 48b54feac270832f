/*
 * Runs a startup save check that shows status text between fixed waits, then loads the Title
 * scene. DataCheck calls CreateEmptyData first. It then loads the save if FileExists reports one;
 * otherwise it only shows failure text and logs. The coroutine is awaited with a token tied to
 * this object's destruction, so destroying the object cancels the wait and skips the Title load.
 */
using MyTools.AddressablesSceneChanger;
using MyTools.SaveManager;
using System.Collections;
using Cysharp.Threading.Tasks;
using TMPro;
using UnityEngine;

public class OnSaveCheck : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI textMesh;
    [SerializeField] float interval = 0.05f;

    async void Start()
    {
        await DataCheck().WithCancellation(this.GetCancellationTokenOnDestroy());
        SceneChanger.LoadAsync(SceneName.Title).Forget();
    }

    IEnumerator DataCheck()
    {
        var wait = new WaitForSeconds(interval);

        textMesh.text = "Checking Save Files";
        SaveManager.CreateEmptyData();
        yield return wait;

        if (SaveManager.FileExists())
        {
            textMesh.text = "Completed";
            yield return wait;
            textMesh.text = "Loading SaveData";
            SaveManager.LoadData();
            yield return wait;

        }
        else
        {
            textMesh.text = "Failed";
            yield return wait;
            textMesh.text = "Start Without SaveData";
            yield return wait;
            Debug.Log("LOAD_ERROR:Invalid Save Data Path");

        }
    }

}
