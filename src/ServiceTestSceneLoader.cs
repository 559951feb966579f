/*
 * Concrete service test loader whose overrides also end immediately without reporting any
 * progress.
 */
using UnityEngine;
using System.Collections;
using uFrame.Kernel;

namespace MatchThree
{
	public class ServiceTestSceneLoader : ServiceTestSceneLoaderBase
	{
        protected override IEnumerator LoadScene(ServiceTestScene scene, System.Action<float, string> progressDelegate)
        {
            yield break;
        }

        protected override IEnumerator UnloadScene(ServiceTestScene scene, System.Action<float, string> progressDelegate)
        {
            yield break;
        }
    }
}
