namespace MatchThree
{
    /// <summary>
    /// Settings of the main menu scene.
    /// </summary>
    public class MainMenuSceneSettings
    {
    }
}
