/*
 * Base view for a category group, bridging inspector-set values and the CategoryGroupViewModel.
 * InitializeViewModel first runs base initialization, then copies the serialized _Name and
 * _GroupId into the view model. Bind then optionally mirrors the view model's Categories
 * collection into child views. It hands that collection to BindToViewCollection together with this
 * class's create, added and removed hooks, the parent transform and the view-first flag, so
 * subclasses change how category views are built by overriding those virtual hooks.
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
    public class CategoryGroupViewBase : ViewBase
    {
        /// <summary>
        /// When false, Bind skips the collection binding entirely, so no child views are created
        /// for Categories.
        /// </summary>
        [UnityEngine.HideInInspector]
        [UFToggleGroup("Categories")]
        public bool _BindCategories = true;
        
        [UnityEngine.HideInInspector]
        [UnityEngine.SerializeField]
        [UFGroup("View Model Properties")]
        public string _Name;
        
        [UnityEngine.HideInInspector]
        [UnityEngine.SerializeField]
        [UFGroup("View Model Properties")]
        public int _GroupId;
        
        /// <summary>
        /// Passed as the last argument of BindToViewCollection; FormerlySerializedAs keeps values
        /// saved under the lowercase field name.
        /// </summary>
        [UFGroup("Categories")]
        [UnityEngine.SerializeField]
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_CategoriesviewFirst")]
        [UnityEngine.HideInInspector]
        protected bool _CategoriesViewFirst;
        
        [UnityEngine.SerializeField]
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_Categoriesparent")]
        [UFGroup("Categories")]
        [UnityEngine.HideInInspector]
        protected UnityEngine.Transform _CategoriesParent;
        
        public override string DefaultIdentifier
        {
            get
            {
                return base.DefaultIdentifier;
            }
        }
        
        public override System.Type ViewModelType
        {
            get
            {
                return typeof(CategoryGroupViewModel);
            }
        }
        
        public CategoryGroupViewModel CategoryGroup
        {
            get
            {
                return ((CategoryGroupViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            // The model must be a CategoryGroupViewModel or this cast throws InvalidCastException.
            var castedViewModel = ((CategoryGroupViewModel)(model));
            castedViewModel.Name = this._Name;
            castedViewModel.GroupId = this._GroupId;
        }
        
        public override void Bind()
        {
            base.Bind();
            if ((_BindCategories == true))
            {
                this.BindToViewCollection<CategoryViewModel>(this.CategoryGroup.Categories, CategoriesCreateView, CategoriesAdded, CategoriesRemoved, _CategoriesParent, _CategoriesViewFirst);
            }
        }
        
        /// <summary>
        /// Default creation passes only the view model to InstantiateView; CategoryGroupView
        /// overrides this to use a prefab.
        /// </summary>
        public virtual ViewBase CategoriesCreateView(ViewModel viewModel)
        {
            return this.InstantiateView(viewModel);
        }
        
        /// <summary>
        /// Empty hooks so subclasses can react to views added or removed without calling base.
        /// </summary>
        public virtual void CategoriesAdded(ViewBase view)
        {
        }
        
        public virtual void CategoriesRemoved(ViewBase view)
        {
        }
    }
}
