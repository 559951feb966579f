/*
 * Base view for one page of level slots. InitializeViewModel copies the serialized _Active into
 * PageViewModel after base initialization. Bind optionally mirrors the page's LevelSlots
 * collection into child views. It passes the collection to BindToViewCollection with this class's
 * virtual create, added and removed hooks, the parent transform and the view-first flag, so
 * subclasses customize slot creation by overriding those hooks.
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
    public class PageViewBase : ViewBase
    {
        /// <summary>
        /// When false, Bind makes no collection binding, so LevelSlots changes create no views.
        /// </summary>
        [UnityEngine.HideInInspector]
        [UFToggleGroup("LevelSlots")]
        public bool _BindLevelSlots = true;
        
        [UnityEngine.HideInInspector]
        [UFGroup("View Model Properties")]
        [UnityEngine.SerializeField]
        public bool _Active;
        
        /// <summary>
        /// Passed last to BindToViewCollection; FormerlySerializedAs keeps values saved under the
        /// lowercase name.
        /// </summary>
        [UnityEngine.HideInInspector]
        [UFGroup("LevelSlots")]
        [UnityEngine.SerializeField]
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_LevelSlotsviewFirst")]
        protected bool _LevelSlotsViewFirst;
        
        [UnityEngine.HideInInspector]
        [UnityEngine.SerializeField]
        [UnityEngine.Serialization.FormerlySerializedAsAttribute("_LevelSlotsparent")]
        [UFGroup("LevelSlots")]
        protected UnityEngine.Transform _LevelSlotsParent;
        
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
                return typeof(PageViewModel);
            }
        }
        
        public PageViewModel Page
        {
            get
            {
                return ((PageViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            // The model must be a PageViewModel or this cast throws.
            var castedViewModel = ((PageViewModel)(model));
            castedViewModel.Active = this._Active;
        }
        
        public override void Bind()
        {
            base.Bind();
            if ((_BindLevelSlots == true))
            {
                this.BindToViewCollection<LevelSlotViewModel>(this.Page.LevelSlots, LevelSlotsCreateView, LevelSlotsAdded, LevelSlotsRemoved, _LevelSlotsParent, _LevelSlotsViewFirst);
            }
        }
        
        /// <summary>
        /// Default creation passes only the view model to InstantiateView.
        /// </summary>
        public virtual ViewBase LevelSlotsCreateView(ViewModel viewModel)
        {
            return this.InstantiateView(viewModel);
        }
        
        /// <summary>
        /// Empty so subclasses can react without calling base.
        /// </summary>
        public virtual void LevelSlotsAdded(ViewBase view)
        {
        }

        public virtual void LevelSlotsRemoved(ViewBase view)
        {
        }
    }
}
