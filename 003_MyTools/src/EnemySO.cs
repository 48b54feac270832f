/*
 * Holds an array of enemy definitions and renumbers their IDs each time the asset is deserialized,
 * so an enemy's ID comes from its position in the array.
 */
using System;
using DarkTonic.MasterAudio;
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptable/" +nameof(EnemySO))]

public class EnemySO : ScriptableObject, ISerializationCallbackReceiver
{
    [SerializeField] int startNumber = 1;
    [field : SerializeField] public EnemyModel[] Enemies = new EnemyModel[15];
        
    // impletation
    public void OnAfterDeserialize()
    {
        SetIDs();
    }
    public void OnBeforeSerialize()
    {
        // 空で構わない
    }
    /// <summary>
    /// IDs count up from startNumber in array order: with startNumber 1, the third entry gets "3",
    /// so inserting or reordering entries shifts every later ID.
    /// </summary>
    private void SetIDs()
    {
        int i = startNumber;
        foreach (var item in this.Enemies)
        {
            item.ID = i.ToString();
            i++;
        }
    }
}

[System.Serializable]
public class EnemyModel
{
    public string ID;
    /// <summary>
    /// The name is looked up from the current ID on each read rather than stored.
    /// </summary>
    public string Name => MyTools.CustomLocalizer.LocalizedDictionaly.EnemyIDtoLocalizedString(ID);
    public Sprite Portrait;
    public int OptionalReward;
    public ScenarioName AfterScenario;
    [SerializeField] bool _isBoss;
    public bool IsBoss => _isBoss;
    public int Lv = 1;
    public int Reward = 10000;
    public int EXP = 1000;
    public bool Formidable;
    [Range(0,1)] public float BaseProbability = 0.1f;
    
}
