using UnityEngine;

namespace MyTools.AddressablesSceneChanger
{
    /// <summary>
    /// どの場所にあるシーンをロードするのか指定させる設定ファイル
    /// </summary>
    [CreateAssetMenu(menuName = "Settings/SceneChangerSettings", fileName = "SceneChangerSettings")]
    public class SceneChangerSettings : ScriptableObject
    {
        public string Prefix => _prefixOfAddress;
        public string Extention => _extenstionOfAddress;
        /// <summary>
        /// The prefix ends with the folder separator, so the enum name is joined directly to it.
        /// </summary>
        [SerializeField] private string _prefixOfAddress = "Assets/Scenes/";
        [SerializeField] private string _extenstionOfAddress = ".unity";
    }
}
