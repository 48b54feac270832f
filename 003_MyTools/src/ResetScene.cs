/*
 * Button command that calls SceneChanger.ResetSceneAsync without awaiting it.
 */
using MyTools.AddressablesSceneChanger;

public class ResetScene : IButtonCommand
{
    public void Execute()
    {
        SceneChanger.ResetSceneAsync();
    }
}
