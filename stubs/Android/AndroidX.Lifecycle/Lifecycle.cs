// Stands in for AndroidX.Lifecycle (Xamarin.AndroidX.Lifecycle: ProcessLifecycleOwner, Lifecycle,
// ILifecycleObserver, and the OnResume/OnPause event attributes of Lifecycle.Event): the
// foreground/background state of the whole app. The observers are kept; as no Android process runs
// here, the app never changes state and no event is delivered.
using System;
using System.Collections.Generic;

namespace AndroidX.Lifecycle
{
    public partial interface ILifecycleObserver
    {
    }

    public partial class Lifecycle : Java.Lang.Object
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

        public sealed partial class Event : Java.Lang.Object
        {
            private Event()
            {
            }

            [AttributeUsage(AttributeTargets.Method)]
            public sealed partial class OnResumeAttribute : Attribute
            {
            }

            [AttributeUsage(AttributeTargets.Method)]
            public sealed partial class OnPauseAttribute : Attribute
            {
            }
        }
    }

    public sealed partial class ProcessLifecycleOwner : Java.Lang.Object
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
