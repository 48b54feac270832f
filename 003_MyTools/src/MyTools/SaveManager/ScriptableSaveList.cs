/*
 * Global registry of ISavable objects; adding the same object again keeps a single entry.
 */
using System.Collections.Generic;
namespace MyTools.SaveManager
{
    public static class ScriptableSaveList
    {
        public static HashSet<ISavable> HashSet { get; } = new HashSet<ISavable>();
        public static void AddList(ISavable savable)
        {
            HashSet.Add(savable);
        }
    }
}
