/*
 * Base for view models that keep two separate command binding lists, global and local, which
 * derived classes fill through the protected Add methods and which views merge into or strip from
 * their own CommandBindingCollection. It also raises CanExecuteChanged for commands that implement
 * IRaiseCanExecuteChanged, moving the call onto the Dispatcher when it is made off that thread,
 * and exposes IsFrozen and FocusProperty as change-notifying properties. A single ISystemUIHandler
 * is shared by all instances through a static field, assigned via SystemUIHandlerStatic and read
 * per instance through SystemUIHandler.
 */
#region

using System;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Windows.Input;

#endregion

namespace Renmevik.ViewModel
{
    ///<summary>
    ///A base view model managing global and local command bindings
    ///</summary>
    public abstract class ViewModelBase : BindableObject, ISystemUIHandlerClient, ICommandBinding, IViewModelBase, IFreezableViewModel, IFocusableViewModel
    {
        private CommandBindingCollection m_globalCommandBindings;
        private CommandBindingCollection m_localCommandBindings;
        /// <summary>
        /// Static, so every instance and subclass sees the same handler; an assignment through
        /// SystemUIHandlerStatic affects all view models at once, and the value is null until
        /// something assigns it.
        /// </summary>
        private static ISystemUIHandler m_systemUIHandler;

        private bool m_isFrozen;
        ///<summary>
        ///Initialize a new instance of the ViewModelBase class.
        ///</summary>
        protected ViewModelBase()
        {
            m_isFrozen = false;
            m_globalCommandBindings = new CommandBindingCollection();
            m_localCommandBindings = new CommandBindingCollection();
        }

        public static ISystemUIHandler SystemUIHandlerStatic
        {
            get { return m_systemUIHandler; }

            set { m_systemUIHandler = value; }
        }


        #region ICommandBinding Members

        /// <summary>
        /// The bindings held here are added to the target, so RemoveGlobalCommandsFrom can later
        /// find and remove the same objects; a null target is ignored.
        /// </summary>
        public void AddGlobalCommandsTo(CommandBindingCollection context)
        {
            if (context != null)
            {
                context.AddRange(m_globalCommandBindings);
            }
        }

        /// <summary>
        /// Undoes AddGlobalCommandsTo by removing this view model's global bindings from the target
        /// one at a time; a null target is ignored.
        /// </summary>
        public void RemoveGlobalCommandsFrom(CommandBindingCollection context)
        {
            if (context != null)
            {
                foreach (CommandBinding commandBinding in m_globalCommandBindings)
                {
                    context.Remove(commandBinding);
                }
            }
        }

        /// <summary>
        /// Works like AddGlobalCommandsTo but on the local list, so a view can register the two
        /// lists on different elements.
        /// </summary>
        public void AddLocalCommandsTo(CommandBindingCollection context)
        {
            if (context != null)
            {
                context.AddRange(m_localCommandBindings);
            }
        }

        public void RemoveLocalCommandsFrom(CommandBindingCollection context)
        {
            if (context != null)
            {
                foreach (CommandBinding commandBinding in m_localCommandBindings)
                {
                    context.Remove(commandBinding);
                }
            }
        }

        #endregion

        /// <summary>
        /// Walks both lists and passes each bound command to RaiseCanExecuteChanged, so commands
        /// that do not implement IRaiseCanExecuteChanged are skipped; a command bound in both lists
        /// is raised twice.
        /// </summary>
        public void RaiseAllCanExecuteChanged()
        {
            foreach (CommandBinding commandBinding in m_globalCommandBindings)
            {
                RaiseCanExecuteChanged(commandBinding.Command);
            }
            foreach (CommandBinding commandBinding in m_localCommandBindings)
            {
                RaiseCanExecuteChanged(commandBinding.Command);
            }
        }

        /// <summary>
        /// Builds a CommandBinding from the command and its two handlers and stores it in the
        /// global list; it has no effect on a view until the view pulls it in through
        /// AddGlobalCommandsTo.
        /// </summary>
        protected void AddGlobalCommandBinding(ICommand command, ExecutedRoutedEventHandler executed,
            CanExecuteRoutedEventHandler canExecute)
        {
            var commandBinding = new CommandBinding(command, executed, canExecute);
            AddGlobalCommandBinding(commandBinding);
        }

        protected void AddLocalCommandBinding(ICommand command, ExecutedRoutedEventHandler executed,
                CanExecuteRoutedEventHandler canExecute)
        {
            var commandBinding = new CommandBinding(command, executed, canExecute);
            AddLocalCommandBinding(commandBinding);
        }

        protected void AddGlobalCommandBinding(CommandBinding commandBinding)
        {
            m_globalCommandBindings.Add(commandBinding);
        }

        protected void AddLocalCommandBinding(CommandBinding commandBinding)
        {
            m_localCommandBindings.Add(commandBinding);
        }

        /// <summary>
        /// Copies another view model's current global bindings into this one's global list, so a
        /// view that later takes this view model's bindings also gets the other's; bindings added
        /// to the other view model afterwards are not picked up. The argument must implement
        /// ICommandBinding, otherwise the cast throws InvalidCastException, and a null argument
        /// ends in a NullReferenceException.
        /// </summary>
        protected void AddGlobalCommandBindings(object otherViewModel)
        {
            ((ICommandBinding) otherViewModel).AddGlobalCommandsTo(m_globalCommandBindings);
        }

        /// <summary>
        /// Local counterpart of AddGlobalCommandBindings, with the same copy-at-call-time behavior
        /// and the same cast requirement.
        /// </summary>
        protected void AddLocalCommandBindings(object otherViewModel)
        {
            ((ICommandBinding) otherViewModel).AddLocalCommandsTo(m_localCommandBindings);
        }

        /// <summary>
        /// Raises inline when the caller already has Dispatcher access, and queues the call
        /// otherwise.
        /// </summary>
        protected void RaiseCanExecuteChanged(ICommand command)
        {
            RaiseCanExecuteChanged(command, false);
        }

        /// <summary>
        /// Only commands implementing IRaiseCanExecuteChanged are notified; other commands are
        /// ignored. With a Dispatcher, the event is raised inline when the caller is on its thread
        /// and forceBeginInvoke is false; with forceBeginInvoke true, or from another thread, it is
        /// queued with BeginInvoke and runs later on the dispatcher thread. Without a Dispatcher it
        /// runs inline on the caller's thread.
        /// </summary>
        protected void RaiseCanExecuteChanged(ICommand command, bool forceBeginInvoke)
        {
            var cmd = command as IRaiseCanExecuteChanged;
            if (cmd != null)
            {
                var dispatcher = Dispatcher;
                if (dispatcher != null)
                {
                    // For example, a call from a background thread gets false from CheckAccess, so
                    // the event is queued instead of being raised on that thread.
                    if (!forceBeginInvoke && dispatcher.CheckAccess())
                    {
                        cmd.RaiseCanExecuteChanged();
                    }
                    else
                    {
                        dispatcher.BeginInvoke(new Action(cmd.RaiseCanExecuteChanged));
                    }
                }
                else
                {
                    cmd.RaiseCanExecuteChanged();
                }
            }
        }

        #region ISystemUIHandlerClient Members

        /// <summary>
        /// Instance view of the shared static handler; having no setter, it changes only through
        /// SystemUIHandlerStatic.
        /// </summary>
        public ISystemUIHandler SystemUIHandler
        {
            get { return m_systemUIHandler; }
        }

        #endregion

        #region IViewModelBase Members

        /// <summary>
        /// Public entry points for code that holds only an IViewModelBase; RaiseCanExecuteChangedEx
        /// reaches the protected RaiseCanExecuteChanged without forcing BeginInvoke.
        /// </summary>
        public void RaisePropertyChangedEx(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        public void RaiseCanExecuteChangedEx(ICommand command)
        {
            RaiseCanExecuteChanged(command);
        }


        #endregion

        #region IFreezableViewModel Members

        /// <summary>
        /// Subclasses may override it; the setter raises IsFrozen on every assignment, even when
        /// the value is unchanged.
        /// </summary>
        public virtual bool IsFrozen
        {
            get { return m_isFrozen; }
            set
            {
                m_isFrozen = value;
                RaisePropertyChanged("IsFrozen");
            }
        }

        #endregion

        #region IFocusableViewModel Members

        private string m_focusProperty;
        public string FocusProperty
        {
            get { return m_focusProperty; }
            // Raises a change on every assignment, even of the same string, so assigning the same
            // name twice notifies listeners twice.
            set
            {
                m_focusProperty = value;
                RaisePropertyChanged("FocusProperty");
            }
        }

        #endregion
    }
}
