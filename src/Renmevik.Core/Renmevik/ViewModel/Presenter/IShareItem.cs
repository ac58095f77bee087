/*
 * Describes something that can be shared: its kind, channel, collection list, display text and
 * three numbered flags with their labels. HasFlags, HasFlag0 to HasFlag2 and HasSubTitles tell a
 * view which parts exist, and Update refreshes the item, which reports changes through
 * INotifyPropertyChanged.
 */
using Renmevik.Model.Presenter;
using System.Collections.Generic;
using System.ComponentModel;

namespace Renmevik.ViewModel.Presenter
{
	public interface IShareItem : INotifyPropertyChanged
	{
		ShareItemTypeEnum Type { get; }
		IPresenterItemChannel Channel { get; }
		IList<IPresenterItemCollection> CollectionList { get; }

		string Name { get; }
		string Description { get; }
		string Thumbnail { get; }

		bool HasSocialNetworkView { get; }

		string Code { get; }
		bool Flag0 { get; set; }
		bool Flag1 { get; set; }
		bool Flag2 { get; set; }

		bool HasSubTitles { get; }
		bool HasFlags { get; }
		bool HasFlag0 { get; }
		bool HasFlag1 { get; }
		bool HasFlag2 { get; }

		string Title { get; }
		string SubTitle1 { get; }
		string SubTitle2 { get; }
		string Flag0Text { get; }
		string FlagsTitle { get; }
		string Flag1Text { get; }
		string Flag2Text { get; }

		void Update();
	}

	/// <summary>
	/// Names the kinds of shared item that Type reports.
	/// </summary>
	public enum ShareItemTypeEnum
	{
		Menu,
		Playlist,
		Match,
		Segment,
		NavigationContextKeyword,
		NavigationContextShareItem,
	}
}
