// Stands in for AndroidX.Lifecycle (Xamarin.AndroidX.Lifecycle: ProcessLifecycleOwner, Lifecycle,
// ILifecycleObserver, and the OnResume/OnPause event attributes of Lifecycle.Event): the
// foreground/background state of the whole app. The observers are kept; as no Android process runs
// here, the app never changes state and no event is delivered.
using System;
using System.Collections.Generic;

namespace AndroidX.Lifecycle
{
    public interface ILifecycleObserver
    {
    }

    public class Lifecycle : Java.Lang.Object
    {
        private readonly List<ILifecycleObserver> m_observers = new List<ILifecycleObserver>();

        public void AddObserver(ILifecycleObserver observer)
        {
            lock (m_observers)
            {
                if (!m_observers.Contains(observer))
                    m_observers.Add(observer);
            }
        }

        public void RemoveObserver(ILifecycleObserver observer)
        {
            lock (m_observers)
            {
                m_observers.Remove(observer);
            }
        }

        public sealed class Event : Java.Lang.Object
        {
            private Event()
            {
            }

            [AttributeUsage(AttributeTargets.Method)]
            public sealed class OnResumeAttribute : Attribute
            {
            }

            [AttributeUsage(AttributeTargets.Method)]
            public sealed class OnPauseAttribute : Attribute
            {
            }
        }
    }

    public sealed class ProcessLifecycleOwner : Java.Lang.Object
    {
        private static readonly ProcessLifecycleOwner s_instance = new ProcessLifecycleOwner();

        private readonly Lifecycle m_lifecycle = new Lifecycle();

        private ProcessLifecycleOwner()
        {
        }

        public static ProcessLifecycleOwner Get()
        {
            return s_instance;
        }

        public Lifecycle Lifecycle
        {
            get { return m_lifecycle; }
        }
    }
}
