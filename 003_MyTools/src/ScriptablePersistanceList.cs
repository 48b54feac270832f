/*
 * Process-wide set of persistent objects; the HashSet ignores repeated registrations of the same
 * object.
 */
using System.Collections.Generic;

public static class ScriptablePersistanceList
{
    public static HashSet<IPersistSO> HashSet{get;} = new HashSet<IPersistSO>();
    public static void AddList(IPersistSO persistSO)
    {
        HashSet.Add(persistSO);
    }


}
