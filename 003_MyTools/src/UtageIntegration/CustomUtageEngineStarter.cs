/*
 * Boots a Utage AdvEngine from serialized local scenario data and a resource root directory, with
 * asset loading set to local and background download off; if the engine or the scenarios are
 * unassigned, it logs an error and stops.
 */
using Utage;
using UnityEngine;

namespace UtageIntegration
{
    public class CustomUtageEngineStarter : MonoBehaviour
    {
        [SerializeField] AdvEngine engine;
        [SerializeField] string rootResourceDir;
        [SerializeField] AdvImportScenarios localScenarios;

        public void Initialize() => LoadEngine();

        void LoadEngine()
        {
            if (engine == null) { Debug.LogError("No Engine Set"); return; }
            if (localScenarios == null) { Debug.LogError("No Loacl Scenarios Set"); return; }
            AssetFileManager.InitLoadTypeSetting(AssetFileManagerSettings.LoadType.Local);

            engine.DataManager.IsBackGroundDownload = false;
            engine.BootFromExportData(localScenarios, rootResourceDir);
        }

    }

}
