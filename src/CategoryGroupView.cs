/*
 * Category group view that builds each category view from CategoryPrefab when one is assigned.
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
namespace MatchThree
{
	public class CategoryGroupView : CategoryGroupViewBase
    {
        public GameObject CategoryPrefab;

        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }
        public override void Bind()
        {
            base.Bind();
        }

        public override ViewBase CategoriesCreateView(ViewModel viewModel)
        {
            // Without a prefab it falls back to the default InstantiateView; the as cast yields
            // null if the created view is not a CategoryView.
            if (CategoryPrefab == null) return InstantiateView(viewModel) as CategoryView;
            return InstantiateView(CategoryPrefab, viewModel) as CategoryView;
        }
    }
}
