using System.Windows.Input;
using Renmevik.Control.Common;
using Renmevik.Model.Presenter;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// The content PresenterItemGenericControl builds for a segment: its thumbnail and name.
    /// </summary>
    public partial class PresenterItemSegmentSpecificControl : DFUserControl
    {
        public PresenterItemSegmentSpecificControl()
        {
            InitializeComponent();
        }

        public void Init(IPresenterItemSegment presenterItemSegment, CommandBindingCollection commandBindings)
        {
            base.Init(presenterItemSegment, commandBindings);
        }
    }
}
