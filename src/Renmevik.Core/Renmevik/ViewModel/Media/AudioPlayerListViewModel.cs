/*
 * Builds one player view model per audio comment, all sharing a single injected player, and routes
 * a play/stop toggle command to whichever item arrives as the command parameter. AudioPlayer must
 * be set before AudioCommentList, because the list setter only creates items when a player is
 * already present. Assigning a new list first disposes and clears the old items so they detach
 * from the shared player's events. The constructor registers the command binding so the handlers
 * below receive the routed command.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Renmevik.Component.Media;
using Renmevik.Library.Base;

namespace Renmevik.ViewModel.Media
{
	public class AudioPlayerListViewModel : ViewModelBase, IAudioPlayerListViewModel
	{
		#region Properties

		/// <summary>
		/// The one player that every item receives; changing it does not rebuild existing items, so
		/// assign it before AudioCommentList.
		/// </summary>
		IAudioPlayer m_audioPlayer;
		public IAudioPlayer AudioPlayer
		{
			get { return m_audioPlayer; }
			set
			{
				m_audioPlayer = value;
			}
		}

		private AudioCommentList m_audioCommentList;
		public AudioCommentList AudioCommentList
		{
			get { return m_audioCommentList; }
			set
			{
				// Each item subscribes to the shared player's events, so disposing it detaches
				// those handlers before the item is dropped.
				foreach (IAudioPlayerViewModel vm in m_audioPlayerViewModelList)
					vm.Dispose();
				m_audioPlayerViewModelList.Clear();

				m_audioCommentList = value;

				// With a null list or no player the collection stays empty; for example, three
				// comments assigned before AudioPlayer produce zero items.
				if (m_audioCommentList != null && m_audioPlayer != null)
				{
					foreach (AudioComment ac in m_audioCommentList)
					{
						IAudioPlayerViewModel vm = new AudioPlayerViewModel(m_audioPlayer);
						vm.AudioUrl = ac.AudioURL;
						vm.Name = ac.NameOrDescription;
						m_audioPlayerViewModelList.Add(vm);
					}
				}

				// The collection instance never changes, and command availability depends on the
				// new items, so CanExecute is re-queried.
				RaisePropertyChanged("AudioPlayerViewModelList");
				RaiseCanExecuteChanged(ToggleAudioPlayStopCommand);
			}
		}

		private ObservableCollection<IAudioPlayerViewModel> m_audioPlayerViewModelList = new ObservableCollection<IAudioPlayerViewModel>();
		public ObservableCollection<IAudioPlayerViewModel> AudioPlayerViewModelList
		{
			get { return m_audioPlayerViewModelList; }
		}

		#endregion

		#region Commands

		public ICommand ToggleAudioPlayStopCommand
		{
			get { return PlayerCommands.ToggleAudioPlayStopCommand; }
		}

		#region Command Implementations

		#region ToggleAudioPlayStop

		private void ToggleAudioPlayStop_Execute(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
		{
			// A parameter that is not an IAudioPlayerViewModel becomes null and the toggle does
			// nothing.
			ToggleAudioPlayStop(e.Parameter as IAudioPlayerViewModel);

			e.Handled = true;
		}

		private void ToggleAudioPlayStop_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
		{
			// A null or non-matching parameter disables the command for that control.
			e.CanExecute = CanToggleAudioPlayStop(e.Parameter as IAudioPlayerViewModel);
		}

		public void ToggleAudioPlayStop(IAudioPlayerViewModel audioPlayerViewModel)
		{
			if (audioPlayerViewModel != null)
				audioPlayerViewModel.ToggleAudioPlayStop();
		}

		public bool CanToggleAudioPlayStop(IAudioPlayerViewModel audioPlayerViewModel)
		{
			return ((audioPlayerViewModel != null) && (audioPlayerViewModel.CanToggleAudioPlayStop == true));
		}

		#endregion

		#endregion

		#endregion

		#region Constructor

		public AudioPlayerListViewModel()
		{
			InitCommandBindings();
		}

		#endregion

		#region Init command Bindings

		private void InitCommandBindings()
		{
			AddLocalCommandBinding(
				PlayerCommands.ToggleAudioPlayStopCommand,
				ToggleAudioPlayStop_Execute,
				ToggleAudioPlayStop_CanExecute);
		}

		#endregion
	}
}
