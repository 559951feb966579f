/*
 * Holds one page of level slots: up to LevelsPerPage of them, filled in level order by
 * SelectCategory.
 */
using System.Collections.ObjectModel;
using uFrame.MVVM;

namespace MatchThree
{
    /// <summary>
    /// A page of level slots.
    /// </summary>
    public class PageViewModel : ViewModel
    {
        public P<bool> ActiveProperty { get; } = new P<bool>();
        public bool Active { get { return ActiveProperty.Value; } set { ActiveProperty.Value = value; } }

        /// <summary>
        /// A new page starts at every level index divisible by LevelsPerPage, so only the last page
        /// can be short.
        /// </summary>
        public ObservableCollection<LevelSlotViewModel> LevelSlots { get; } = new ObservableCollection<LevelSlotViewModel>();
    }
}
