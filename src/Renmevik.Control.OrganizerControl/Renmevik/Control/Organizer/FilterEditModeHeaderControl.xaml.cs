/*
 * Code-behind that only loads this header's markup and defines no Init of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Renmevik.ViewModel.Organizer;

namespace Renmevik.Control.Organizer
{
	public partial class FilterEditModeHeaderControl : Renmevik.Control.Common.DFUserControl
    {
        public FilterEditModeHeaderControl()
		{
			InitializeComponent();
        }
    }
}
