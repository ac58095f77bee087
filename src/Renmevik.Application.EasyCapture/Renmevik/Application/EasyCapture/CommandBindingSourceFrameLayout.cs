using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Renmevik.Windows.Input;
using System;
using System.Windows.Input;

namespace Renmevik.Application.EasyCapture
{
    // Used to fake ICommandBindingSource support, as the classic android
    // LinearLayout with RelativeLayout children break the Commmand routing mechanism

    // See Documentation : http://msdn.microsoft.com/en-us/library/ms752288.aspx

    // This control's XAML implementation must only contain the content of the WCF CommandBindingSource tag
    // The bindings tag serves no purpose
    public class CommandBindingSourceFrameLayout : Android.Widget.FrameLayout,  ICommandBindingSource
    {
        // Set from XAML
        public System.Windows.Input.CommandBindingCollection CommandBindings = new CommandBindingCollection();

        public CommandBindingSourceFrameLayout(Context context) : base(context)
        {
        }

        public CommandBindingSourceFrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CommandBindingSourceFrameLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected CommandBindingSourceFrameLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // ICommandBindingSource interface / bindings routing support 
        public System.Windows.Input.CommandBinding FindBinding(System.Windows.Input.ICommand command)
        {
            // Called by the command routing to find the binding for a command on this layout.
            return System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<System.Windows.Input.CommandBinding>(CommandBindings), b => b.Command == command);
        }

        // Needs to be called from the ViewController of the view, once the non-serialized
        // ICommandBindingListProvider is defined.
        public void BindCommands(ICommandBinding commandBindingListProvider)
        {
            // A null provider leaves the bindings unchanged.
            if (commandBindingListProvider != null)
            {
                // Global commands are added before local ones, and removal follows the same order.
                commandBindingListProvider.AddGlobalCommandsTo(CommandBindings);
                commandBindingListProvider.AddLocalCommandsTo(CommandBindings);
            }
        }

        // For symmetry...
        public void UnBindCommands(ICommandBinding commandBindingListProvider)
        {
            if (commandBindingListProvider != null)
            {
                commandBindingListProvider.RemoveGlobalCommandsFrom(CommandBindings);
                commandBindingListProvider.RemoveLocalCommandsFrom(CommandBindings);
            }
        }
    }
}
