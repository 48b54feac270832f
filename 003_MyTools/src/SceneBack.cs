/*
 * Button command that calls SceneChanger.BackSceneAsync without awaiting it.
 */
using MyTools.AddressablesSceneChanger;

public class SceneBack : IButtonCommand
{
    public void Execute()
    {
        SceneChanger.BackSceneAsync();
    }
}
