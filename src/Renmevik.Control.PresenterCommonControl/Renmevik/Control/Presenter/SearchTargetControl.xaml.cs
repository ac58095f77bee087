/*
 * Code-behind for a plain user control that only loads its markup, with no view model wiring.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Renmevik.Control.Common;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.Control.Presenter
{
	public partial class SearchTargetControl : UserControl
	{
		public SearchTargetControl()
		{
			InitializeComponent();
		}
	}
}
