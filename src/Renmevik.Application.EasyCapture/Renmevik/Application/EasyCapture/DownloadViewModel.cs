/*
 * Holds the state of one download request: parsed app link, document references, destination
 * match, destination collection and started/success flags. Reset clears all of them to defaults.
 * DoDownloadFinished raises DownloadFinished with the activity and result.
 */
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.ViewModel.Organizer;

using Renmevik.Library.Web;
using Android.App;
using Android.Content;
using AndroidX.Fragment.App;

namespace Renmevik.Application.EasyCapture
{
	public class DownloadViewModel {
		public long DestinationCollection;
		public AppLinkParser m_appLinkParser;
		public event DownloadFinishedHandler DownloadFinished;
		public DCPReference[] m_documentReferences;
		public Renmevik.Model.Presenter.IPresenterItemMatch m_destinationMatch;
		public bool m_downloadStarted;
		public bool m_downloadSuccess;
		public void Reset()
		{
			m_appLinkParser = null;
			m_documentReferences = null;
			m_destinationMatch = null;
			m_downloadSuccess = false;
			m_downloadStarted = false;
			DestinationCollection = 0;
		}
		
		public void DoDownloadFinished(FragmentActivity activity, bool result)
		{
			// Subscribers are checked first because raising an event with no handlers attached
			// would throw.
			if(DownloadFinished != null)
			{
				DownloadFinished (activity, result);
			}
		}
	}
}
