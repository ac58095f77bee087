/*
 * Scene segment list view whose DataContext is a list view model rather than a presenter item; on
 * Loaded it initialises the base with that model's Scene. The ExpandAnimator wraps DetailsView,
 * which exists only after InitializeComponent.
 */
#region Using Directives

using System.Windows;
using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;

#endregion

namespace Renmevik.Control.Presenter
{
	/// <summary>
    /// Interaction logic for MatchNavigatorSceneSegmenListControl.xaml
    /// </summary>
    public partial class MatchNavigatorSceneSegmentListControl : MatchNavigatorPresenterItemBaseControl
    {
		public MatchNavigatorSceneSegmentListControl()
        {
            InitializeComponent();
			m_expandAnimator = new ExpandAnimator(DetailsView);
			Loaded += MatchNavigatorSceneSegmentListControl_Loaded;
        }

		void MatchNavigatorSceneSegmentListControl_Loaded(object sender, RoutedEventArgs e)
		{
			var viewModel = DataContext as IMatchNavigatorSceneSegmentListViewModel;
			if (viewModel != null)
			{
				InitBase(viewModel.Scene);
			}
		}
	}
}
