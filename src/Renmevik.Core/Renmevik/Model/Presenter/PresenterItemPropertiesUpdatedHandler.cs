using System;
using Renmevik.Library.Web;

namespace Renmevik.Model.Presenter
{
	/// <summary>
	/// Defines the signature of the event handler used to notify a PresenterItem has been updated online with its properties: 
	/// All its properties have either been updated successfully or not. Any change of state can be monitored through the IPresenterItem PresenterItemState event.
	/// </summary>
	/// <param name="presenterItem">The presenteritem being updated that causes the property change event</param>
	/// <param name="exception">If an exception occured the updated properties are not available</param>	
	/// <param name="updatedProperties">An array of properties returned to be updated, null if an exception occurred</param>
	public delegate void PresenterItemPropertiesUpdatedHandler(
			IPresenterItem presenterItem, 
			Exception exception, 
			string[] updatedProperties);

}
