using UnityEngine;
using uFrame.Kernel;

namespace MatchThree
{
	public class MainMenuScene : MainMenuSceneBase
	{
        
		/// <summary>
		/// Announces that the main menu is ready, which releases the intro's wait loop.
		/// </summary>
		public override void KernelLoaded()
		{
			base.KernelLoaded();
			Publish(new AssetLoadedEvent());
		}

    }
}
