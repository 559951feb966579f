/*
 * Page of level slots that shows or hides its GameObject with Page.Active and creates each slot
 * view as a LevelSlotView.
 */
using UnityEngine;
using uFrame.Attributes;

using uFrame.IOC;
using UniRx;

using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.Serialization;
using uFrame.Logging;
using uFrame.MVVM.Bindings;
using UniRx.Operators;

using UnityEngine.UI;

namespace MatchThree
{
	public class PageView : PageViewBase
	{
        internal PaginationScript pagination;
        internal Color color;
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }
        public override void Bind()
        {
            base.Bind();
            // Bound after base.Bind, so the slot collection binding is set up first.
            this.BindProperty(Page.ActiveProperty, value => gameObject.SetActive(value));
        }
      

        public override ViewBase LevelSlotsCreateView(ViewModel viewModel)
        {
            // The as cast yields null if the created view is not a LevelSlotView.
            return InstantiateView(viewModel) as LevelSlotView;
        }

        public override void LevelSlotsAdded(ViewBase view)
        {
           // Base behavior is empty
        }

        public override void LevelSlotsRemoved(ViewBase view)
        {
           // Base behavior is empty
        }
    }
}
