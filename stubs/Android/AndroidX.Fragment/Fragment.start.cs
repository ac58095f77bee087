// Stands in for more of AndroidX.Fragment.App (Xamarin.AndroidX.Fragment): a fragment's context and
// StartActivity, a dialog fragment's Cancelable, lookup by container id, and the transaction's Add
// without tag, Replace and SetCustomAnimations (animations are not played here).
using System;
using System.Collections.Generic;

namespace AndroidX.Fragment.App
{
    public partial class Fragment
    {
        internal int ContainerViewId { get; set; }

    }

    public partial class FragmentManager
    {

        internal void DoReplace(int containerViewId, Fragment fragment)
        {
            m_fragments.RemoveAll(f => f.ContainerViewId == containerViewId);
            DoAdd(fragment, null);
            fragment.ContainerViewId = containerViewId;
        }
    }

    public partial class FragmentTransaction
    {

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            m_operations.Add(() => m_manager.DoReplace(containerViewId, fragment));
            return this;
        }

        public FragmentTransaction SetCustomAnimations(int enter, int exit)
        {
            return this;
        }
    }
}
