/*
 * Delegate types for subscription purchase and navigation callbacks; PurchaseFailedHandler also
 * carries the exception and a phase value from InAppSubscriptionViewModel.TransactionPhase.
 */
using Renmevik.Model.Presenter;
using Android.BillingClient.Api;

namespace Renmevik.Application.EasyCapture
{
    public delegate void SubscribeClickedHandler( object sender, SkuDetails product );

    public delegate void SectorNavigationRequestedHandler( SectorNavigationEventArgs args );

    public delegate void ReviewDocumentRequestedHandler( IPresenterItemMatch match );

    public delegate void PurchaseCompletedHandler( string productId );

    public delegate void PurchaseFailedHandler( string productId, System.Exception ex, InAppSubscriptionViewModel.TransactionPhase transactionPhase );
}
