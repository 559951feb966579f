using System;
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
			// When the intro ends, the main menu takes over: the intro is unloaded and the
			// category select screen is requested.
			this.OnEvent<IntroFinishedEvent>().Subscribe(_ =>
			{
				Publish(new UnloadSceneCommand { SceneName = "IntroScene" });
				Publish(new RequestMainMenuScreenCommand { ScreenType = typeof(CategorySelectScreenViewModel) });
			});
			Publish(new AssetLoadedEvent());
		}

    }
}
