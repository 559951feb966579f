/*
 * Scene loader for IntroScene whose load and unload coroutines end on their first step, so neither
 * does any work or reports progress.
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
	
    public class IntroSceneLoaderBase : SceneLoader<IntroScene>
    {
		protected override IEnumerator LoadScene(IntroScene scene, Action<float, string> progressDelegate)
		{
			yield break;
		}
		
		protected override IEnumerator UnloadScene(IntroScene scene, Action<float, string> progressDelegate)
		{
			yield break;
		}
    }
}
