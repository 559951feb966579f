/*
 * Scene loader for MainMenuScene whose load and unload coroutines end on their first step, so they
 * do no work and never call progressDelegate.
 */
using System;
using System.Collections.Generic;
using uFrame.Attributes;
using UnityEngine;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.Serialization;
using uFrame.Logging;
using uFrame.MVVM.Bindings;
using System.Collections;
using UniRx;


namespace MatchThree
{
	
    public class MainMenuSceneLoaderBase : SceneLoader<MainMenuScene>
    {
		protected override IEnumerator LoadScene(MainMenuScene scene, Action<float, string> progressDelegate)
		{
			yield break;
		}
		
		protected override IEnumerator UnloadScene(MainMenuScene scene, Action<float, string> progressDelegate)
		{
			yield break;
		}
    }
}
