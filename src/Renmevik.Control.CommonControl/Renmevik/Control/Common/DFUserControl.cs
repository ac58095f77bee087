using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.ViewModel;
using Renmevik.Windows.Input;

#pragma warning disable DF0010 // Marshaling for background thread should be checked
#pragma warning disable DF0022 // System UI Resource Handler usage

namespace Renmevik.Control.Common
{
    /// <summary>
    /// User control for Renmevik applications.
    /// Contains 3 methods for initialization: Init, SetDataContext and
    /// and InitFromCommandBinding.
    /// (1) If the instance does not define any CommandBindings,
    /// Init can be used
    /// (2) If the instance defines CommandBindings AND the same instance is not used
    /// Init method has to be used
    /// (3) In the case of (2), empty call to SetDataContext can be called to
    /// set the DataContext after call to Init.
    /// (4) InitFromCommandBinding must be called from the derived class OnLoaded method, after the base OnLoaded was called.
    /// </summary>
    public class DFUserControl : UserControl
    {
        /// <summary>
        /// Shared by every instance; set once through SystemUIHandlerStatic before controls read
        /// SystemUIHandler.
        /// </summary>
        private static ISystemUIHandler g_systemUIHandler;
        private CommandBindingCollection m_globalCommandBindings;
        private object m_dataContext;
        private bool m_isInitializedFromDerivedLoaded = false;
        private ICommandBinding m_derivedCommandBinding;
        private bool m_commandsAreBound = false;
        private bool m_isLoaded = false;

        public static ISystemUIHandler SystemUIHandlerStatic
        {
            get { return g_systemUIHandler; }
            set { g_systemUIHandler = value; }
        }
        public ISystemUIHandler SystemUIHandler
        {
            get { return g_systemUIHandler; }
        }

        public DFUserControl()
        {
            Loaded += DFUserControl_Loaded;
            Unloaded += DFUserControl_Unloaded;
        }

        /// <summary>
        /// Set the DataContext to the member initialized earlier
        /// in Init.
        /// Can be called only once after Init.
        /// </summary>
        protected void SetDataContext()
        {
            this.DataContext = m_dataContext;
        }

        /// <summary>
        /// Initialize the usercontrol.
        /// dataContext: the context that defines CommandBindings.
        /// When the control is already loaded, the bindings of the previous context are replaced.
        /// </summary>
        protected void Init(object dataContext, CommandBindingCollection globalCommandBindings)
        {
            // After Loaded, switching context must unbind the old provider first, or its commands
            // stay in both collections.
            if (m_isLoaded)
            {
                RemoveCommandBindings(m_dataContext as ICommandBinding);
            }
            else
            {
                // Before Loaded, only the references are stored; binding happens in the Loaded
                // handler.
                m_globalCommandBindings = globalCommandBindings;
                m_isInitializedFromDerivedLoaded = false;
            }
            m_dataContext = dataContext;
            if (m_isLoaded)
            {
                // Keeps an existing global collection; the argument only fills it when none was
                // set before.
                if (m_globalCommandBindings == null)
                {
                    m_globalCommandBindings = globalCommandBindings;
                }
                AddCommandBindings(m_dataContext as ICommandBinding);
            }
        }

        /// <summary>
        /// Meant for derived OnLoaded after the base one; the flag stops the Loaded handler from
        /// binding the same provider a second time.
        /// </summary>
        public virtual void InitFromCommandBinding(ICommandBinding commandBindingListProvider,
            CommandBindingCollection globalCommandBindings)
        {
            m_globalCommandBindings = globalCommandBindings;
            // Takes the current DataContext so Unloaded and later Loaded events refer to it.
            m_dataContext = this.DataContext;
            m_isInitializedFromDerivedLoaded = true;
            m_derivedCommandBinding = commandBindingListProvider;
            AddCommandBindings(commandBindingListProvider);
        }

        public virtual void SetMouseOver(bool isMouseOver)
        {
            
        }

        private void AddCommandBindings(ICommandBinding commandBindingListProvider)
        {
            if (commandBindingListProvider != null)
            {
                commandBindingListProvider.AddGlobalCommandsTo(m_globalCommandBindings);
                commandBindingListProvider.AddLocalCommandsTo(this.CommandBindings);
            }
            m_commandsAreBound = true;
        }

        private void RemoveCommandBindings(ICommandBinding commandBindingListProvider)
        {
            if (commandBindingListProvider != null)
            {
                commandBindingListProvider.RemoveGlobalCommandsFrom(m_globalCommandBindings);
                commandBindingListProvider.RemoveLocalCommandsFrom(this.CommandBindings);
            }
        }

        private void DFUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires again each time the control re-enters the tree; m_commandsAreBound
            // prevents adding the bindings twice.
            if (!m_isInitializedFromDerivedLoaded && m_dataContext != null && !m_commandsAreBound)
            {
                AddCommandBindings(m_dataContext as ICommandBinding);
            }
            else
            {
                // Commands are already bound: refresh their enabled state.
                ICommandBinding commandBindingListProvider = m_dataContext as ICommandBinding;
                if (commandBindingListProvider != null)
                {
                    commandBindingListProvider.RaiseAllCanExecuteChanged();
                }
            }
            // From here on, Init rebinds immediately instead of waiting for Loaded.
            m_isLoaded = true;
            if (m_dataContext != null)
            {
                // Unloaded clears DataContext, so it is restored from the stored context on each
                // load.
                this.DataContext = m_dataContext;
            }
        }

        private void DFUserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removes the provider that was bound, which InitFromCommandBinding may take from
            // elsewhere than the DataContext.
            ICommandBinding commandBindingListProvider = m_isInitializedFromDerivedLoaded ? m_derivedCommandBinding : m_dataContext as ICommandBinding;
            // Only removes what was recorded as bound by Loaded, Init or InitFromCommandBinding.
            if ((commandBindingListProvider != null) && m_commandsAreBound)
            {
                // Remove bindings involving this view
                commandBindingListProvider.RemoveGlobalCommandsFrom(m_globalCommandBindings);
                commandBindingListProvider.RemoveLocalCommandsFrom(this.CommandBindings);
                m_commandsAreBound = false;
            }
            // Detaches the view from its context while out of the tree; Loaded sets it back.
            this.DataContext = null;
            m_isLoaded = false;
        }

        protected CommandBindingCollection GlobalCommandBindings => m_globalCommandBindings;

        protected static bool IsProperty(object sender, PropertyChangedEventArgs e, string propertyName) => BindableObject.IsProperty(sender, e, propertyName);
    }
}
