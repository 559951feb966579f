/*
 * Binds the level select root view model's Pages and CategoryGroups collections to child views,
 * each only when its toggle is on. Child views are created through the overridable create hooks
 * under the parent transforms kept in serialized fields. ExecuteInitCategories sends the command
 * that LevelManagerService answers by filling CategoryGroups and, for an unlocked first category,
 * Pages. The parents are set by the host's scene builder by reflection, since they are protected.
 */
using System;
using uFrame.Attributes;
using UnityEngine;
using UnityEngine.Serialization;

using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.IOC;
using uFrame.Serialization;
using UniRx;
using uFrame.Logging;
using uFrame.MVVM.Bindings;
namespace MatchThree
{
    /// <summary>
    /// View base for level selection; binds the Pages and CategoryGroups collections to child views
    /// when their toggles are on.
    /// </summary>
    public class LevelSelectRootViewBase : ViewBase
    {
        /// <summary>
        /// Setting this to false before Bind leaves Pages without views.
        /// </summary>
        [UnityEngine.HideInInspector]
        [UFToggleGroup("Pages")]
        public bool _BindPages = true;
        
        [UnityEngine.HideInInspector]
        [UFToggleGroup("CategoryGroups")]
        public bool _BindCategoryGroups = true;
        
        /// <summary>
        /// Passed on as the view-first flag of BindToViewCollection for Pages.
        /// </summary>
        [UnityEngine.HideInInspector]
        [UFGroup("Pages")]
        [UnityEngine.SerializeField]
        protected bool _PagesViewFirst;
        
        /// <summary>
        /// Views created for pages go under this transform. In the main menu scene, it is the
        /// content of the LevelPageSnap pager.
        /// </summary>
        [UnityEngine.HideInInspector]
        [UnityEngine.SerializeField]
        [UFGroup("Pages")]
        protected UnityEngine.Transform _PagesParent;
        
        [UnityEngine.HideInInspector]
        [UFGroup("CategoryGroups")]
        [UnityEngine.SerializeField]
        protected bool _CategoryGroupsViewFirst;
        
        /// <summary>
        /// Views created for category groups go under this transform; in the main menu scene, it is
        /// the content of the CategoryGroupSnap pager.
        /// </summary>
        [UnityEngine.HideInInspector]
        [UnityEngine.SerializeField]
        [UFGroup("CategoryGroups")]
        protected UnityEngine.Transform _CategoryGroupsParent;
        
        public override System.Type ViewModelType
        {
            get
            {
                return typeof(LevelSelectRootViewModel);
            }
        }
        
        /// <summary>
        /// The cast throws if the bound view model is not a LevelSelectRootViewModel, which is the
        /// type ViewModelType declares.
        /// </summary>
        public LevelSelectRootViewModel LevelSelectRoot
        {
            get
            {
                return ((LevelSelectRootViewModel)(ViewModelObject));
            }
        }
        
        /// <summary>
        /// base.Bind runs first, before either collection is bound.
        /// </summary>
        public override void Bind()
        {
            base.Bind();
            if ((_BindPages == true))
            {
                this.BindToViewCollection<PageViewModel>(this.LevelSelectRoot.Pages, PagesCreateView, PagesAdded, PagesRemoved, _PagesParent, _PagesViewFirst);
            }
            if ((_BindCategoryGroups == true))
            {
                this.BindToViewCollection<CategoryGroupViewModel>(this.LevelSelectRoot.CategoryGroups, CategoryGroupsCreateView, CategoryGroupsAdded, CategoryGroupsRemoved, _CategoryGroupsParent, _CategoryGroupsViewFirst);
            }
        }
        
        /// <summary>
        /// Default creation instantiates a view for the view model; a subclass can override this to
        /// choose another view.
        /// </summary>
        public virtual ViewBase PagesCreateView(ViewModel viewModel)
        {
            return this.InstantiateView(viewModel);
        }
        
        public virtual void PagesAdded(ViewBase view)
        {
        }
        
        public virtual void PagesRemoved(ViewBase view)
        {
        }
        
        public virtual ViewBase CategoryGroupsCreateView(ViewModel viewModel)
        {
            return this.InstantiateView(viewModel);
        }
        
        public virtual void CategoryGroupsAdded(ViewBase view)
        {
        }
        
        public virtual void CategoryGroupsRemoved(ViewBase view)
        {
        }
        
        /// <summary>
        /// Raises InitCategories with a new command whose sender is this view's view model.
        /// </summary>
        public virtual void ExecuteInitCategories()
        {
            // The command's Sender is the root view model itself; LevelSelectRootViewModel's
            // InitCategories handler casts Sender back to it and fills that instance.
            uFrame.MVVM.Signal<InitCategoriesCommand> command = this.LevelSelectRoot.InitCategories;
            InitCategoriesCommand commandData = new InitCategoriesCommand();
            commandData.Sender = this.LevelSelectRoot;
            command.OnNext(commandData);
        }
    }
}
