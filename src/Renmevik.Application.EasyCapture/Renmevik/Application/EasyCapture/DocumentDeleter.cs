/*
 * Deletes organizer documents after the user confirms in a dialog, and reports the outcome through
 * three static events. Confirmed matches go into a shared pending list before the delete is
 * requested. Success is raised later, when the global presenter cache removes a match that is
 * still pending. Cancel raises DocumentDeletionCanceled, and an exception from the delete raises
 * DocumentDeletionException. The cache subscription is made once, on the first delete, from that
 * match's presenter context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using AndroidX.AppCompat.App;

using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.Common.Statistics;
using Renmevik.Component.ReporterLib;
using Renmevik.Model.Presenter;

using Resource = Renmevik.Application.EasyCapture.Resource;

namespace Renmevik.Application.EasyCapture
{
    public static class DocumentDeleter
    {
        /// <summary>
        /// Holds the matches that were confirmed for deletion but not yet seen leaving the cache.
        /// Only these matches produce a success event.
        /// </summary>
        private static List<IPresenterItemMatch> s_matchWaitingDeletion = new List<IPresenterItemMatch>();
        /// <summary>
        /// Set after the first subscription, so later deletes do not add the removal handler again.
        /// </summary>
        private static bool s_registeredToGlobalCache;

        public static event DocumentDeletionSuccessfulHandler DocumentDeletionSuccessful;
        public static event DocumentDeletionExceptionHandler DocumentDeletionException;
        public static event DocumentDeletionCanceledHandler DocumentDeletionCanceled;

        public static void DeleteDocument(Activity activity, IPresenterItemMatch piMatch)
        {
            Guard.ArgumentNull("activity", activity);
            Guard.ArgumentNull("piMatch", piMatch);

            var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(activity, Resource.Style.DialogTheme);
            builder.SetTitle(EasyCaptureStrings.IDS_DELETE_ITEM);
            builder.SetMessage(EasyCaptureStrings.IDS_CONFIRM_DELETE_DOCUMENT);
            builder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL,
                (object sender, DialogClickEventArgs e) =>
                {
                    if (DocumentDeletionCanceled != null)
                        DocumentDeletionCanceled();
                });
            builder.SetPositiveButton(EasyCaptureStrings.IDS_DELETE,
                (object sender, DialogClickEventArgs e) =>
                {
                    // The match is added before the delete call, so a removal raised during that
                    // call is still matched to this request.
                    s_matchWaitingDeletion.Add(piMatch);
                    DoDocumentDelete(activity, piMatch);
                });
            var alert = builder.Create();
            alert.Show();
        }

        public static void DeleteDocuments(Activity activity, IEnumerable<IPresenterItemMatch> piMatches)
        {
            Guard.ArgumentNull("activity", activity);
            Guard.ArgumentNull("piMatches", piMatches);

            var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(activity, Resource.Style.DialogTheme);
            builder.SetTitle(EasyCaptureStrings.IDS_DELETE_ITEM);
            // The count is taken when the dialog is built. An empty sequence shows 0 and deletes
            // nothing on confirm.
            builder.SetMessage(EasyCaptureStrings.IDS_CONFIRM_DELETE_N_DOCUMENTSFormat(piMatches.Count()));
            builder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL,
                 (object sender, DialogClickEventArgs e) =>
                 {
                     if (DocumentDeletionCanceled != null)
                         DocumentDeletionCanceled();
                 });
            builder.SetPositiveButton(EasyCaptureStrings.IDS_DELETE,
                (object sender, DialogClickEventArgs e) =>
                {
                    s_matchWaitingDeletion.AddRange(piMatches);
                    foreach (var match in piMatches)
                        DoDocumentDelete(activity, match);
                });
            var alert = builder.Create();
            alert.Show();
        }

        private static void GlobalCacheManager_PresenterDataGlobalCache_PresenterItemMatchRemoved(IPresenterItemMatch presenterItemMatch, int index)
        {
            // Matches that are not pending raise no event when they are removed. A pending match
            // is dropped from the list first, so each request is reported once.
            if (s_matchWaitingDeletion.Contains(presenterItemMatch))
            {
                s_matchWaitingDeletion.Remove(presenterItemMatch);
                if (DocumentDeletionSuccessful != null)
                    DocumentDeletionSuccessful(presenterItemMatch);
            }
        }

        private static void DoDocumentDelete(Activity activity, IPresenterItemMatch piMatch)
        {
            // These checks run outside the try block, so anything they throw reaches the dialog
            // click handler instead of DocumentDeletionException.
            Guard.ArgumentInvalid("piMatch.State", piMatch.State, PresenterItemStateEnum.PartiallyComplete);
            Guard.ArgumentInvalid("piMatch.State", piMatch.State, PresenterItemStateEnum.RetrievingData);
            Guard.ArgumentInvalid("piMatch.State", piMatch.State, PresenterItemStateEnum.Adding);

            if (!s_registeredToGlobalCache)
            {
                piMatch.PresenterContext.GlobalCacheManager.PresenterDataGlobalCache.PresenterItemMatchRemoved += GlobalCacheManager_PresenterDataGlobalCache_PresenterItemMatchRemoved;
                s_registeredToGlobalCache = true;
            }

            try
            {
                var sApp = (RenmevikExpressApplication)activity.Application;
                string category = StatisticsTrackingEventCategory.Deleted.ToString();
                string action = StatisticsTrackingEventAction.Document.ToString();
                // A CollectionId of -1 labels the event as a local delete; any other id counts as
                // a cloud delete. The event is sent before the delete, so it is recorded even if
                // the delete throws.
                string label = piMatch.ContentReference.CollectionId == -1 ? StatisticsTrackingEventLabel.FromLocal.ToString() : StatisticsTrackingEventLabel.FromCloud.ToString();
                sApp.SendGoogleAnalyticsEvent(category, action, label);

                sApp.ApplicationController.ApplicationViewModel.DeleteDocument(piMatch);
            }
            catch (Exception ex)
            {
                // The match leaves the pending list and gets its reference path and state attached
                // only when an exception handler is subscribed.
                if (DocumentDeletionException != null)
                {
                    s_matchWaitingDeletion.Remove(piMatch);
                    ExceptionFactory.AddHelpData(ex, "DCPReference", piMatch.ContentReference.ToPathStringForm());
                    ExceptionFactory.AddHelpData(ex, "State", piMatch.State.ToString());
                    DocumentDeletionException(ex);
                }
            }
        }
    }
}
