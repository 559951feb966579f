namespace MatchThree
{
    /// <summary>
    /// Settings of the service test scene.
    /// </summary>
    public class ServiceTestSceneSettings
    {
    }
}
