/*
 * Concrete main menu loader whose overrides also finish immediately without reporting progress.
 */
using UnityEngine;
using System.Collections;
using uFrame.Kernel;

namespace MatchThree
{
	public class MainMenuSceneLoader : MainMenuSceneLoaderBase
	{
	    protected override IEnumerator LoadScene(MainMenuScene scene, System.Action<float, string> progressDelegate)
	    {
            yield break;
        }

	    protected override IEnumerator UnloadScene(MainMenuScene scene, System.Action<float, string> progressDelegate)
	    {
            yield break;
        }
	}
}
