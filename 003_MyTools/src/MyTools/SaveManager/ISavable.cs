/*
 * An object that saves itself to a slot and loads itself from it, under a key built from its
 * prefix.
 */
using UnityEngine;
namespace MyTools.SaveManager
{
    public interface ISavable
    {
        void Save(string index = "");
        void Load(string index = "");
        //HashSetで保存するkeyのプレフィックスで分ける。
        string GetSaveKey();
        string SaveKeyPrefix { get; }
    }
}
