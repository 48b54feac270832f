/*
 * Serialized naming settings for save files, read by SaveManager. The directory name must end in
 * '/' because SaveManager appends the file name to it directly. With the defaults, slot "1"
 * becomes SAVEDATA/Save1.sav and the system file becomes SAVEDATA/SaveSystem.sav.
 */
using UnityEngine;

namespace MyTools.SaveManager
{
    [CreateAssetMenu(menuName = "Settings/SaveManagerSetting", fileName = "SaveManagerSetting")]
    public class SaveManagerSetting : ScriptableObject
    {
        [SerializeField]
        private string _saveDirectoryName = "SAVEDATA/";

        [SerializeField]
        private string _saveDataPathPrefix = "Save";

        [SerializeField]
        private string _saveDataPathExtension = ".sav";

        [SerializeField]
        private string _sytemDataName = "System";

        public string SaveDirectoryName => _saveDirectoryName;
        public string SaveDataPathPrefix => _saveDataPathPrefix;
        public string SaveDataPathExtension => _saveDataPathExtension;
        public string SytemDataName => _sytemDataName;


    }
}
