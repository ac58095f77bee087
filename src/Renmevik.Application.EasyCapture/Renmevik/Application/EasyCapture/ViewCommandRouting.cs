using Android.Views;
using Renmevik.Windows.Input;
using System.Windows;
using System.Windows.Input;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// Command routing from a view: a command executed on a view reaches the nearest
    /// ICommandBindingSource up the view's parents that holds a binding for it.
    /// </summary>
    public static class ViewCommandRouting
    {
        /// <summary>
        /// Runs the handler of the first binding for the command found from the target up its
        /// parents, as WPF's routing does on an element whose CommandBindings hold that binding;
        /// nothing happens when no parent holds one.
        /// </summary>
        public static void Execute(this System.Windows.Input.RoutedCommand command, object parameter, View target)
        {
            for (View view = target; view != null; view = view.Parent as View)
            {
                CommandBinding binding = (view as ICommandBindingSource)?.FindBinding(command);
                if (binding != null)
                {
                    var bindingElement = new UIElement();
                    bindingElement.CommandBindings.Add(binding);
                    command.Execute(parameter, bindingElement);
                    return;
                }
            }
        }
    }
}
