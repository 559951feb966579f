// Shim for UniRx over System.Reactive: only what the project's scripts call, handed on to System.Reactive.
using System;
using System.Collections;
using System.Reactive;
using System.Reactive.Disposables;
using UnityEngine;

namespace UniRx
{
    public static class Observable
    {
        /// <summary>Runs the coroutine on the player, then sends one Unit and completes.</summary>
        public static IObservable<Unit> FromCoroutine(Func<IEnumerator> coroutine)
        {
            return System.Reactive.Linq.Observable.Create<Unit>(observer =>
            {
                Player.StartCoroutine(null, Run(coroutine(), observer));
                return Disposable.Empty;
            });
        }

        static IEnumerator Run(IEnumerator coroutine, IObserver<Unit> observer)
        {
            yield return coroutine;
            observer.OnNext(Unit.Default);
            observer.OnCompleted();
        }

        public static IObservable<T> Take<T>(this IObservable<T> source, int count)
        {
            return System.Reactive.Linq.Observable.Take(source, count);
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return System.Reactive.Linq.Observable.Where(source, predicate);
        }
    }
}

namespace UniRx.Operators
{
}
