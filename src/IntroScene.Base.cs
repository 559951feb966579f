/*
 * Intro scene root that names the kernel scene it needs and exposes its settings object as
 * IntroSceneSettings.
 */
using uFrame.Attributes;
using UnityEngine;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.Serialization;
using uFrame.Logging;
using uFrame.MVVM.Bindings;
using UniRx;


namespace MatchThree
{
    public class IntroSceneBase : Scene
    {
		public override string DefaultKernelScene 
		{
			get
			{
				return "DefaultProjectKernelScene";
			}
		}
		public virtual IntroSceneSettings Settings
		{
			// Returns null when the stored settings object is not an IntroSceneSettings.
			get{return _SettingsObject as IntroSceneSettings;}
			set
			{
				_SettingsObject = value;
			}
		}
    }
}
