/*
 * Match-specific item view: Init forwards the item and command bindings to the base Init. On
 * Loaded a timed invoke adds a PresenterItemThumbnailControl if the control is then in the live
 * tree. Unloaded detaches both handlers, so a reload after it adds no further thumbnail.
 */
#region Using Directives

using System.Windows;
using System.Windows.Input;
using Renmevik.Common;
using Renmevik.Control.Common;
using Renmevik.Model.Presenter;
using Renmevik.Windows;

#endregion

namespace Renmevik.Control.Presenter
{
    public partial class PresenterItemMatchSpecificControl : DFUserControl
    {
        public PresenterItemMatchSpecificControl()
        {
            InitializeComponent();
            Loaded += PresenterItemMatchSpecificControl_Loaded;
            Unloaded += PresenterItemMatchSpecificControl_Unloaded;
        }

        public void Init(IPresenterItemMatch presenterItemMatch, CommandBindingCollection commandBindings)
        {
            base.Init(presenterItemMatch, commandBindings);
        }

        private void PresenterItemMatchSpecificControl_Loaded(object sender, RoutedEventArgs e)
        {
			var ed = new ExtendedDispatcher(Dispatcher);
			ed.TimedInvoke(10, RenderingStep1);
        }

        private void PresenterItemMatchSpecificControl_Unloaded(object sender, RoutedEventArgs e)
        {
            Loaded -= PresenterItemMatchSpecificControl_Loaded;
            Unloaded -= PresenterItemMatchSpecificControl_Unloaded;
        }

        void RenderingStep1()
        {
            if (VisualSearch.IsInLiveTree(this))
            {
                var control = new PresenterItemThumbnailControl();				
				// Index 1 places the thumbnail after the grid's first child, which must already
				// exist.
				m_thumbnailGrid.Children.Insert(1, control);
            }
        }
    }
}
