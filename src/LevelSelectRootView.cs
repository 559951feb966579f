/*
 * Root of the level selection screen. It drives two snapping scroll rects, one paging through
 * category groups and one through level pages. Start clears both and hooks their page-change
 * callbacks before base Start. Bind runs InitCategories, then shows the total star count. It
 * re-inits the matching snap whenever a RequestMainMenuScreenCommand targets the category or level
 * select screen. It also resets the level page and title when the current category changes. Child
 * views come from prefabs when assigned.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


using uFrame.Attributes;

using uFrame.IOC;
using UniRx;

using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.Serialization;
using uFrame.Logging;
using uFrame.MVVM.Bindings;
using System.Linq;
using UnityEngine.UI;
using uFrame.Kernel.Serialization;

namespace MatchThree
{
    public class LevelSelectRootView : LevelSelectRootViewBase
    {
        public Text Category_GroupName;
        public Text Category_GroupnStars;
        public Text Level_CategoryName;
        public Snap2DScrollRect CategoryGroupSnap;
        public Snap2DScrollRect LevelPageSnap;
        public List<Color> PageColors;

        public GameObject CategoryGroupPrefab;
        public GameObject PagePrefab;

        /// <summary>
        /// Injected by the uFrame container; Bind and OnCategoryGroupChange read it, so it must be
        /// set before Bind.
        /// </summary>
        [uFrame.IOC.Inject]
        public LevelManagerService LevelManagerService { get; set; }

        protected override IEnumerator Start()
        {
            CategoryGroupSnap.Clear(false);
            // The level snap's clear flag is the inverse of _PagesViewFirst, while the group snap
            // always passes false.
            LevelPageSnap.Clear(!_PagesViewFirst);
            CategoryGroupSnap.onPageChanged += OnCategoryGroupChange;
            LevelPageSnap.onPageChanged += OnPageGroupChange;
            return base.Start();
        }

        public override void Bind()
        {
            base.Bind();
            // Runs before the subscriptions below are created.
            ExecuteInitCategories();

            // The star label is optional; without it no TotalStar binding is made.
            if (Category_GroupnStars != null)
            {
                this.BindProperty(LevelManagerService.TotalStarProperty, total =>
                {
                    Category_GroupnStars.text = total.ToString();
                });
            }
            
            // Each request for the category select screen re-inits the group snap; DisposeWith
            // ties the subscription to this GameObject.
            this.OnEvent<RequestMainMenuScreenCommand>().Where(data => data.ScreenType == typeof(CategorySelectScreenViewModel)).Subscribe(_ =>
            {
                CategoryGroupSnap.Init();
            }).DisposeWith(gameObject);
            this.OnEvent<RequestMainMenuScreenCommand>().Where(data => data.ScreenType == typeof(LevelSelectScreenViewModel)).Subscribe(_ =>
            {
                LevelPageSnap.Init();
            }).DisposeWith(gameObject);
            // Each new category starts at its first level page and shows its descriptor's name.
            LevelSelectRoot.CurrentCategoryProperty.Subscribe(category => {
                LevelPageSnap.currentPage = 0;
                Level_CategoryName.text=category.Descriptor.name;

            }
                ).DisposeWith(gameObject);
        }

        public void OnCategoryGroupChange(int group)
        {
            // Out-of-range indices, for example -1 or Count, clear the group name.
            if (group >= 0 && group < LevelManagerService.CategoryGroups.Count)
            {
                Category_GroupName.text = LevelManagerService.CategoryGroups[group].Name;
            }
            else Category_GroupName.text = string.Empty;
        }

        public void OnPageGroupChange(int page)
        {
            if (LevelSelectRoot.Pages != null && LevelSelectRoot.Pages.Count > page)
            {
                if (LevelSelectRoot.Pages[page].LevelSlots.Count > 0)
                {
                    var firstLevelId = LevelSelectRoot.Pages[page].LevelSlots[0].LevelId;
                }

            }
        }

        public override ViewBase PagesCreateView(ViewModel viewModel)
        {
            if (PagePrefab == null) return base.PagesCreateView(viewModel) as PageView;
            // With a prefab, the view is built from it; the as cast yields null if it is not a
            // PageView.
            return InstantiateView(PagePrefab, viewModel) as PageView;
        }
        public override ViewBase CategoryGroupsCreateView(ViewModel viewModel)
        {
            if (CategoryGroupPrefab == null) return base.PagesCreateView(viewModel) as CategoryGroupView;
            // With CategoryGroupPrefab set, group views are built from it and cast to
            // CategoryGroupView.
            return InstantiateView(CategoryGroupPrefab, viewModel) as CategoryGroupView;
        }
    }
}
