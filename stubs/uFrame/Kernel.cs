// Replacement for the uFrame framework's kernel (uFrame.Kernel, .IOC, .Attributes), written from the
// project's callers: the event aggregator, the kernel that registers and sets up the services and scene
// loaders on its object and loads and unloads scenes, components that wait for it, scenes, their loaders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using UnityEngine;
using uFrame.IOC;

namespace uFrame.Kernel
{
    public class EventAggregator
    {
        readonly Subject<object> _events = new Subject<object>();
        public void Publish(object eventMessage) => _events.OnNext(eventMessage);
        public IObservable<T> OnEvent<T>() => _events.OfType<T>();
    }

    public class uFrameKernel : MonoBehaviour
    {
        public static readonly EventAggregator EventAggregator = new EventAggregator();
        public static readonly UFrameContainer Container = new UFrameContainer();
        public static bool IsKernelLoaded { get; private set; }
        internal static bool IsKernelLoading;
        static uFrameKernel _instance;

        void Start()
        {
            _instance = this;
            var parts = gameObject.components.Where(c => c is SystemServiceMonoBehavior || c is SceneLoaderBase).ToList();
            foreach (var part in parts) Container.Register(part.GetType(), part);
            foreach (var service in parts.OfType<SystemServiceMonoBehavior>()) service.Setup();
            EventAggregator.OnEvent<LoadSceneCommand>().Subscribe(command => Player.LoadScene(command.SceneName));
            EventAggregator.OnEvent<UnloadSceneCommand>().Subscribe(command => StartCoroutine(UnloadScene(command.SceneName)));
            IsKernelLoaded = true;
        }

        static SceneLoaderBase Loader(Scene scene) => _instance.gameObject.components.OfType<SceneLoaderBase>().FirstOrDefault(l => l.SceneType == scene.GetType());

        internal static void LoadScene(Scene scene)
        {
            var loader = Loader(scene);
            if (loader != null) _instance.StartCoroutine(loader.LoadScene(scene));
        }

        /// <summary>Runs the loader's UnloadScene for each Scene of the scene, then unloads it.</summary>
        IEnumerator UnloadScene(string name)
        {
            foreach (var scene in Player.SceneRoots(name).Select(r => r.GetComponent<Scene>()).Where(s => s != null).ToList())
            {
                var loader = Loader(scene);
                if (loader != null) yield return loader.UnloadScene(scene);
            }
            Player.UnloadScene(name);
        }
    }

    public class uFrameComponent : MonoBehaviour
    {
        public void Publish(object eventMessage) => uFrameKernel.EventAggregator.Publish(eventMessage);
        public IObservable<T> OnEvent<T>() => uFrameKernel.EventAggregator.OnEvent<T>();
        public virtual void KernelLoaded() { }

        /// <summary>Waits for the kernel, fills the [Inject] members, then calls KernelLoaded.</summary>
        protected virtual IEnumerator Start()
        {
            while (!uFrameKernel.IsKernelLoaded) yield return null;
            uFrameKernel.Container.Inject(this);
            KernelLoaded();
        }
    }

    public class SystemServiceMonoBehavior : uFrameComponent
    {
        /// <summary>Called by the kernel when it starts: services subscribe to their events here.</summary>
        public virtual void Setup() { }
    }

    public class Scene : uFrameComponent
    {
        public object _SettingsObject;
        public virtual string DefaultKernelScene => null;

        /// <summary>With no kernel loaded or loading, loads DefaultKernelScene first.</summary>
        protected override IEnumerator Start()
        {
            if (!uFrameKernel.IsKernelLoaded && !uFrameKernel.IsKernelLoading)
            {
                uFrameKernel.IsKernelLoading = true;
                Player.LoadScene(DefaultKernelScene);
            }
            return base.Start();
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            uFrameKernel.LoadScene(this);
        }
    }

    public abstract class SceneLoaderBase : MonoBehaviour
    {
        internal abstract Type SceneType { get; }
        internal abstract IEnumerator LoadScene(Scene scene);
        internal abstract IEnumerator UnloadScene(Scene scene);
    }

    public abstract class SceneLoader<T> : SceneLoaderBase where T : Scene
    {
        internal override Type SceneType => typeof(T);
        internal override IEnumerator LoadScene(Scene scene) => LoadScene((T)scene, (progress, message) => { });
        internal override IEnumerator UnloadScene(Scene scene) => UnloadScene((T)scene, (progress, message) => { });
        protected abstract IEnumerator LoadScene(T scene, Action<float, string> progressDelegate);
        protected abstract IEnumerator UnloadScene(T scene, Action<float, string> progressDelegate);
    }

    public class LoadSceneCommand
    {
        public string SceneName { get; set; }
    }

    public class UnloadSceneCommand
    {
        public string SceneName { get; set; }
    }
}

namespace uFrame.Kernel.Serialization { }
namespace uFrame.Serialization { }
namespace uFrame.Logging { }

namespace uFrame.Attributes
{
    public class UFGroup : Attribute
    {
        public UFGroup(string name) { }
    }

    public class UFToggleGroup : Attribute
    {
        public UFToggleGroup(string name) { }
    }
}

namespace uFrame.IOC
{
    public class InjectAttribute : Attribute { }

    /// <summary>Instances registered by type; Inject fills a target's [Inject] properties from them.</summary>
    public class UFrameContainer
    {
        readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public void Register(Type type, object instance) => _instances[type] = instance;

        public void Inject(object target)
        {
            foreach (var property in target.GetType().GetProperties().Where(p => Attribute.IsDefined(p, typeof(InjectAttribute))))
            {
                if (_instances.TryGetValue(property.PropertyType, out var instance)) property.SetValue(target, instance);
            }
        }
    }
}
