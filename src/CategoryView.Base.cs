/*
 * Base view for a single category. It keeps a serialized default for each CategoryViewModel
 * property and copies all seven into the view model in InitializeViewModel, after base
 * initialization. The two ExecuteCategorySelect overloads fire the view model's CategorySelect
 * signal. One builds a new command; the other reuses a caller's command. Both first set Sender to
 * the bound CategoryViewModel, so whoever handles the signal can tell which category was chosen.
 */
using System;
using uFrame.Attributes;
using UnityEngine;


using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.IOC;
using uFrame.Serialization;
using UniRx;
using uFrame.Logging;
using uFrame.MVVM.Bindings;
namespace MatchThree
{
    public class CategoryViewBase : ViewBase
    {
        
        
        [UnityEngine.SerializeField]
        [UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector]
        public int _Id;
        
        /// <summary>
        /// Copied to the view model as a reference; CategoryView reads its Levels, name, unlock
        /// condition and description.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.HideInInspector]
        [UFGroup("View Model Properties")]
        public CategoryBase _Descriptor;
        
        [UFGroup("View Model Properties")]
        [UnityEngine.SerializeField]
        [UnityEngine.HideInInspector]
        public bool _IsUnlocked;
        
        [UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector]
        [UnityEngine.SerializeField]
        public int _Progress;
        
        [UnityEngine.SerializeField]
        [UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector]
        public CategoryPlayMode _PlayMode;
        
        [UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector]
        [UnityEngine.SerializeField]
        public bool _Active;
        
        [UnityEngine.SerializeField]
        [UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector]
        public int _GroupId;
        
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
                return typeof(CategoryViewModel);
            }
        }
        
        public CategoryViewModel Category
        {
            get
            {
                return ((CategoryViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            // The model must be a CategoryViewModel or this cast throws.
            var castedViewModel = ((CategoryViewModel)(model));
            castedViewModel.Id = this._Id;
            castedViewModel.Descriptor = this._Descriptor;
            castedViewModel.IsUnlocked = this._IsUnlocked;
            castedViewModel.Progress = this._Progress;
            castedViewModel.PlayMode = this._PlayMode;
            castedViewModel.Active = this._Active;
            castedViewModel.GroupId = this._GroupId;
        }
        
        public override void Bind()
        {
            base.Bind();
        }
        
        /// <summary>
        /// Needs no arguments, so it can be called directly from UI events.
        /// </summary>
        public virtual void ExecuteCategorySelect()
        {
            uFrame.MVVM.Signal<CategorySelectCommand> command = this.Category.CategorySelect;
            CategorySelectCommand commandData = new CategorySelectCommand();
            commandData.Sender = this.Category;
            command.OnNext(commandData);
        }
        
        public virtual void ExecuteCategorySelect(CategorySelectCommand command)
        {
            // Any Sender already set on the passed command is overwritten.
            command.Sender = this.Category;
            this.Category.CategorySelect.OnNext(command);
        }
    }
}
