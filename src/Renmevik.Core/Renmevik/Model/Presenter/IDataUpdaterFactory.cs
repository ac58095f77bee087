/*
 * Factory contract with one method producing an IPresenterItemMatchListDataUpdater.
 */
using Renmevik.DCPSecurity.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.Presenter
{
	public interface IDataUpdaterFactory
	{
		IPresenterItemMatchListDataUpdater CreatePresenterItemMatchListDataUpdater();
	}
}
