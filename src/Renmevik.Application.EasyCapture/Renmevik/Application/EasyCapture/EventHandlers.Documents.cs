/*
 * Delegate types for document callbacks: picking a match or a collection and finishing an import
 * or a download, each with the activity and a result. A deletion has three outcomes: success with
 * the match, cancellation, or an exception.
 */
using System;
using AndroidX.Fragment.App;
using Renmevik.Model.Presenter;

namespace Renmevik.Application.EasyCapture
{
	public delegate void MatchSelectedHandler( FragmentActivity activity, IPresenterItemMatch result );
    public delegate void CollectionSelectedHandler( FragmentActivity activity, IPresenterItemCollection result );
    public delegate void ImportFinishedHandler( FragmentActivity activity, bool result );
    public delegate void DownloadFinishedHandler( FragmentActivity activity, bool result );
    public delegate void DocumentDeletionSuccessfulHandler( IPresenterItemMatch piMatch );
    public delegate void DocumentDeletionCanceledHandler( );
    public delegate void DocumentDeletionExceptionHandler( Exception exception );

}
