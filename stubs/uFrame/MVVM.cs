// Replacement for the uFrame framework's MVVM layer (uFrame.MVVM), written from the project's callers:
// view models, commands, signals that publish commands on the event aggregator, observable properties,
// views, and the bindings between them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using UnityEngine;
using UnityEngine.UI;
using uFrame.Kernel;

namespace uFrame.MVVM
{
    public class ViewModel { }

    public class ViewModelCommand
    {
        public ViewModel Sender { get; set; }
    }

    /// <summary>A view model's command: OnNext publishes it, and services handle it with OnEvent.</summary>
    public class Signal<T> where T : ViewModelCommand
    {
        public void OnNext(T command) => uFrameKernel.EventAggregator.Publish(command);
    }

    /// <summary>A property: a subscriber gets the current value at once, then each change.</summary>
    public class P<T> : IObservable<T>
    {
        readonly BehaviorSubject<T> _value = new BehaviorSubject<T>(default(T));

        public T Value
        {
            get { return _value.Value; }
            set { if (!EqualityComparer<T>.Default.Equals(_value.Value, value)) _value.OnNext(value); }
        }

        public IDisposable Subscribe(IObserver<T> observer) => _value.Subscribe(observer);
    }

    public class ViewBase : uFrameComponent
    {
        internal readonly List<IDisposable> Bindings = new List<IDisposable>();
        public ViewModel ViewModelObject { get; set; }

        public virtual Type ViewModelType => typeof(ViewModel);
        public virtual string DefaultIdentifier => ViewModelType.Name;
        protected virtual void InitializeViewModel(ViewModel model) { }
        public virtual void Bind() { }

        /// <summary>A view handed no view model creates one of ViewModelType, seeded from the inspector values.</summary>
        internal ViewModel EnsureViewModel()
        {
            if (ViewModelObject == null)
            {
                ViewModelObject = (ViewModel)Activator.CreateInstance(ViewModelType);
                InitializeViewModel(ViewModelObject);
            }
            return ViewModelObject;
        }

        public override void KernelLoaded()
        {
            base.KernelLoaded();
            EnsureViewModel();
            Bind();
        }

        /// <summary>Clones the Resources prefab named after the view model's type less "Model".</summary>
        public ViewBase InstantiateView(ViewModel model)
        {
            var name = model.GetType().Name;
            return InstantiateView(Resources.Load<GameObject>(name.Remove(name.Length - "Model".Length)), model);
        }

        public ViewBase InstantiateView(GameObject prefab, ViewModel model)
        {
            var view = GameObject.Instantiate(prefab, transform).GetComponent<ViewBase>();
            view.ViewModelObject = model;
            return view;
        }

        void OnDestroy() => Bindings.ForEach(binding => binding.Dispose());
    }
}

namespace uFrame.MVVM.Bindings
{
    public static class ViewBindings
    {
        static IDisposable Keep(ViewBase view, IDisposable binding)
        {
            view.Bindings.Add(binding);
            return binding;
        }

        public static IDisposable BindProperty<T>(this ViewBase view, IObservable<T> property, Action<T> changed) => Keep(view, property.Subscribe(changed));

        /// <summary>A click sends a new command whose Sender is the view's view model.</summary>
        public static IDisposable BindButtonToCommand<T>(this ViewBase view, Button button, Signal<T> command) where T : ViewModelCommand, new()
        {
            Action click = () => command.OnNext(new T { Sender = view.ViewModelObject });
            button.onClick.AddListener(click);
            return Keep(view, Disposable.Create(() => button.onClick.RemoveListener(click)));
        }

        public static IDisposable DisposeWith(this IDisposable disposable, GameObject gameObject) => Keep(gameObject.GetComponent<ViewBase>(), disposable);

        /// <summary>
        /// Keeps one child view a item under parent (the view when null) in step with the collection; with
        /// viewFirst, the views already under parent put their view models into the collection instead.
        /// </summary>
        public static IDisposable BindToViewCollection<T>(this ViewBase view, ObservableCollection<T> collection, Func<ViewModel, ViewBase> createView, Action<ViewBase> added, Action<ViewBase> removed, Transform parent, bool viewFirst) where T : ViewModel
        {
            parent = parent ?? view.transform;
            var existing = viewFirst ? parent.children.Select(c => c.GetComponent<ViewBase>()).Where(v => v != null).ToList() : new List<ViewBase>();
            var views = new List<ViewBase>();
            Func<ViewModel, ViewBase> create = model =>
            {
                var child = createView(model);
                if (child != null)
                {
                    child.transform.SetParent(parent);
                    added(child);
                }
                return child;
            };
            Action<int> remove = index =>
            {
                var child = views[index];
                views.RemoveAt(index);
                if (child == null) return;
                removed(child);
                GameObject.Destroy(child.gameObject);
            };
            views.AddRange(collection.Select(model => create(model)).ToList());
            foreach (var child in existing)
            {
                collection.Add((T)child.EnsureViewModel());
                views.Add(child);
            }
            NotifyCollectionChangedEventHandler changed = (sender, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Reset) while (views.Count > 0) remove(0);
                for (var i = 0; e.OldItems != null && i < e.OldItems.Count; i++) remove(e.OldStartingIndex);
                for (var i = 0; e.NewItems != null && i < e.NewItems.Count; i++) views.Insert(e.NewStartingIndex + i, create((ViewModel)e.NewItems[i]));
            };
            collection.CollectionChanged += changed;
            return Keep(view, Disposable.Create(() => collection.CollectionChanged -= changed));
        }
    }
}
