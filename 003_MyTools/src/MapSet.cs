/*
 * Button command that selects map _number in _mapSO, then starts loading MapScene without awaiting
 * it.
 */
using Cysharp.Threading.Tasks;
using MyTools.AddressablesSceneChanger;
using UnityEngine;

public class MapSet : IButtonCommand
{
    [SerializeField] private MapSO _mapSO;
    [SerializeField] private int _number;

    public void Execute()
    {
        _mapSO.SetMap(_number);
        //シーン切り替え
        SceneChanger.LoadAsync(SceneName.MapScene).Forget();
    }
}
