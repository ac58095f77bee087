using System.Windows.Input;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Media;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// The panel that slides over the video player (VideoPlayerControl moves it through
	/// Canvas.Top) and holds the sector timeline.
	/// </summary>
	public partial class SectorTimelinePanelControl : DFUserControl
	{
		public SectorTimelinePanelControl()
		{
			InitializeComponent();
		}

		public void Init(ISectorTimelineViewModel sectorTimelineViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(sectorTimelineViewModel, commandBindings);

			m_sectorTimelineControl.Init(sectorTimelineViewModel, commandBindings);

			SetDataContext();
		}
	}
}
