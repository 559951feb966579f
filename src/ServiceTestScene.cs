/*
 * Debug scene that shows one child sub screen at a time and puts its name in SystemName. It
 * collects ScreenDebugLog events into an on-screen text, newest first, and toggles the log panel
 * with Escape. GoToMainScene requests IntroScene and then unloads this scene. SubScreens is filled
 * in Start, so ActiveScreen and NextSubScreen rely on Start having run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


using uFrame.Attributes;

using uFrame.IOC;
using UniRx;

using uFrame.MVVM;
using uFrame.Kernel;
using uFrame.Serialization;
using uFrame.Logging;
using uFrame.MVVM.Bindings;
using UnityEngine.UI;

namespace MatchThree
{
	public class ServiceTestScene : ServiceTestSceneBase
	{
	    public Transform SubScreensContainer;
        List<GameObject> SubScreens;
	    public Text SystemName;
        private int _currentSubscreen;
	    public Text ScreenDebugLog;
        public GameObject Log;
        public Button GoToMainScene;

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Log.SetActive(!Log.activeSelf);
            }
        }

	    protected override IEnumerator Start()
	    {
           
	        ScreenDebugLog.text = string.Empty;
            this.GoToMainScene.onClick.AddListener(() =>
            {
                Publish(new LoadSceneCommand
                {
                    SceneName="IntroScene",
                });
                Publish(new UnloadSceneCommand
                {
                    SceneName = "ServiceTestScene",
                });
            });
            SubScreens =new List<GameObject>();
	        for (int i = 0; i < SubScreensContainer.childCount; i++)
	        {
                // Sub screens are the container's direct children in hierarchy order.
                SubScreens.Add(SubScreensContainer.GetChild(i).gameObject);
	        }
	        this.OnEvent<ScreenDebugLog>().Subscribe(data =>
	        {
	            // Each message is prepended, so the text grows with every event.
	            ScreenDebugLog.text = data.Message + " \n" + ScreenDebugLog.text;
                if (OnScreenDebugLog.Instance != null)
                {
                    OnScreenDebugLog.AddLog(data.Message);
                }    
	        });
            bool active = false;
	        // The loop does not stop early: if children 1 and 3 are both active, 3 ends up shown
	        // and becomes the current index.
	        for (int i = 0; i < SubScreens.Count; i++)
	        {
	            if(SubScreens[i].activeSelf == true)
	            {
	                active = true;
	                ActiveScreen(i);
	                _currentSubscreen = i;
	            }
	        }

	        // With none active, the first child is shown and _currentSubscreen stays 0; with no
	        // children nothing changes.
	        if (!active)
	        {
	            ActiveScreen(0);
	        }



            return base.Start();
	    }

	    /// <summary>
	    /// Exactly the matching child stays active; an out-of-range index hides all and leaves
	    /// SystemName unchanged.
	    /// </summary>
	    void ActiveScreen(int index)
	    {
	        for (int i = 0; i < SubScreens.Count; i++)
	        {
	            SubScreens[i].SetActive(i == index);
	            if (i == index)
	            {
                    SystemName.text = SubScreens[i].name;
                }
            }
	        
	    }

        public void NextSubScreen()
	    {
	        // Wraps around: with three screens, index 2 advances to 0.
	        _currentSubscreen++;
	        if (_currentSubscreen >= SubScreens.Count)
	        {
	            _currentSubscreen = 0;
	        }
	        ActiveScreen(_currentSubscreen);
	    }
	}
}
