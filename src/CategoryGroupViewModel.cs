/*
 * Holds one category group's name, its index in LevelManagerService.CategoryGroups as GroupId, and
 * its category view models in order; Setup fills all three once.
 */
using System.Collections.ObjectModel;
using uFrame.MVVM;

namespace MatchThree
{
    /// <summary>
    /// A named group of categories.
    /// </summary>
    public class CategoryGroupViewModel : ViewModel
    {
        public P<string> NameProperty { get; } = new P<string>();
        public string Name { get { return NameProperty.Value; } set { NameProperty.Value = value; } }

        public P<int> GroupIdProperty { get; } = new P<int>();
        public int GroupId { get { return GroupIdProperty.Value; } set { GroupIdProperty.Value = value; } }

        public ObservableCollection<CategoryViewModel> Categories { get; } = new ObservableCollection<CategoryViewModel>();
    }
}
