/*
 * Load modes; SceneChanger.LoadAsync loads every value except Single additively.
 */
namespace MyTools.AddressablesSceneChanger
{
    /// <summary>
    /// シーンの読み込み処理
    /// </summary>
    public enum LoadSceneType
    {
        Single,
        Additive,
        MODAL,
        IgnoreLoadingMode
    }
}
