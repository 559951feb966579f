using uFrame.MVVM;

namespace MatchThree
{
    /// <summary>
    /// Screen type of the main menu's category select screen.
    /// </summary>
    public class CategorySelectScreenViewModel : ViewModel
    {
    }
}
