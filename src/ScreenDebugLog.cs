namespace MatchThree
{
    /// <summary>
    /// A message for the service test scene's on-screen log.
    /// </summary>
    public class ScreenDebugLog
    {
        public string Message { get; set; }
    }
}
