// Stands in for more of AndroidX.Fragment.App.Fragment, DialogFragment, FragmentManager and
// FragmentTransaction (Xamarin.AndroidX.Fragment): the (IntPtr, JniHandleOwnership) constructors, the
// arguments bundle, the options-menu flag, the context, starting activities through the host, fragments
// added to a container id and found by it, and a dialog fragment shown (its OnCreateDialog called) and
// dismissed (its OnDismiss called).
// Stands in for more of AndroidX.Fragment.App (Xamarin.AndroidX.Fragment): the fragments' constructors (the
// JNI one included), Context, HasOptionsMenu and StartActivity through the host activity, DialogFragment.Show,
// FragmentManager.FindFragmentById and FragmentTransaction.Add/Replace by container.
// Stands in for AndroidX.Fragment.App.Fragment's JNI constructor, options-menu flag, hidden state and
// container id, and FragmentManager.FindFragmentById / FragmentTransaction.Add(int, Fragment), Show
// and Hide (Xamarin.AndroidX.Fragment): kept as values.
// Stands in for more of AndroidX.Fragment.App (Xamarin.AndroidX.Fragment): a fragment's context and
// StartActivity, a dialog fragment's Cancelable, lookup by container id, and the transaction's Add
// without tag, Replace and SetCustomAnimations (animations are not played here).
using System.Collections.Generic;
using System;

namespace AndroidX.Fragment.App
{
    public partial class Fragment
    {
        public Fragment()
        {
        }

        protected Fragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        public Android.OS.Bundle Arguments { get; set; }

        public bool HasOptionsMenu { get; set; }

        public Android.Content.Context Context
        {
            get { return Activity; }
        }

        public bool IsAdded
        {
            get { return Activity != null; }
        }

        public void SetHasOptionsMenu(bool hasMenu)
        {
            HasOptionsMenu = hasMenu;
        }

        public void StartActivity(Android.Content.Intent intent)
        {
            Activity.StartActivity(intent);
        }

        public void StartActivityForResult(Android.Content.Intent intent, int requestCode)
        {
            Activity.StartActivityForResult(intent, requestCode);
        }
    }

    public partial class DialogFragment
    {
        public DialogFragment()
        {
        }

        protected DialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public bool Cancelable { get; set; } = true;

        public bool ShowsDialog { get; set; } = true;

        public virtual void Show(FragmentManager manager, string tag)
        {
            manager.BeginTransaction().Add(this, tag).Commit();
            Dialog = OnCreateDialog(null);
            if (Dialog != null)
            {
                Dialog.SetCancelable(Cancelable);
                Dialog.Show();
            }
        }

        public virtual int Show(FragmentTransaction transaction, string tag)
        {
            int result = transaction.Add(this, tag).Commit();
            Dialog = OnCreateDialog(null);
            if (Dialog != null)
            {
                Dialog.SetCancelable(Cancelable);
                Dialog.Show();
            }
            return result;
        }

        public virtual void Dismiss()
        {
            if (Dialog != null)
            {
                Dialog.Dismiss();
                OnDismiss(Dialog);
            }
        }

        public virtual void DismissAllowingStateLoss()
        {
            Dismiss();
        }
    }

    public partial class FragmentManager
    {
        private readonly Dictionary<Fragment, int> m_containerIds = new Dictionary<Fragment, int>();

        public Fragment FindFragmentById(int id)
        {
            foreach (var pair in m_containerIds)
            {
                if (pair.Value == id)
                    return pair.Key;
            }
            return null;
        }

        internal void SetContainerId(Fragment fragment, int containerViewId)
        {
            m_containerIds[fragment] = containerViewId;
        }
    }

    public partial class FragmentTransaction
    {
        public FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            m_operations.Add(() =>
            {
                m_manager.DoAdd(fragment, null);
                m_manager.SetContainerId(fragment, containerViewId);
            });
            return this;
        }

        public FragmentTransaction Add(Fragment fragment, string tag)
        {
            m_operations.Add(() => m_manager.DoAdd(fragment, tag));
            return this;
        }
    }
}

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
