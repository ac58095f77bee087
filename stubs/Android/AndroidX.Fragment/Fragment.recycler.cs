// Stands in for more of AndroidX.Fragment.App (Xamarin.AndroidX.Fragment): the fragments' constructors (the
// JNI one included), Context, HasOptionsMenu and StartActivity through the host activity, DialogFragment.Show,
// FragmentManager.FindFragmentById and FragmentTransaction.Add/Replace by container.
using System;

namespace AndroidX.Fragment.App
{

    public partial class FragmentManager
    {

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
