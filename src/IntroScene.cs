/*
 * Concrete intro scene; adds nothing to IntroSceneBase.
 */
using UnityEngine;
using uFrame.Kernel;

namespace MatchThree
{
	public class IntroScene : IntroSceneBase
	{
	}
}
