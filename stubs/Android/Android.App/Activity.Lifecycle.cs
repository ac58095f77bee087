// Stands in for the life cycle of Android.App.Activity (Mono.Android): OnCreate, OnResume, OnPause,
// OnDestroy, back and results are called by the caller (there is no system here); content view,
// orientation, title and finishing are kept as values.
using System;

namespace Android.App
{
    public partial class Activity
    {
        private Application m_application = new Application();

        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        public Application Application
        {
            get { return m_application; }
            set { m_application = value; }
        }

        public Android.Views.LayoutInflater LayoutInflater
        {
            get { return new Android.Views.LayoutInflater(this); }
        }

        public string Title { get; set; }

        public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }

        public int ContentViewId { get; private set; }

        public bool FinishOnTouchOutside { get; private set; }

        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
        {
        }

        public virtual void SetContentView(int layoutResId)
        {
            ContentViewId = layoutResId;
        }

        public void SetFinishOnTouchOutside(bool finish)
        {
            FinishOnTouchOutside = finish;
        }

        public virtual void Finish()
        {
            IsFinishing = true;
        }
    }
}

namespace Android.App
{
    public partial class Activity
    {
        /// <summary>
        /// The activity's window manager for Context.WindowService; the other services as for
        /// any context.
        /// </summary>
        public override Java.Lang.Object GetSystemService(string name)
        {
            if (name == WindowService)
                return (Java.Lang.Object)WindowManager;
            return base.GetSystemService(name);
        }
    }
}
