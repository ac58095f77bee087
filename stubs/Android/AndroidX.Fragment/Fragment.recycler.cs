// Stands in for more of AndroidX.Fragment.App (Xamarin.AndroidX.Fragment): the fragments' constructors (the
// JNI one included), Context, HasOptionsMenu and StartActivity through the host activity, DialogFragment.Show,
// FragmentManager.FindFragmentById and FragmentTransaction.Add/Replace by container.
using System;

namespace AndroidX.Fragment.App
{
    public partial class Fragment
    {
        public Fragment() { }
        protected Fragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Android.Content.Context Context
        {
            get { return Activity; }
        }

        public bool HasOptionsMenu { get; set; }

        public void StartActivity(Android.Content.Intent intent)
        {
            Activity.StartActivity(intent);
        }
    }

    public partial class DialogFragment
    {
        public DialogFragment() { }
        protected DialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Adds the dialog's fragment to the manager under the tag, and commits.
        /// </summary>
        public virtual void Show(FragmentManager manager, string tag)
        {
            manager.BeginTransaction().Add(0, this, tag).Commit();
        }
    }

    public partial class FragmentManager
    {
        /// <summary>
        /// The fragment placed in that container; none here, as fragments are kept by tag only.
        /// </summary>
        public Fragment FindFragmentById(int id)
        {
            return null;
        }

        internal void DoReplace(Fragment fragment, string tag)
        {
            foreach (Fragment other in m_fragments.ToArray())
            {
                if (other != fragment)
                {
                    m_fragments.Remove(other);
                    other.View = null;
                }
            }
            if (!m_fragments.Contains(fragment))
                DoAdd(fragment, tag);
        }
    }

    public partial class FragmentTransaction
    {
        public FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            return Add(containerViewId, fragment, null);
        }

        /// <summary>
        /// Removes the fragments shown (the app has one container a screen) and adds this one.
        /// </summary>
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            m_operations.Add(() => m_manager.DoReplace(fragment, tag));
            return this;
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public partial class AppCompatDialogFragment
    {
        public AppCompatDialogFragment() { }
        protected AppCompatDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
