// Stands in for Android.Views.View's touch, draw and over-scroll hooks and Android.Views.MenuInflater
// (Mono.Android). Nothing is drawn or scrolled here: the caller calls the hooks.
namespace Android.Views
{
    public partial class View
    {
        public virtual bool OnTouchEvent(MotionEvent e) { return false; }
        public virtual bool DispatchTouchEvent(MotionEvent e) { return OnTouchEvent(e); }
        public virtual void Draw(Android.Graphics.Canvas canvas) { OnDraw(canvas); DispatchDraw(canvas); }
        protected virtual void DispatchDraw(Android.Graphics.Canvas canvas) { }
        protected virtual void OnOverScrolled(int scrollX, int scrollY, bool clampedX, bool clampedY) { }

        protected virtual bool OverScrollBy(int deltaX, int deltaY, int scrollX, int scrollY, int scrollRangeX, int scrollRangeY, int maxOverScrollX, int maxOverScrollY, bool isTouchEvent)
        {
            OnOverScrolled(scrollX + deltaX, scrollY + deltaY, false, false);
            return false;
        }
    }

    public partial class MenuInflater : Java.Lang.Object
    {
        public void Inflate(int menuRes, IMenu menu) { }
    }
}
