using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Renmevik.Windows.Controls;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Media;
using Renmevik.Windows;

namespace Renmevik.Control.Presenter
{
	public partial class SectorTimelineControl : DFUserControl
	{
		#region Constructor / Destructor

		/// <summary>
		/// Constructor
		/// </summary>
		public SectorTimelineControl()
		{
			InitializeComponent();

			// Any resize re-derives the rectangle, because its pixel position depends on the
			// current ActualWidth and ActualHeight.
			this.SizeChanged += new SizeChangedEventHandler(SectorTimelineControl_SizeChanged);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Initializes the sectortimeline control
		/// </summary>
		public void Init(ISectorTimelineViewModel sectorTimelineViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
		{
			base.Init(sectorTimelineViewModel, commandBindings);

			sectorTimelineViewModel.PropertyChanged += new PropertyChangedEventHandler(sectorTimelineViewModel_PropertyChanged);

			// The handler is attached before the data context is set, so a cue change made while
			// binding still redraws the rectangle.
			SetDataContext();
		}

		/// <summary>
		/// Updates the sector rect using the data from the view model
		/// </summary>
		private void UpdateSectorRect()
		{
			// Before Init sets the data context the cast yields null and the rectangle is left as
			// it is, so an early SizeChanged is harmless.
			ISectorTimelineViewModel sectorTimelineViewModel = this.DataContext as ISectorTimelineViewModel;
			if (sectorTimelineViewModel != null)
			{
				double dRelativeCueIn = sectorTimelineViewModel.RelativeCueIn;
				double dRelativeCueOut = sectorTimelineViewModel.RelativeCueOut;

				// Cue points are fractions of the bar width, so with a 400-pixel bar, cue in 0.25
				// and cue out 0.75 give X = 100 and width = 200.
				double dX = dRelativeCueIn * ActualWidth;
				// If cue out is below cue in the width comes out negative, and WPF rejects a
				// negative Width.
				double dWidth = (dRelativeCueOut - dRelativeCueIn) * ActualWidth;

				UIHelper.SetX(m_sectorRect, dX);
				m_sectorRect.Width = dWidth;
				m_sectorRect.Height = ActualHeight;
			}
		}

		#region Event Handlers

		/// <summary>
		/// This event handler gets called when a property has changed in the view model
		/// </summary>
		private void sectorTimelineViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only the two cue properties move the rectangle, so other view model changes skip the
			// layout work.
			if (IsProperty(sender, e, "RelativeCueIn") ||
				IsProperty(sender, e, "RelativeCueOut"))
				UpdateSectorRect();
		}

		/// <summary>
		/// This event handler gets called when the size changed
		/// </summary>
		private void SectorTimelineControl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			UpdateSectorRect();
		}

		#endregion

		#endregion
	}
}
