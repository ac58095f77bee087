// Stands in for Xamarin.GooglePlayServices.Base/Tasks (Android.Gms.Common.GoogleApiAvailability and
// ConnectionResult, Android.Gms.Tasks.Task, and Android.Gms.Extensions' awaiter for it), called members
// only. Play services are missing here: availability answers ServiceMissing.
using System;
using System.Runtime.CompilerServices;

namespace Android.Gms.Common
{
    public static partial class ConnectionResult
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
    }

    public partial class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Android.Content.Context context)
        {
            return ConnectionResult.ServiceMissing;
        }
    }
}

namespace Android.Gms.Tasks
{
    public partial class Task : Java.Lang.Object
    {
        public Task(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
        public Java.Lang.Object Result { get; set; }
    }
}

namespace Android.Gms.Extensions
{
    public static partial class TasksExtensions
    {
        /// <summary>
        /// The awaiter completes at once from the task's current exception or result, whereas
        /// Android's extension waits for the task to finish.
        /// </summary>
        public static TaskAwaiter<Java.Lang.Object> GetAwaiter(this Android.Gms.Tasks.Task task)
        {
            var source = new System.Threading.Tasks.TaskCompletionSource<Java.Lang.Object>();
            if (task.Exception != null)
                source.SetException(task.Exception);
            else
                source.SetResult(task.Result);
            return source.Task.GetAwaiter();
        }
    }
}
