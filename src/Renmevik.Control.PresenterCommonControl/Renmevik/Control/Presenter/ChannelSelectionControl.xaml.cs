/*
 * Code-behind for a channel picker: Init passes the view model to the shared base setup, keeps a
 * typed reference, subscribes to its property changes and then sets the data context, and the
 * list's selection handler writes the picked channel back to the view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using Renmevik.Control.Common;
using Renmevik.ViewModel.Presenter;
using System.ComponentModel;

namespace Renmevik.Control.Presenter
{
	public partial class ChannelSelectionControl : DFUserControl
	{
		private IChannelSelectionViewModel m_channelSelectionViewModel;

		public ChannelSelectionControl()
		{
			InitializeComponent();
		}

		public void Init(IChannelSelectionViewModel channelSelectionViewModel, CommandBindingCollection commandBindings)
		{
			base.Init(channelSelectionViewModel, commandBindings);
			// Kept as the typed interface so the selection handler can set SelectedChannel; Init
			// must run before any selection arrives.
			m_channelSelectionViewModel = channelSelectionViewModel;
			
			m_channelSelectionViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(m_channelSelectionViewModel_PropertyChanged);

			base.SetDataContext();
		}

		#region View Model notifications

		void m_channelSelectionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{

		}

		#endregion View Model notifications

		#region Control events

		private void m_channelListControl_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Only the first newly added item is used; a pure deselection leaves AddedItems empty,
			// so the current channel stays.
			if (e.AddedItems.Count > 0)
			{
				IPresenterItemChannelViewModel item = e.AddedItems[0] as IPresenterItemChannelViewModel;

                if (item != null)
                {
                    m_channelSelectionViewModel.SelectedChannel = item;
                }
			}
		}

		#endregion Control events
	}
}
