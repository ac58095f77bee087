/*
 * Segment item view that only wires its DetailsView to an ExpandAnimator; the base Loaded handler
 * does the rest.
 */
#region Usings
using Renmevik.Control.Common;
using Renmevik.Model.Presenter;
#endregion

namespace Renmevik.Control.Presenter
{
    public partial class MatchNavigatorSegmentControl : MatchNavigatorPresenterItemBaseControl
    {
		public MatchNavigatorSegmentControl()
        {
            InitializeComponent();
			m_expandAnimator = new ExpandAnimator(DetailsView);
        }
    }
}
