/*
 * Main menu scene root that names its kernel scene and exposes its settings object as
 * MainMenuSceneSettings.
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
    public class MainMenuSceneBase : Scene
    {
		public override string DefaultKernelScene 
		{
			get
			{
				return "DefaultProjectKernelScene";
			}
		}
		public virtual MainMenuSceneSettings Settings
		{
			// Returns null when the stored settings object is of another type.
			get{return _SettingsObject as MainMenuSceneSettings;}
			set
			{
				_SettingsObject = value;
			}
		}
    }
}
