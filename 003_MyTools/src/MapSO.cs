/*
 * Holds the list of maps and the index of the current one as a reactive value, which is reset to
 * the initial value whenever the asset is enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UniRx;

[CreateAssetMenu(menuName = "Scriptable/MapSO")]
public class MapSO : ScriptableObject
{
    [SerializeField] Map[] Map = new Map[5];
    [SerializeField] IntReactiveProperty _runtimeValue = new IntReactiveProperty(0);
    [SerializeField] int _initialiValue; 

    public IntReactiveProperty RuntimeValue
    {
        get{return _runtimeValue;}

        private set{ _runtimeValue = value;}
    }
    /// <summary>
    /// The index is not range-checked, so callers must keep it within the Map array, and the same
    /// holds for the current index.
    /// </summary>
    public Map GetMap(int value) => this.Map[value];
    public int GetInt() => RuntimeValue.Value;
    public Map GetCurrentMap() => this.Map[RuntimeValue.Value];
    public void SetMap(int number) =>  RuntimeValue.Value = number;
    void OnEnable()
    {
        _runtimeValue.Value = _initialiValue;
    }
}

[System.Serializable]
public class Map
{
    public string Name;
    public Sprite Sprite;
    public int BossID;
    public int[] Mobs;
    public int BossThreshold = 1;
}
