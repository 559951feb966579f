/*
 * Runs the intro sequence once the kernel is loaded. The Loading image fades in and a
 * MainMenuScene load is requested. The sequence then waits until an AssetLoadedEvent has set
 * _assetLoaded, pauses half a second and fades back out. When the coroutine completes,
 * IntroFinishedEvent is published. The flag is the only state shared between the event
 * subscription and the coroutine.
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
	public class IntroSceneFlow : uFrameComponent
	{
	    public CanvasGroup UiGroup;
        public Image Loading;
        public Image ProgressBarFill;
        public Text ProgressPercentText;
        /// <summary>
        /// Set by the AssetLoadedEvent subscription; the coroutine polls it every frame.
        /// </summary>
        bool _assetLoaded;
		public override void KernelLoaded()
		{
		    base.KernelLoaded();
            // Subscribed before the coroutine publishes the load request, so an event raised
            // during that load is not missed.
            this.OnEvent<AssetLoadedEvent>().Subscribe(_ =>
            {
                _assetLoaded = true;
            });
            Observable.FromCoroutine(() => ProgressIntro(0.5f))
		        .Subscribe(_ =>
		        {
                    // 다음 씬 진입
                    Publish(new IntroFinishedEvent());
                });

		}
	    void Awake()
	    {
            ProgressBarFill.fillAmount = 0;
        }

	    /// <summary>
	    /// time is the length of each fade in seconds; with 0.5, alpha reaches 1 after about half a
	    /// second of frames.
	    /// </summary>
	    public  IEnumerator ProgressIntro(float time)
	    {
	        var solidColor = Loading.color;
	        var transparentColor = new Color(solidColor.r, solidColor.g, solidColor.b, 0);
	        Loading.color = transparentColor;
            var timer = 0.0f;
            while(timer<time)
            {
                timer += Time.deltaTime;
                // On the last frame timer/time can exceed 1; Color.Lerp clamps it to the solid
                // color.
                Loading.color = Color.Lerp(transparentColor, solidColor, timer / time);
                yield return null;
            }

            Publish(new LoadSceneCommand
            {
                SceneName = "MainMenuScene",
            });

            while (_assetLoaded == false)
            {
                yield return null;
            }
            yield return new WaitForSeconds(0.5f);

            // Fade-out starts from the timer left by the fade-in, which is at least time, so it
            // takes about as long.
            while (timer > 0)
            {
                timer -= Time.deltaTime;
                Loading.color = Color.Lerp(transparentColor, solidColor, timer / time);
                yield return null;
            }
        }
	}
}
