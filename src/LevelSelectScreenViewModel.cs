using uFrame.MVVM;

namespace MatchThree
{
    /// <summary>
    /// Screen type of the main menu's level select screen.
    /// </summary>
    public class LevelSelectScreenViewModel : ViewModel
    {
    }
}
