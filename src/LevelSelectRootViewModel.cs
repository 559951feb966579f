/*
 * Holds level selection's state. CategoryGroups is refilled on every InitCategories, Pages is
 * rebuilt each time an unlocked category is selected, and CurrentCategory names that category.
 */
using System.Collections.ObjectModel;
using uFrame.MVVM;

namespace MatchThree
{
    /// <summary>
    /// Level selection: the current category, its pages of level slots, and the category groups.
    /// </summary>
    public class LevelSelectRootViewModel : ViewModel
    {
        /// <summary>
        /// Only an unlocked category is ever stored here; ReadSlot reads its descriptor, so a slot
        /// update needs a category selected first.
        /// </summary>
        public P<CategoryViewModel> CurrentCategoryProperty { get; } = new P<CategoryViewModel>();
        public CategoryViewModel CurrentCategory { get { return CurrentCategoryProperty.Value; } set { CurrentCategoryProperty.Value = value; } }

        public ObservableCollection<PageViewModel> Pages { get; } = new ObservableCollection<PageViewModel>();

        public ObservableCollection<CategoryGroupViewModel> CategoryGroups { get; } = new ObservableCollection<CategoryGroupViewModel>();

        public Signal<InitCategoriesCommand> InitCategories { get; } = new Signal<InitCategoriesCommand>();
    }
}
