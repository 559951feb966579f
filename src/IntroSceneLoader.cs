/*
 * Concrete intro loader whose overrides also end immediately without calling progressDelegate.
 */
using UnityEngine;
using System.Collections;
using uFrame.Kernel;

namespace MatchThree
{
	public class IntroSceneLoader : IntroSceneLoaderBase
	{
	    protected override IEnumerator LoadScene(IntroScene scene, System.Action<float, string> progressDelegate)
	    {
            yield break;
        }

	    protected override IEnumerator UnloadScene(IntroScene scene, System.Action<float, string> progressDelegate)
	    {
            yield break;
        }
	}
}
