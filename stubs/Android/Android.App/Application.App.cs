// Stands in for Android.App.Application's life-cycle callbacks and Android.Content.TrimMemory
// (Mono.Android): the system that would call them does not run here.
namespace Android.App
{
    public partial class Application
    {
        public virtual void OnCreate()
        {
        }

        public virtual void OnTerminate()
        {
        }

        public virtual void OnTrimMemory([Android.Runtime.GeneratedEnum] Android.Content.TrimMemory level)
        {
        }
    }
}

namespace Android.Content
{
    public enum TrimMemory
    {
        Complete = 80,
        Moderate = 60,
        Background = 40,
        UiHidden = 20,
        RunningCritical = 15,
        RunningLow = 10,
        RunningModerate = 5,
    }
}
