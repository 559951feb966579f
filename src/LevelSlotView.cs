using UnityEngine;
using UnityEngine.UI;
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
	/// <summary>
	/// Level slot UI. Bind connects BtnHit to LevelSelect, disposed with the GameObject. It updates
	/// the slot number labels, lock visuals, button visibility and star icons from view model
	/// properties.
	/// </summary>
	public class LevelSlotView : LevelSlotViewBase
	{
        public Text TxtLevel;
        public Text TxtLevelLocked;
        public Image Star1;
        public Image Star2;
        public Image Star3;
        public GameObject IsLocked;
        public GameObject IsUnlocked;
        public Button BtnHit;
        
        public override void Bind()
        {
            // Initialize the base view 
            base.Bind();
            // Bind command method BtnHit to LevelSlot.LevelSelect
            this.BindButtonToCommand(BtnHit, LevelSlot.LevelSelect)
                .DisposeWith(gameObject);


            // Activate gameObject whenever LevelSlot.Active is changed
            this.BindProperty(LevelSlot.ActiveProperty, (active) => gameObject.SetActive(active));

            // Whenever LevelId is changed, update Slot number and lock 
            this.BindProperty(LevelSlot.LevelIdProperty, (levelId) =>
            {
                // levelId is zero-based: 0 shows "01", 9 shows "10", and 99 shows "100" because
                // PadLeft never truncates.
                TxtLevel.text = (levelId + 1).ToString().PadLeft(2, '0');
                if (TxtLevelLocked != null)
                {
                    TxtLevelLocked.text = (levelId + 1).ToString().PadLeft(2, '0');
                }
                    
            });

            this.BindProperty(LevelSlot.IsUnlockedProperty, isUnlocked =>
            {
                 // The hit button is hidden while locked, so a locked slot cannot be selected.
                 IsLocked.SetActive(!LevelSlot.IsUnlocked);
                 IsUnlocked.SetActive(LevelSlot.IsUnlocked);
                 BtnHit.gameObject.SetActive(isUnlocked);
            });

            this.BindProperty(LevelSlot.nStarProperty, nStar =>
            {
                // Example: nStar 2 shows Star1 and Star2 and hides Star3; values above 3 show all
                // three, 0 or less none.
                Star1.gameObject.SetActive(LevelSlot.nStar >= 1);
                Star2.gameObject.SetActive(LevelSlot.nStar >= 2);
                Star3.gameObject.SetActive(LevelSlot.nStar >= 3);
            });
        }
    }
}
