using System.Windows;
using System.ComponentModel;

using Renmevik.Library.Base;

using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;
using Renmevik.ViewModel.Presenter;

namespace Renmevik.ViewModel.Organizer
{
	/// <summary>
	/// Interface for viewmodel that representes a PresenterItem playlist with match
	/// </summary>
	public interface IMatchPlaylistViewModel : IContentListerViewModel, IServiceViewModel, INotifyPropertyChanged, IPresenterItemMatchListerViewModel, Renmevik.ViewModel.Presenter.IPresenterItemSelectionViewModel
	{
		/// <summary>
		/// Gets the playlist name
		/// </summary>
		string PlaylistName { get; }

		/// <summary>
		/// Gets a value indicating whether the playlist is current
		/// </summary>
		bool IsCurrent { get; }

		/// <summary>
		/// Gets the number of PresenterItemMatch in this playlist
		/// </summary>
		int PresenterItemMatchCount { get; }

		/// <summary>
		/// Determines if the given PresenterItemMatch is the first one in the playlist
		/// </summary>
		/// <param name="matchRef">DCPReference of the PresenterItemMatch</param>
		/// <returns>True if the PresenterItemMatch is the first one in the playlist</returns>
		bool IsFirstPresenterItemMatch(DCPReference matchRef);
	
		/// <summary>
		/// Determines if the given PresenterItemMatch is the last one in the playlist
		/// </summary>
		/// <param name="matchRef">DCPReference of the PresenterItemMatch</param>
		/// <returns>True if the PresenterItemMatch is the last one in the playlist</returns>
		bool IsLastPresenterItemMatch(DCPReference matchRef);

		/// <summary>
		/// Gets the first PresenterItemMatch in the playlist
		/// </summary>
		/// <returns>First PresenterItemMatch in the playlist</returns>
		IPresenterItemMatch GetFirstPresenterItemMatch();

		/// <summary>
		/// Gets next PresenterItemMatch in the playlist 
		/// </summary>
		/// <param name="matchRef">DCPReference of the current PresenterItemMatch</param>
		/// <returns>Fist PresenterItemMatch after the given one in the playlist</returns>
		IPresenterItemMatch GetNextPresenterItemMatch(DCPReference matchRef);

	}
}
