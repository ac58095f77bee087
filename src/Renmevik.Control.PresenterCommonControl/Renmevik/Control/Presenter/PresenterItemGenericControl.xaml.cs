/*
 * Generic presenter item host that, once loaded, fills m_container_PseudoButton with a control
 * built for the item's kind. Loaded defers the build through ExtendedDispatcher.BeginInvoke, and
 * the build runs only if the control is then in the live tree. Unloaded detaches both handlers, so
 * a later reload does not rebuild. InitFromDerivedLoaded lets a caller refresh command bindings
 * from the item's extension.
 */
#region Using Directives

using System.Windows;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Control.Common;
using Renmevik.Model.Presenter;
using Renmevik.Windows;
using Renmevik.Windows.Input;

#endregion

namespace Renmevik.Control.Presenter
{
    public partial class PresenterItemGenericControl : DFUserControl
    {
        public PresenterItemGenericControl()
        {
            InitializeComponent();
            Loaded += PresenterItemGenericControl_Loaded;
            Unloaded += PresenterItemGenericControl_Unloaded;
        }
        
        public void InitFromDerivedLoaded(IPresenterItem presenterItem, CommandBindingCollection commandBindings)
        {
            if (presenterItem != null)
            {
                // This is usefull because when a video is loaded the Command field will be assigned later
                // Therefore we need to update the command binding
                var commandBinding = presenterItem.Extension as ICommandBinding;
                // When the extension does not implement ICommandBinding, null is passed on.
                InitFromCommandBinding(commandBinding, commandBindings);
            }
        }

        private void PresenterItemGenericControl_Loaded(object sender, RoutedEventArgs e)
        {
            var ed = new ExtendedDispatcher(Dispatcher);
            ed.BeginInvoke(RenderingStep1);
        }

        private void PresenterItemGenericControl_Unloaded(object sender, RoutedEventArgs e)
        {
            Loaded -= PresenterItemGenericControl_Loaded;
            Unloaded -= PresenterItemGenericControl_Unloaded;
        }

        void RenderingStep1()
        {
            if (VisualSearch.IsInLiveTree(this))
            {
                // The first matching type among match, scene and segment wins; any other
                // DataContext leaves the container's content unchanged.
                if (DataContext is IPresenterItemMatch)
                {
                    var control = new PresenterItemMatchSpecificControl();
                    // The specific control receives GlobalCommandBindings together with the typed
                    // item.
                    control.Init((IPresenterItemMatch) DataContext, GlobalCommandBindings);
                    m_container_PseudoButton.Content = control;
                }
                else if (DataContext is IPresenterItemScene)
                {
                    var control = new PresenterItemSceneSpecificControl();
                    control.Init((IPresenterItemScene) DataContext, GlobalCommandBindings);
                    m_container_PseudoButton.Content = control;
                }
                else if (DataContext is IPresenterItemSegment)
                {
                    var control = new PresenterItemSegmentSpecificControl();
                    control.Init((IPresenterItemSegment) DataContext, GlobalCommandBindings);
                    m_container_PseudoButton.Content = control;
                }
            }
        }
    }
}
