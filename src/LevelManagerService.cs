using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;

namespace MatchThree
{
    /// <summary>
    /// Keeps the category groups and categories of level selection, with their progress and locks
    /// read from the player's record, and answers InitCategories, CategorySelect and
    /// UpdateLevelSlotView.
    /// </summary>
    public class LevelManagerService : SystemServiceMonoBehavior
    {
        public const int LevelsPerPage = 10;

        [Serializable]
        public class CategoryGroup
        {
            public string Name;
            public List<CategoryBase> Categories = new List<CategoryBase>();
        }

        /// <summary>
        /// The category groups in order, each with its category descriptors in order.
        /// </summary>
        public List<CategoryGroup> CategoryGroups = new List<CategoryGroup>();

        public P<int> TotalStarProperty { get; } = new P<int>();
        public int TotalStar { get { return TotalStarProperty.Value; } set { TotalStarProperty.Value = value; } }

        private readonly List<CategoryGroupViewModel> _groups = new List<CategoryGroupViewModel>();
        private readonly List<CategoryViewModel> _categories = new List<CategoryViewModel>();
        private LevelSelectRootViewModel _root;

        public override void Setup()
        {
            base.Setup();
            for (int g = 0; g < CategoryGroups.Count; g++)
            {
                var group = new CategoryGroupViewModel { Name = CategoryGroups[g].Name, GroupId = g };
                foreach (var descriptor in CategoryGroups[g].Categories)
                {
                    var category = new CategoryViewModel { Id = _categories.Count, Descriptor = descriptor, GroupId = g, Active = true };
                    category.Progress = Enumerable.Range(0, descriptor.Levels.Count).Sum(level => Stars(descriptor, level));
                    group.Categories.Add(category);
                    _categories.Add(category);
                }
                _groups.Add(group);
            }
            TotalStar = _categories.Sum(category => category.Progress);
            for (int i = 0; i < _categories.Count; i++)
            {
                _categories[i].IsUnlocked = IsUnlocked(i);
            }
            this.OnEvent<InitCategoriesCommand>().Subscribe(InitCategories);
            this.OnEvent<CategorySelectCommand>().Subscribe(command => SelectCategory((CategoryViewModel)command.Sender));
            this.OnEvent<UpdateLevelSlotViewCommand>().Subscribe(command => ReadSlot((LevelSlotViewModel)command.Sender));
        }

        private static int Stars(CategoryBase descriptor, int level)
        {
            return PlayerPrefs.GetInt("Stars_" + descriptor.name + "_" + level);
        }

        /// <summary>
        /// Under the Stars condition TotalStar must reach nStarCondition; under the other, the
        /// category is the first of all, or every level of the category before it has a star.
        /// </summary>
        private bool IsUnlocked(int index)
        {
            var descriptor = _categories[index].Descriptor;
            if (descriptor.UnlockCondition == CategoryUnlockCondition.Stars)
            {
                return TotalStar >= descriptor.nStarCondition;
            }
            if (index == 0) return true;
            var previous = _categories[index - 1].Descriptor;
            return Enumerable.Range(0, previous.Levels.Count).All(level => Stars(previous, level) > 0);
        }

        /// <summary>
        /// Fills the sender's CategoryGroups anew and makes the first category current.
        /// </summary>
        private void InitCategories(InitCategoriesCommand command)
        {
            _root = (LevelSelectRootViewModel)command.Sender;
            _root.CategoryGroups.Clear();
            foreach (var group in _groups)
            {
                _root.CategoryGroups.Add(group);
            }
            if (_categories.Count > 0) SelectCategory(_categories[0]);
        }

        /// <summary>
        /// An unlocked category becomes current, its levels are laid out LevelsPerPage a page, and
        /// the level select screen is requested; a locked one doesn't open.
        /// </summary>
        private void SelectCategory(CategoryViewModel category)
        {
            if (!category.IsUnlocked) return;
            _root.CurrentCategory = category;
            _root.Pages.Clear();
            PageViewModel page = null;
            for (int i = 0; i < category.Descriptor.Levels.Count; i++)
            {
                if (i % LevelsPerPage == 0)
                {
                    page = new PageViewModel { Active = true };
                    _root.Pages.Add(page);
                }
                var slot = new LevelSlotViewModel { Active = true, LevelId = i };
                ReadSlot(slot);
                page.LevelSlots.Add(slot);
            }
            Publish(new RequestMainMenuScreenCommand { ScreenType = typeof(LevelSelectScreenViewModel) });
        }

        /// <summary>
        /// A slot's stars come from the record; it is unlocked when it is the first or the level
        /// before it has a star.
        /// </summary>
        private void ReadSlot(LevelSlotViewModel slot)
        {
            var descriptor = _root.CurrentCategory.Descriptor;
            slot.nStar = Stars(descriptor, slot.LevelId);
            slot.IsUnlocked = slot.LevelId == 0 || Stars(descriptor, slot.LevelId - 1) > 0;
        }
    }
}
