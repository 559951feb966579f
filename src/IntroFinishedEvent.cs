namespace MatchThree
{
    /// <summary>
    /// Published when the intro's fade sequence ends; the main menu takes over from the intro.
    /// </summary>
    public class IntroFinishedEvent
    {
    }
}
