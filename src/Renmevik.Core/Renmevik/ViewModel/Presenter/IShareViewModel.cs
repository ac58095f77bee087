/*
 * Contract for the share panel. Open takes a share item and Close ends sharing, while flags report
 * login and seating state, which kind of item is shared, whether a share code exists and whether
 * mail was sent. It also exposes the mail fields, link strings and seated members, plus an
 * add-channel-headline action with its command and Can flag.
 */
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace Renmevik.ViewModel.Presenter
{
	public interface IShareViewModel : IShareViewModelBase, INotifyPropertyChanged
	{
		ICommand AddChannelHeadlineCommand { get; }

		bool CanAddChannelHeadline { get; }
		bool HasAddChannelHeadlineView { get; }
		bool IsAddingChannelHeadline { get; set; }
		bool IsChannelHeadlineAdded { get; set; }

		IShareItem ShareItem { get; set; }
		bool HasFilterResults { get; }
		ObservableCollection<ISeatedMemberViewModel> SeatedMemberList { get; }

		string SearchText { get; }
		bool IsExpanded { get; set; }

		bool HasLoginView { get; }
		bool HasNotLoggedView { get; }
		bool IsUserLoggedAndNotSeated { get; }
		bool IsUserLoggedAndSeated { get; }
		bool IsUserLoggedAndNotSeatedOrCollectionListNull { get; }
		bool IsUserLoggedAndSeatedAndCollectionListNotNull { get; }

		bool HasSocialNetworkView { get; }

		bool IsSharingMenu { get; }
		bool IsSharingPlaylist { get; }
		bool IsSharingMatch { get; }
		bool IsSharingSegment { get; }
		bool IsMailSent { get; set; }
		bool SendCopyToAuthor { get; set; }
		bool HasShareCode { get; }

		string ShareCode { get; }
		string SendTo { get; }
		string SendToList { get; }
		string MailMessage { get; }
		string SenderEmail { get; }
		string SenderName { get; }
		string ExternalMailUrl { get; }
		string ChannelHomeUrl { get; }

		void Open(IShareItem shareItem);
		/// <summary>
		/// Declared with new, so a call through this interface reaches this Close rather than any
		/// same-named inherited member.
		/// </summary>
		new void Close();
		void AddChannelHeadline();
	}
}
