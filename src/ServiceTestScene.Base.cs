/*
 * Root for the service test scene that names its kernel scene and exposes settings as
 * ServiceTestSceneSettings.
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
    public class ServiceTestSceneBase : Scene
    {
		public override string DefaultKernelScene 
		{
			get
			{
				return "DefaultProjectKernelScene";
			}
		}
		public virtual ServiceTestSceneSettings Settings
		{
			// Returns null when the stored settings object is of another type.
			get{return _SettingsObject as ServiceTestSceneSettings;}
			set
			{
				_SettingsObject = value;
			}
		}
    }
}
