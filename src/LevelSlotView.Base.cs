/*
 * Base view for one level slot. It keeps serialized defaults for Active, LevelId, nStar,
 * IsUnlocked and Score and copies them into LevelSlotViewModel in InitializeViewModel, after base
 * initialization. Execute methods fire the view model's UpdateLevelSlotView and LevelSelect
 * signals. The parameterless overloads build a new command; the overloads taking a command reuse
 * it. In both cases Sender is set to the bound LevelSlotViewModel before OnNext, so handlers know
 * which slot raised it.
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
    public class LevelSlotViewBase : ViewBase
    {
        
        
        [UFGroup("View Model Properties")]
        [UnityEngine.SerializeField]
        [UnityEngine.HideInInspector]
        public bool _Active;
        
        /// <summary>
        /// LevelSlotView shows this zero-based id as a one-based, two-digit number.
        /// </summary>
        [UnityEngine.SerializeField]
        [UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector]
        public int _LevelId;
        
        /// <summary>
        /// LevelSlotView lights one star icon per unit, up to three.
        /// </summary>
        [UnityEngine.SerializeField]
        [UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector]
        public int _nStar;
        
        [UFGroup("View Model Properties")]
        [UnityEngine.SerializeField]
        [UnityEngine.HideInInspector]
        public bool _IsUnlocked;
        
        [UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector]
        [UnityEngine.SerializeField]
        public int _Score;
        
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
                return typeof(LevelSlotViewModel);
            }
        }
        
        public LevelSlotViewModel LevelSlot
        {
            get
            {
                return ((LevelSlotViewModel)(ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            // The model must be a LevelSlotViewModel or this cast throws.
            var castedViewModel = ((LevelSlotViewModel)(model));
            castedViewModel.Active = this._Active;
            castedViewModel.LevelId = this._LevelId;
            castedViewModel.nStar = this._nStar;
            castedViewModel.IsUnlocked = this._IsUnlocked;
            castedViewModel.Score = this._Score;
        }
        
        public override void Bind()
        {
            base.Bind();
        }
        
        /// <summary>
        /// Builds a fresh command so callers need no arguments.
        /// </summary>
        public virtual void ExecuteUpdateLevelSlotView()
        {
            uFrame.MVVM.Signal<UpdateLevelSlotViewCommand> command = this.LevelSlot.UpdateLevelSlotView;
            UpdateLevelSlotViewCommand commandData = new UpdateLevelSlotViewCommand();
            commandData.Sender = this.LevelSlot;
            command.OnNext(commandData);
        }
        
        /// <summary>
        /// Builds a fresh command so UI events can call it directly.
        /// </summary>
        public virtual void ExecuteLevelSelect()
        {
            uFrame.MVVM.Signal<LevelSelectCommand> command = this.LevelSlot.LevelSelect;
            LevelSelectCommand commandData = new LevelSelectCommand();
            commandData.Sender = this.LevelSlot;
            command.OnNext(commandData);
        }
        
        public virtual void ExecuteUpdateLevelSlotView(UpdateLevelSlotViewCommand command)
        {
            // Any Sender already on the passed command is replaced.
            command.Sender = this.LevelSlot;
            this.LevelSlot.UpdateLevelSlotView.OnNext(command);
        }
        
        public virtual void ExecuteLevelSelect(LevelSelectCommand command)
        {
            // Any Sender already on the passed command is replaced.
            command.Sender = this.LevelSlot;
            this.LevelSlot.LevelSelect.OnNext(command);
        }
    }
}
