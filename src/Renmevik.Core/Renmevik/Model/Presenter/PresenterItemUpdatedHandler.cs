namespace Renmevik.Model.Presenter
{	
	/// <summary>
	/// Defines the signature of the event handler used to notify a PresenterItem has been updated online with its entire properties from the server.
	/// </summary>
	/// <param name="presenterItem">The presenteritem being updated that causes the property change event</param>
	public delegate void PresenterItemUpdatedHandler(
			IPresenterItem presenterItem);
}
