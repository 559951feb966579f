namespace MatchThree
{
    /// <summary>
    /// Published by the main menu once it is kernel-loaded; it releases the intro's wait.
    /// </summary>
    public class AssetLoadedEvent
    {
    }
}
