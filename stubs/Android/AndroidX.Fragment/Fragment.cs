// Stands in for AndroidX.Fragment.App (Xamarin.AndroidX.Fragment): FragmentActivity with its
// SupportFragmentManager, Fragment, DialogFragment, FragmentManager and FragmentTransaction. A
// committed transaction adds, detaches and attaches fragments by tag; an attached fragment gets its
// view from OnCreateView and OnViewCreated. The life-cycle calls come from the caller.
using System;
using System.Collections.Generic;

namespace AndroidX.Fragment.App
{
    public partial class FragmentActivity : Android.App.Activity
    {
        private readonly FragmentManager m_supportFragmentManager;

        public FragmentActivity()
        {
            m_supportFragmentManager = new FragmentManager(this);
        }

        protected FragmentActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            m_supportFragmentManager = new FragmentManager(this);
        }

        public FragmentManager SupportFragmentManager
        {
            get { return m_supportFragmentManager; }
        }
    }

    public partial class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; internal set; }

        public string Tag { get; internal set; }

        public bool IsDetached { get; internal set; }

        public Android.Views.View View { get; internal set; }

        public Android.Content.Res.Resources Resources
        {
            get { return Activity.Resources; }
        }

        public virtual Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            return null;
        }

        public virtual void OnViewCreated(Android.Views.View view, Android.OS.Bundle savedInstanceState)
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }
    }

    public partial class DialogFragment : Fragment
    {
        public Android.App.Dialog Dialog { get; private set; }

        public virtual Android.App.Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState)
        {
            return new Android.App.Dialog(Activity);
        }
    }

    public partial class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity m_activity;
        private readonly List<Fragment> m_fragments = new List<Fragment>();

        internal FragmentManager(FragmentActivity activity)
        {
            m_activity = activity;
        }

        public IList<Fragment> Fragments
        {
            get { return m_fragments; }
        }

        public Fragment FindFragmentByTag(string tag)
        {
            return m_fragments.Find(f => f.Tag == tag);
        }

        public FragmentTransaction BeginTransaction()
        {
            return new FragmentTransaction(this);
        }

        internal void DoAdd(Fragment fragment, string tag)
        {
            fragment.Activity = m_activity;
            fragment.Tag = tag;
            m_fragments.Add(fragment);
            CreateView(fragment);
        }

        internal void DoDetach(Fragment fragment)
        {
            fragment.IsDetached = true;
            fragment.View = null;
        }

        internal void DoAttach(Fragment fragment)
        {
            if (fragment.IsDetached)
            {
                fragment.IsDetached = false;
                CreateView(fragment);
            }
        }

        private void CreateView(Fragment fragment)
        {
            Android.Views.View view = fragment.OnCreateView(m_activity.LayoutInflater, null, null);
            fragment.View = view;
            if (view != null)
                fragment.OnViewCreated(view, null);
        }
    }

    public partial class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager m_manager;
        private readonly List<Action> m_operations = new List<Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            m_manager = manager;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            // The container id is dropped, unlike AndroidX, which puts the fragment's view in that
            // container; OnCreateView gets a null container here.
            m_operations.Add(() => m_manager.DoAdd(fragment, tag));
            return this;
        }

        public FragmentTransaction Detach(Fragment fragment)
        {
            m_operations.Add(() => m_manager.DoDetach(fragment));
            return this;
        }

        public FragmentTransaction Attach(Fragment fragment)
        {
            m_operations.Add(() => m_manager.DoAttach(fragment));
            return this;
        }

        public int Commit()
        {
            // Operations run at once, in call order, and 0 is returned, unlike AndroidX, which
            // schedules the commit on the main thread and returns a back-stack id or a negative
            // number.
            foreach (Action operation in m_operations)
                operation();
            m_operations.Clear();
            return 0;
        }
    }
}
