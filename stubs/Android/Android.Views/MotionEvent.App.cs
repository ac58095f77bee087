// Stands in for Android.Views.MotionEvent's pointer index and event time (Mono.Android).
namespace Android.Views
{
    public sealed partial class MotionEvent
    {
        public int ActionIndex { get; private set; }

        public long EventTime { get; private set; }
    }
}
