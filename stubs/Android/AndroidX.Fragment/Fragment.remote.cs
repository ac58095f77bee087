// Stands in for AndroidX.Fragment.App.Fragment's JNI constructor, options-menu flag, hidden state and
// container id, and FragmentManager.FindFragmentById / FragmentTransaction.Add(int, Fragment), Show
// and Hide (Xamarin.AndroidX.Fragment): kept as values.
using System;

namespace AndroidX.Fragment.App
{
    public partial class Fragment
    {

        public bool IsHidden { get; internal set; }

        public int Id { get; internal set; }

    }

    public partial class FragmentTransaction
    {

        public FragmentTransaction Show(Fragment fragment)
        {
            m_operations.Add(() => fragment.IsHidden = false);
            return this;
        }

        public FragmentTransaction Hide(Fragment fragment)
        {
            m_operations.Add(() => fragment.IsHidden = true);
            return this;
        }
    }
}
