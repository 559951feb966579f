using uFrame.MVVM;

namespace MatchThree
{
    /// <summary>
    /// Command raised by a view with its view model as Sender.
    /// </summary>
    public class CategorySelectCommand : ViewModelCommand
    {
    }
}
