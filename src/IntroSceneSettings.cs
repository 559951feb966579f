namespace MatchThree
{
    /// <summary>
    /// Settings of the intro scene.
    /// </summary>
    public class IntroSceneSettings
    {
    }
}
