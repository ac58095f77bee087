namespace Renmevik.Model.Presenter
{	
	/// <summary>
	/// Enumeration describing the state of a presenter item
	/// </summary>
	public enum PresenterItemStateEnum
	{
		/// <summary>
		/// The item hasn't been completely populated with data yet, i.e the data was retrieved through a QueryPresenterItemXXXListCommand. Call complete on the command to complete the data.
		/// </summary>
		Incomplete			= 1,  //< incomplete    the data has not been completely filled in
		
		/// <summary>
		/// The item is being retrieved, i.e. the data for the item is being retrieved into the data object, i.e. tagging template list
		/// </summary>
		RetrievingData		= 2,  //< retrieving data    This status means "retrieving data".  It is when some query object of some kind is getting data over the network to fill in the presenteritem's slots.
		
		/// <summary>
		/// The item is in a mixed state between incomplete and complete, i.e. Name and thumbnail are set but data has not been downloaded
		/// </summary>
		PartiallyComplete  	= 3,   //< partially complete    This status means "has some data but doesn't know if all data is there yet", e.g. the tagging template is used within tagging. The tagging template information is complete (which may not be the case for a normal item).
		
		/// <summary>
		/// The item is complete with all its retrieved data is set
		/// </summary>
		Complete		 	= 4,	      //< Complete status      The presenteritem's data is complete and up-to-date.
		
		/// <summary>
		/// The existing data is out of date as the items model hierarchy requires the item to update its own data, i.e. a details view page has updated the name of the item
		/// </summary>
		UpdatingData		= 5,    //< updating data a query is underway to change the presenteritem - this status must only be used by the mechanism to actually update, which includes the updates via the PresenterOfflineStorageManager

		/// <summary>
		/// The item is a temporary item which means it is not retrievable, i.e. a temporary match or tmatch for search;
		/// visual objects may need the handle this state i.e. by suppressing a delete or refresh toolbar button
		/// </summary>
		Temporary			= 6,
		
		/// <summary>
		/// The item is invalid
		/// </summary>
		Invalid				= 7,
		
		/// <summary>
		/// The item has been deleted and current existing view are requested to remove it
		/// </summary>
		Deleted				= 8,
		
		/// <summary>
		/// The item is inaccessible because of login or security issues
		/// </summary>
		Inaccessible,
		Adding = UpdatingData,
		Unknown = 0
	}
}
