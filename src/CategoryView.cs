/*
 * Category tile UI. Bind wires the Button on the same GameObject to CategorySelect. It keeps the
 * lock icons and the progress text and fill in step with the view model. It also fills the name,
 * description and unlock-requirement labels from the descriptor. Progress is measured against
 * three stars per level in the descriptor.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

using uFrame.Attributes;

using uFrame.IOC;
using UniRx;

using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.Serialization;
using uFrame.Logging;
using uFrame.MVVM.Bindings;
using System.Linq;
namespace MatchThree
{
	public class CategoryView : CategoryViewBase
    {
        public Text TxtCategoryName;
        public Text TxtCategoryDesciption;
        public Text TxtProgress;
        public Image ImgProgressFill;
         public GameObject Lock;
        public GameObject Unlock;
        private Button _thisButton;
        public GameObject PreviousLock;
        public GameObject StarLock;
        public Text TxtStarUnlockNeeded;
        public bool BindUI = true;
        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }

        public override void Bind()
        {
            // Initialize the base view 
            base.Bind();
            
            // Returns null if no Button sits on this GameObject.
            _thisButton = GetComponent<Button>();

            this.BindButtonToCommand(_thisButton, Category.CategorySelect);
             // Active hides or shows the whole tile.
             this.BindProperty(Category.ActiveProperty, (active) => gameObject.SetActive(active));

            this.BindProperty(Category.IsUnlockedProperty, isUnlocked =>
            {
                
                Lock.SetActive(!isUnlocked);
                Unlock.SetActive(isUnlocked);
            });

            // Example: a descriptor with 10 levels and progress 18 shows "18/30" and a fill of
            // 0.6. With no descriptor, nothing is updated.
            this.BindProperty(Category.ProgressProperty, progress =>
            {
                
                if (Category.Descriptor != null)
                {
                    TxtProgress.text = progress.ToString() + "/" + (Category.Descriptor.Levels.Count * 3).ToString();
                    // The fill image is optional.
                    if (ImgProgressFill != null) {
                        ImgProgressFill.fillAmount = (progress * 1.0f) / (Category.Descriptor.Levels.Count * 3);
                    }
                    
                }
            });

            // Take(1) applies only the first descriptor emitted; later descriptor changes do not
            // update these labels or lock icons.
            Category.DescriptorProperty.Take(1).Subscribe(descriptor =>
            {
                TxtCategoryName.text = descriptor.CategoryName;
                // A star condition shows the required star count and hides the previous-category
                // lock; any other condition shows PreviousLock instead.
                if (descriptor.UnlockCondition == CategoryUnlockCondition.Stars)
                {
                    TxtStarUnlockNeeded.text = descriptor.nStarCondition.ToString();
                    StarLock.gameObject.SetActive(true);
                    
                    PreviousLock.gameObject.SetActive(false);
                    
                }
                else {
                    StarLock.gameObject.SetActive(false);
                    PreviousLock.gameObject.SetActive(true);
                    
                }

                if (TxtCategoryDesciption!=null)
                {
                    TxtCategoryDesciption.text = descriptor.CategoryDescription;
                }
            });
            
          
        }
    }
}
