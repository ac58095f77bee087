/*
 * Drives Google Play subscription purchases and reconciles them with the Renmevik server and the
 * local subscription state. A lazily created singleton is set up once through Initialize, which
 * builds the billing client and starts a silent query for purchases that arrived while the app was
 * not running. A user purchase goes through server authorization, then the Play billing flow, then
 * OnPurchasesUpdated. For each eligible purchase, that method waits for a security token, has the
 * server validate the receipt, acknowledges it with Play, and waits for the subscription object to
 * report a valid subscription. Progress is exposed through the bindable IsPurchasing and Message
 * properties, and outcomes through the PurchaseCompleted and PurchaseFailed events, which carry
 * the phase that failed.
 */
namespace Renmevik.Application.EasyCapture
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using Android.Content;
    using Android.BillingClient.Api;
    using Android.App;
    using Renmevik.Model.Session;
    using Renmevik.Component.ReporterLib;
    using System.ComponentModel;
    using Renmevik.Model.WebSession;
    using Renmevik.DCPSecurity.Base;
    using Renmevik.Common;

    /// <summary>
    /// Most members dereference fields that are only assigned in Initialize, so Initialize must run
    /// before purchases are started.
    /// </summary>
    public class InAppSubscriptionViewModel : BindableObject
    {
        #region PublicTypes
        /// <summary>
        /// Passed with PurchaseFailed to tell which stage stopped the purchase: server
        /// authorization, Google Play, receipt validation on the server, or the local subscription
        /// check.
        /// </summary>
        public enum TransactionPhase
        {
            AUTHORIZATION,
            APPSTORE,
            DFSERVER,
            LOCALDEVICE
        }
        #endregion

        #region PublicEvents
        public event PurchaseCompletedHandler PurchaseCompleted;

        public event PurchaseFailedHandler PurchaseFailed;
        #endregion PublicEvents

        #region Singleton
        private static InAppSubscriptionViewModel m_inAppSubscriptionViewModel;
        /// <summary>
        /// Created on first access; the private constructor makes this property the only way to
        /// obtain an instance.
        /// </summary>
        public static InAppSubscriptionViewModel Instance
        {
            get
            {
                if (m_inAppSubscriptionViewModel == null)
                {
                    m_inAppSubscriptionViewModel = new InAppSubscriptionViewModel();
                }
                return m_inAppSubscriptionViewModel;
            }
        }
        #endregion


        #region PriavteProperties

        /// <summary>
        /// SKUs sold by this application; used both to query product details and to filter incoming
        /// purchases in ShouldHandlePurchase.
        /// </summary>
        private List<string> m_productIds;
        private BillingClient m_billingClient;
        /// <summary>
        /// Filled once by GetProductDescriptions and returned as is afterwards, so later calls skip
        /// Google Play entirely.
        /// </summary>
        private IList<SkuDetails> m_productDescriptions;

        private bool m_isPurchasing;
        private string m_message;

        private PurchaseUpdatedListener m_purchaseUpdatedListener;
        private PurchaseResponseListener m_purchaseResponseListener;

        private String PRODUCTIDS_KEY = "IAPProductIds";

        private ImyRenmevikSubscription m_myRenmevikSubscription;
        private ISessionManager m_sessionManager;
        private IComponentLogger m_logger;

        private Context m_applicationContext;
        #endregion PriavteProperties

        #region PublicMethods
        private InAppSubscriptionViewModel()
        {}

        /// <summary>
        /// The billing client is only assigned in Initialize, so its presence doubles as the
        /// initialized flag.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                return (m_billingClient != null);
            }
        }

        
        /// <summary>
        /// Only the first call has an effect; later calls return immediately, even with different
        /// product ids or a different session manager.
        /// </summary>
        public void Initialize(Context context, string[] productIds, ImyRenmevikSubscription myRenmevikSubscription, ISessionManager sessionManager, IComponentLogger logger)
        {
            if (IsInitialized)
            {
                return;
            }

            m_applicationContext = context;

            // The array is copied into a list, so later changes to the caller's array do not
            // affect filtering.
            m_productIds = new List<string>(productIds);
            m_myRenmevikSubscription = myRenmevikSubscription;
            m_sessionManager = sessionManager;
            m_logger = logger;

            // Both listeners must exist before the client is built, because the purchase-updated
            // listener is attached at build time and the response listener is needed by the
            // offline query below.
            m_purchaseUpdatedListener = new PurchaseUpdatedListener(this);
            m_purchaseResponseListener = new PurchaseResponseListener(this);

            // Pending purchases are enabled, so purchases may arrive in a non-Purchased state;
            // ShouldHandlePurchase skips those.
            m_billingClient = BillingClient.NewBuilder(context)
                                           .SetListener(m_purchaseUpdatedListener)
                                           .EnablePendingPurchases()
                                           .Build();

            // QueryOfflinePurchaseUpdates is async void, so Initialize returns before the
            // connection or the query completes.
            QueryOfflinePurchaseUpdates();
        }

        /// <summary>
        /// Returns null when no product ids are configured or when Play reports an error; in the
        /// error case Message is set for the bound UI. Only successful results are cached, so a
        /// failed query is attempted again on the next call.
        /// </summary>
        public async Task<IList<SkuDetails>> GetProductDescriptions()
        {
            if (m_productDescriptions != null)
            {
                // No need to connect if we already have the product details
                return m_productDescriptions;
            }

            if (m_productIds == null || m_productIds.Count == 0)
            {
                return null;
            }

            // A connection failure comes back as a result with the connection error and null
            // SkuDetails, so this single ResponseCode check covers both the connection and the
            // query.
            var result = await QueryProductsAsync(m_productIds.ToArray());
            if (result.Result.ResponseCode != BillingResponseCode.Ok)
            {
                Message = string.Format("{0} [Cannot query inapp produt details. Error code is '{1}' with internal message '{2}']", EasyCaptureBase.Resources.EasyCaptureStrings.IDS_IAP_ERRORAPPSTORE, result?.Result?.ResponseCode, result?.Result?.DebugMessage);
                return null;
            }

            m_productDescriptions = result.SkuDetails;
            return m_productDescriptions;
        }


        /// <summary>
        /// When the client is already ready, a synthetic Ok result is built, so callers check only
        /// ResponseCode whether or not a connection was made.
        /// </summary>
        private async Task<BillingResult> EnsureIsConnectedAsync()
        {
            if (m_billingClient.IsReady)
            {
                return BillingResult.NewBuilder().SetResponseCode(BillingResponseCode.Ok).Build();
            }

            var result = await m_billingClient.StartConnectionAsync();
            return result;
        }

        /// <summary>
        /// Queries the given ids as subscription SKUs only; if the connection fails, no query is
        /// sent.
        /// </summary>
        private async Task<QuerySkuDetailsResult> QueryProductsAsync(IList<String> products)
        {
            var parameters = SkuDetailsParams.NewBuilder()
                .SetSkusList(products)
                .SetType(BillingClient.SkuType.Subs).Build();

            var result = await EnsureIsConnectedAsync();
            if (result.ResponseCode != BillingResponseCode.Ok)
            {
                // Do not try otherwise
                return new QuerySkuDetailsResult { Result = result, SkuDetails = null };
            }

            var detailsResult = await m_billingClient.QuerySkuDetailsAsync(parameters);
            return detailsResult;
        }


        /// <summary>
        /// PropertyChanged is raised only on an actual change. The property is set true at the
        /// start of PurchaseProduct and reset to false by the failure, cancel and completion paths.
        /// </summary>
        public bool IsPurchasing
        {
            get
            {
                return m_isPurchasing;
            }
            set
            {
                if(m_isPurchasing == value)
                {
                    return;
                }

                m_isPurchasing = value;
                RaisePropertyChanged("IsPurchasing");
            }
        }

        /// <summary>
        /// Only GetProductDescriptions writes this, to expose a Play query error to the UI.
        /// </summary>
        public string Message
        {
            get
            {
                return m_message;
            }
            private set
            {
                if(m_message == value)
                {
                    return;
                }

                m_message = value;
                RaisePropertyChanged("Message");
            }
        }

        /// <summary>
        /// On a connection failure, this method schedules itself again through the dispatcher after
        /// 60000 ms and repeats until a connection succeeds. On success, the answer arrives later
        /// in PurchaseResponseListener, which forwards it to OnPurchasesUpdated with isUserAction
        /// false.
        /// </summary>
        protected async void QueryOfflinePurchaseUpdates()
        {
            var connectionResult = await EnsureIsConnectedAsync();
            if (connectionResult.ResponseCode == BillingResponseCode.Ok)
            {
                LogHelper.LogInfo(m_logger, string.Format("InAppSubscriptionViewModel: Querying silently purchases update", new object[] { }));
                // Returns immediately; purchases are delivered to m_purchaseResponseListener.
                m_billingClient.QueryPurchasesAsync(BillingClient.SkuType.Subs, m_purchaseResponseListener);
            }
            else
            {
                LogHelper.LogInfo(m_logger, string.Format("InAppSubscriptionViewModel: Failed to query purchases update. Cannot contact Google Billing server. Error is {0} - {1}", connectionResult.ResponseCode, connectionResult.DebugMessage));
                LogHelper.LogInfo(m_logger, string.Format("InAppSubscriptionViewModel: Retrying in 60 sec.", new object[] { }));
                ExtendedDispatcher.Dispatcher.TimedInvoke(60000, () =>
                {
                    QueryOfflinePurchaseUpdates();
                });
            }
        }


        /// <summary>
        /// Async void, so callers cannot await it; the outcome is reported only through the events
        /// and IsPurchasing. When authorization succeeds, IsPurchasing stays true until the Play
        /// result reaches OnPurchasesUpdated or DoPurchaseProduct fails.
        /// </summary>
        public async void PurchaseProduct(Activity activity, SkuDetails product)
        {
            IsPurchasing = true;

            if (await AuthorizeProductPurchase(product))
            {
                DoPurchaseProduct(activity, product);
            }
            else
            {
                Exception authorizeException = new Exception(String.Format(EasyCaptureBase.Resources.EasyCaptureStrings.IDS_IAP_ERRORAUTHORIZATION, product.Title));

                LogHelper.LogException(m_logger, authorizeException);
                NotifyPurchaseFailure(product.Sku, authorizeException, TransactionPhase.AUTHORIZATION);

                // Make sure the user is up to date
                m_sessionManager.RefreshToken();
                
                IsPurchasing = false;
            }
        }


        /// <summary>
        /// Wraps the event-based web call in a TaskCompletionSource. The task is true only when the
        /// server call succeeds and answers true; a null product, a call error or a false answer
        /// all give false, so callers cannot tell a refusal from a failure.
        /// </summary>
        public Task<bool> AuthorizeProductPurchase(SkuDetails product)
        {
            var tcs = new System.Threading.Tasks.TaskCompletionSource<bool>();

            // Let's start by checking the authorization since it highly probable that the user has no subscription for life time
            if (product == null)
            {
                tcs.TrySetResult(false);
                return tcs.Task;
            }

            // Check in the subscription still accurate to authorize the purchase
            var client = WebServiceClient.Create();
            // The handler is attached before CanInAppPurchaseAsync starts, so a fast completion is
            // not missed.
            client.CanInAppPurchaseCompleted += (object sender, AsyncCompletedEventArgs<bool> e) =>
                {
                    if (e.Error == null)
                    {
                        LogHelper.LogInfo(m_logger, string.Format("InAppSubscriptionViewModel: The purchase of {0} on the Renmevik server for account {1} has been authorized? {2}", product.Sku, m_myRenmevikSubscription.AccountId,
                            e.Result));

                        tcs.TrySetResult(e.Result);
                    }
                    else
                    {
                        LogHelper.LogException(m_logger, string.Format("The request to authorize the purchase {0} on the  Renmevik server for account {1} has failed.", product.Sku,
                            m_myRenmevikSubscription.AccountId), e.Error);
                        tcs.TrySetResult(false);
                    }
                    
                };
            
            LogHelper.LogInfo(m_logger, string.Format("InAppSubscriptionViewModel: Requesting authorization to purchase {0} on Renmevik server for account {1}", product.Sku, m_myRenmevikSubscription.AccountId));
            client.CanInAppPurchaseAsync(product.Sku, m_sessionManager.SecurityToken);

            return tcs.Task;
        }


        /// <summary>
        /// Ensures a Play connection, raising PurchaseFailed with APPSTORE if that fails, then
        /// opens the Play purchase UI on the given activity. A successful launch only means the UI
        /// opened; the purchase itself is reported later through PurchaseUpdatedListener.
        /// </summary>
        protected async void DoPurchaseProduct(Activity activity, SkuDetails product)
        {
            if (product == null)
            {
                return;
            }

            LogHelper.LogInfo(m_logger, string.Format("InAppSubscriptionViewModel: User with account{0} triggered purchase of product {1}", m_myRenmevikSubscription.AccountId, product.Sku));

            var connectionResult = await EnsureIsConnectedAsync();
            if (connectionResult.ResponseCode != BillingResponseCode.Ok)
            {
                Exception googleStoreException = new Exception(string.Format("{0} [Cannot contact Google Store. Error code is '{1}' with internal message '{2}']", EasyCaptureBase.Resources.EasyCaptureStrings.IDS_IAP_ERRORAPPSTORE, connectionResult.ResponseCode, connectionResult.DebugMessage));
                LogHelper.LogException(m_logger, googleStoreException);

                IsPurchasing = false;
                NotifyPurchaseFailure(product.Sku, googleStoreException, TransactionPhase.APPSTORE);
                return;
            }

            // Create the actualy purchase request
            var builder = BillingFlowParams.NewBuilder()
                                           .SetSkuDetails(product);
            // LaunchBillingFlow answers synchronously and only about starting the flow.
            var purchaseResult = m_billingClient.LaunchBillingFlow(activity, builder.Build());
            // The launch error is routed through OnPurchasesUpdated with null purchases. A
            // UserCanceled code then only clears IsPurchasing, and any other code raises
            // PurchaseFailed with APPSTORE and an empty product id.
            if (purchaseResult.ResponseCode != BillingResponseCode.Ok)
            {
                // Notify that there is no changes in the purchase status, if we did not recover from error
                OnPurchasesUpdated(purchaseResult, null, true);
            }
        }

        /// <summary>
        /// Shared entry point for results of user purchases (isUserAction true) and silent queries
        /// (false); isUserAction is only logged. An Ok result with null purchases just clears
        /// IsPurchasing. Purchases are processed one after another, each awaited before the next,
        /// and only those accepted by ShouldHandlePurchase. A cancel clears IsPurchasing without
        /// raising an event. Other codes raise PurchaseFailed with an empty product id, because no
        /// SKU is known here.
        /// </summary>
        public async void OnPurchasesUpdated(BillingResult result, IList<Purchase> purchases, bool isUserAction)
        {

            if (result.ResponseCode == BillingResponseCode.Ok)
            {
                if (purchases == null)
                {
                    IsPurchasing = false;
                    return;
                }

                var logInfo = string.Format("InAppSubscriptionViewModel.OnPurchasesUpdated (isUserAction = {0}): {1} purchase(s) have been updated", isUserAction, purchases.Count);
                LogHelper.LogInfo(m_logger, logInfo);

                // Confirm all the known purchases in order to remove them from the local transaction queue.
                foreach (var purchase in purchases)
                {
                    if (ShouldHandlePurchase(purchase))
                    {
                        // The confirmation flag is true here, so each handled purchase also waits
                        // for the local subscription check before completion is reported.
                        await PushAndConfirmPurchase(purchase, true);
                    }
                }
                IsPurchasing = false;
            }
            else if (result.ResponseCode == BillingResponseCode.UserCanceled)
            {
                IsPurchasing = false;
            }
            else
            {
                Exception googleStoreException = new Exception(string.Format("{0} [In InAppSubscriptionViewModel.OnPurchasesUpdated. Error code is '{1}' with internal message '{2}']", EasyCaptureBase.Resources.EasyCaptureStrings.IDS_IAP_ERRORAPPSTORE, result.ResponseCode, result.DebugMessage));
                LogHelper.LogException(m_logger, googleStoreException);

                NotifyPurchaseFailure(string.Empty, googleStoreException, TransactionPhase.APPSTORE);
                IsPurchasing = false;
            }
        }

        /// <summary>
        /// Accepts a purchase only if it is in the Purchased state, carries at least one SKU, has a
        /// first SKU among the configured product ids, and is not yet acknowledged. For example, a
        /// pending purchase or one for a SKU not in m_productIds is only logged and skipped. Only
        /// the first SKU is compared.
        /// </summary>
        protected bool ShouldHandlePurchase(Purchase purchase)
        {
            var logInfo = string.Format("InAppSubscriptionViewModel.ShouldHandlePurchase: Determining if purchase with token {0} and Json {1} should be handled", purchase.PurchaseToken, purchase.OriginalJson);
            LogHelper.LogInfo(m_logger, logInfo);

            if (purchase.PurchaseState != PurchaseState.Purchased)
            {
                var logsInfo = string.Format("InAppSubscriptionViewModel.ShouldHandlePurchase: Purchase will not be handled since it is in {0} status", purchase.PurchaseState);
                LogHelper.LogInfo(m_logger, logsInfo);

                return false;
            }

            if (purchase.Skus == null || (purchase.Skus.Count == 0))
            {
                var logsInfo = string.Format("InAppSubscriptionViewModel.ShouldHandlePurchase: Purchase will not be handled since it has no Sku attached"); ;
                LogHelper.LogInfo(m_logger, logsInfo);

                return false;
            }

            if (m_productIds == null || m_productIds.Count == 0)
            {
                // This should not happen
                return false;
            }

            if (!m_productIds.Contains(purchase.Skus[0]))
            {
                // This does not correspond to this application (This may be specified in the PurchaseUpdatedListener but to be on the safe side)
                var logsInfo = string.Format("InAppSubscriptionViewModel.ShouldHandlePurchase: Purchase will not be handled since it has a Sku {0} that does not correspond to the application product Sku", purchase.Skus[0]);
                LogHelper.LogInfo(m_logger, logsInfo);

                return false;
            }

            // An acknowledged purchase has already gone through PushAndConfirmPurchase, so
            // processing it again would repeat server validation and raise PurchaseCompleted a
            // second time.
            if (IsPurchaseAcknowledged(purchase))
            {
                var logsInfo = string.Format("InAppSubscriptionViewModel.ShouldHandlePurchase: Purchase will not be handled since it is already aknowledged"); 
                LogHelper.LogInfo(m_logger, logsInfo);

                // The purchase is already complete
                return false;
            }

            logInfo = string.Format("InAppSubscriptionViewModel.ShouldHandlePurchase: Purchase will be handled");
            LogHelper.LogInfo(m_logger, logInfo);

            return true;
        }

        /// <summary>
        /// The order is required. The server call needs a security token, and acknowledgement with
        /// Play happens only after server validation succeeds. A purchase that fails validation
        /// therefore stays unacknowledged, and ShouldHandlePurchase accepts it again the next time
        /// Play reports it. A failed acknowledgement is only logged.
        /// </summary>
        private async Task PushAndConfirmPurchase(Purchase purchase, bool confirmSubscription)
        {
            LogHelper.LogInfo(m_logger, string.Format("InAppSubscriptionViewModel:  Pushing and confirming purchase  with token {0} (Details: {1})", purchase.PurchaseToken, purchase.OriginalJson));

            // Make sure we are initialized with a valid security token
            await WaitForSecurityTokenAsync();

            // On failure, RequestSubscriptionUpdateAsync has already raised PurchaseFailed with
            // DFSERVER, so this path only clears IsPurchasing.
            var updateResult = await RequestSubscriptionUpdateAsync(purchase, purchase.Skus[0]);
            if (!updateResult)
            {
                IsPurchasing = false;
                // Will be notified by the failure, if it has not been done yet
                return;
            }

            // For a purchase accepted by ShouldHandlePurchase the JSON still reads unacknowledged,
            // so this normally requests the acknowledgement.
            if (updateResult && !IsPurchaseAcknowledged(purchase))
            {
                LogHelper.LogInfo(m_logger, string.Format("InAppPurchaseViewModel: Acknowledging the purchase for token {0}", purchase.PurchaseToken));

                var param = AcknowledgePurchaseParams.NewBuilder()
                             .SetPurchaseToken(purchase.PurchaseToken)
                             .Build();
                var result = await m_billingClient.AcknowledgePurchaseAsync(param);

                if(result.ResponseCode != BillingResponseCode.Ok)
                {
                    Exception googleStoreException = new Exception(string.Format("InAppPurchaseViewModel: unable to acknowledge the purchase. Error code is {0}, {1}", result.ResponseCode, result.DebugMessage));
                    LogHelper.LogException(m_logger, googleStoreException);

                    // Does not return, we should to try to sync the subscription first, Still, the subscription will be notified again later
                }
            }

            // And then check everything is ok from this client
            var confirmResult = true;
            // With false, the local check is skipped and completion is reported right away.
            if (confirmSubscription)
            {
                confirmResult = await ConfirmSubscriptionMatchAsync(purchase.Skus[0]);
            }

            if (confirmResult)
            {
                // Note: NotifyPurchaseFailure is notified from the ConfirmSubscriptionMatch
                NotifyPurchaseComplete(purchase.Skus[0]);
            }
            // Cleared whether or not confirmation succeeded, so the UI leaves its busy state in
            // both cases.
            IsPurchasing = false;
        }

        /// <summary>
        /// Sends the SKU and, as receipt data, the Play purchase token to the server. Success needs
        /// both no transport error and ValidateReceiptOk. Otherwise PurchaseFailed is raised with
        /// DFSERVER and a message holding either the error or the two status codes, and the task
        /// completes false.
        /// </summary>
        private Task<bool> RequestSubscriptionUpdateAsync(Purchase purchase, string productId)
        {
            var tcs = new System.Threading.Tasks.TaskCompletionSource<bool>();

            ValidateReceiptRequest request = new ValidateReceiptRequest();
            request.InAppProductId = productId;
            request.ReceiptData = purchase.PurchaseToken;

            var client = WebServiceClient.Create();
            client.ValidateReceiptCompleted += (object sender, AsyncCompletedEventArgs<ValidateReceiptResult> e) =>
                {
                    // e.Result is read only when e.Error is null, so a failed call does not touch
                    // a missing result.
                    if ((e.Error == null) && (e.Result.OperationStatus == ValidateReceiptOperationStatusEnum.ValidateReceiptOk))
                    {
                        LogHelper.LogInfo(m_logger, string.Format("InAppSubscriptionViewModel: The validation of the purchase {0} on the  Renmevik Server for account {1} has succeeded", productId, m_myRenmevikSubscription.AccountId));
                        tcs.TrySetResult(true);
                    }
                    else
                    {
                        string message = string.Format("The validation of the purchase {0} on the  Renmevik Server has failed.", productId);
                        
                        LogHelper.LogError(m_logger, string.Format("The validation of the purchase {0} on the  Renmevik Server for account {1} has failed", productId, m_myRenmevikSubscription.AccountId));
                        if (e.Error != null)
                        {
                            message += string.Format("Error is {0}", e.Error);
                            LogHelper.LogException(m_logger, string.Format("Call to ValidateReceiptAsync failed"), e.Error);
                        }
                        else
                        {
                            message += string.Format("Status codes are {0} with {1}", e.Result.OperationStatus, e.Result.AppStoreValidationStatus);
                            LogHelper.LogError(m_logger, string.Format("The reason of failure is OperationStatus = {0}, AppStoreValidationStatus = {1}", e.Result.OperationStatus, e.Result.AppStoreValidationStatus));
                        }

                        var FullMessage = string.Format("{0} [{1}]", EasyCaptureBase.Resources.EasyCaptureStrings.IDS_IAP_ERRORDFSERVER, message);
                        NotifyPurchaseFailure(productId, new Exception (FullMessage), TransactionPhase.DFSERVER);

                        tcs.TrySetResult(false);
                    }
                };

            LogHelper.LogInfo(m_logger, string.Format("InAppSubcriptionViewModel: Requesting validation {0} by DF Server for account {1}", productId, m_myRenmevikSubscription.AccountId));
            client.ValidateReceiptAsync(request, m_sessionManager.SecurityToken);

            return tcs.Task;
        }

        /// <summary>
        /// Subscribes to the subscription's PropertyChanged, then refreshes the session token so
        /// the subscription reloads from the server. If HasSubscription turns up false, the check
        /// fails with LOCALDEVICE and unsubscribes. If it is true, the handler waits. An IsValid
        /// notification unsubscribes and completes with IsValid, raising LOCALDEVICE when false.
        /// The task completes only when one of these notifications arrives.
        /// </summary>
        private Task<bool> ConfirmSubscriptionMatchAsync(string productId)
        {
            LogHelper.LogInfo(m_logger, string.Format("InAppSubscriptionViewModel: Confirming subscription to {0} match for account {1}", productId, m_myRenmevikSubscription.AccountId));

            var tcs = new System.Threading.Tasks.TaskCompletionSource<bool>();

            // We can hook onto those properties as their getter poll the status from the server
            PropertyChangedEventHandler localHandler = null;
            // Declared before assignment so the lambda can remove itself from the event.
            localHandler = (object sender, PropertyChangedEventArgs e) =>
                {
                    if (IsProperty(sender, e, "HasSubscription"))
                    {
                        // Check if this is an in app purchase
                        if (!m_myRenmevikSubscription.HasSubscription)
                        {
                            string FinalMessage = string.Format("Subscription {0} does not match for account {1}", productId, m_myRenmevikSubscription.AccountId);

                            Exception localException = new Exception(string.Format("{0} [{1}]", EasyCaptureBase.Resources.EasyCaptureStrings.IDS_IAP_ERRORLOCALDEVICE, FinalMessage));
                            LogHelper.LogException(m_logger, localException);

                            NotifyPurchaseFailure(productId, localException, TransactionPhase.LOCALDEVICE);
                            m_myRenmevikSubscription.PropertyChanged -= localHandler;

                            tcs.TrySetResult(false);
                            return;
                        }

                        // And use the IsValid property to wait for the subscription to reflect the change
                    }
                    else if (IsProperty(sender, e, "IsValid"))
                    {
                        m_myRenmevikSubscription.PropertyChanged -= localHandler;
                        
                        if (!m_myRenmevikSubscription.IsValid)
                        {
                            var FinalMessage = string.Format("User has a subscription but it is still not valid. Subscription {0} for account {1}. Has Expired?: {2}, Is quota exceeded: {3}",
                                new object[] {
                                        productId,
                                        m_myRenmevikSubscription.AccountId,
                                        m_myRenmevikSubscription.HasExpired,
                                        m_myRenmevikSubscription.IsQuotaExceeded });

                            Exception localException = new Exception(string.Format("{0} [{1}]", EasyCaptureBase.Resources.EasyCaptureStrings.IDS_IAP_ERRORLOCALDEVICE, FinalMessage));
                            LogHelper.LogException(m_logger, localException);

                            NotifyPurchaseFailure(productId, localException, TransactionPhase.LOCALDEVICE);
                            tcs.TrySetResult(false);

                            return;
                        }
                        
                        LogHelper.LogInfo(m_logger, string.Format("InAppSubscriptionViewModel: Subscription {0} matches for account {1}", productId, m_myRenmevikSubscription.AccountId));
                        tcs.TrySetResult(true);
                    }
                };
            // Subscribing before RefreshToken means notifications raised during the refresh are
            // not missed.
            m_myRenmevikSubscription.PropertyChanged += localHandler;
           
            // Let's start by pushing new information from server
            m_sessionManager.RefreshToken();

            return tcs.Task;
        }

        /// <summary>
        /// The product id is empty when the failing Play result named no SKU. Handlers run
        /// synchronously on the calling thread.
        /// </summary>
        private void NotifyPurchaseFailure(string productId, Exception exception, TransactionPhase transactionPhase)
        {
            if (PurchaseFailed != null)
            {
                PurchaseFailed(productId, exception, transactionPhase);
            }
        }

        private void NotifyPurchaseComplete(string productId)
        {
            if (PurchaseCompleted != null)
            {
                PurchaseCompleted(productId);
            }
        }

        /// <summary>
        /// Completes true once a non-null token is seen, either already set or on a later
        /// SecurityToken change. The handler is attached before the direct check, so a token set
        /// between the two is still caught, and TrySetResult makes a second completion harmless.
        /// </summary>
        private Task<bool> WaitForSecurityTokenAsync()
        {
            var tcs = new System.Threading.Tasks.TaskCompletionSource<bool>();

            // Set or update the eventual dev security token
            m_sessionManager.PropertyChanged += (sender, e) =>
            {
                if (IsProperty(sender, e, "SecurityToken"))
                {
                    if (m_sessionManager.SecurityToken != null)
                    {
                        tcs.TrySetResult(true);
                    }
                }
            };

            // Let's see first if it is already set
            if (m_sessionManager.SecurityToken != null)
            {
                tcs.TrySetResult(true);
            }

            return tcs.Task;
        }

        /// <summary>
        /// A plain substring search on the purchase JSON: a null purchase or null or empty JSON
        /// counts as not acknowledged. The text must match exactly, with no whitespace around the
        /// colon; for example {"acknowledged":true} gives true.
        /// </summary>
        private bool IsPurchaseAcknowledged(Purchase purchase)
        {
            if (purchase == null || null == purchase.OriginalJson)
            {
                return false;
            }

            if (String.IsNullOrEmpty(purchase.OriginalJson))
            {
                return false;
            }

            if (purchase.OriginalJson.Contains("\"acknowledged\":true"))
            {
                return true;
            }

            return false;
        }

        #endregion PublicMethods

    }
}
