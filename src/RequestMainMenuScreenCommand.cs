namespace MatchThree
{
    /// <summary>
    /// Asks the main menu to show the screen of ScreenType.
    /// </summary>
    public class RequestMainMenuScreenCommand
    {
        public System.Type ScreenType { get; set; }
    }
}
