/*
 * Opens the Android share sheet for a match or collection item, sending a share code as plain text
 * with the item's name as the subject. ShareItem accepts only match or collection items and routes
 * them by whether they also carry synchronization state. Items with that state go to
 * ShareLocalItem, which checks for a valid subscription and for synchronization before it shares
 * through the application's remote presenter context. Other items go straight to ShareRemoteItem,
 * which uses the item's own context. Both paths await GetShareItemAsync and GetItemNameAsync,
 * which turn PropertyChanged notifications into tasks.
 */
namespace Renmevik.Application.EasyCapture
{
	using Android.Content;
	using Renmevik.Common;
	using Renmevik.Component.ReporterLib;
	using Renmevik.Library.Synchronization;
	using Renmevik.Model.Presenter;
	using Renmevik.Model.Session;
	using Renmevik.ViewModel;
	using Renmevik.ViewModel.Publisher;
	using System;
	using System.ComponentModel;
	using System.Threading.Tasks;

	public static class ShareItemHelper
	{
		/// <summary>
		/// Shares the item.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="itemToShare">Item to share.</param>
		public static void ShareItem(Android.Content.Context context, IPresenterItem itemToShare)
		{
			// Both arguments go through Guard before any dispatch.
			Guard.ArgumentNull(nameof(context), context);
			Guard.ArgumentNull(nameof(itemToShare), itemToShare);

			// Match is tested before collection, so an item that implements both is handled as a
			// match; any other item type throws NotSupportedException.
			if (itemToShare is IPresenterItemMatch matchItem)
			{
				if (itemToShare is IPresenterItemSynchronization synchItem)
				{
					ShareLocalItem(context, itemToShare);
				}
				else
				{
					ShareRemoteItem(context, itemToShare);
				}
			}
			else if (itemToShare is IPresenterItemCollection collItem)
			{
				if (itemToShare is IPresenterItemSynchronization synchItem)
				{
					ShareLocalItem(context, itemToShare);
				}
				else
				{
					ShareRemoteItem(context, itemToShare);
				}
			}
			else
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Shares the local item.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="itemToShare">Item to share.</param>
		private static async void ShareLocalItem(Android.Content.Context context, IPresenterItem itemToShare)
		{
			// Local items take the application-wide remote presenter context instead of the item's
			// own context. This assumes context is an Activity whose Application is a
			// RenmevikExpressApplication.
			var sysViewModel = ((context as Android.App.Activity).Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel;
			// Runs as async void, so ShareItem returns before the share code arrives and the
			// chooser opens later.
			var presenterContext = sysViewModel.RemotePresenterContext;

			var itemSynch = itemToShare as IPresenterItemSynchronization;
			// ShareItem routes only synchronized items here, so this branch logs an error only
			// when another caller passes a different item.
			if (itemSynch == null)
			{
				((context as Android.App.Activity).Application as RenmevikExpressApplication).ApplicationController.SystemUIHandler.LogError("Try to share an invalid item");
				return;
			}

			var subscription = SynchronizationScheduler.Instance.myRenmevikSubscription;
			// Without a valid subscription, the promo activity opens with a share-specific title,
			// text and image, and nothing is shared.
			if (subscription == null || !subscription.IsValid)
			{
				var act = new Intent(context as Android.App.Activity, typeof(PromoMyRenmevikActivity));
				act.PutExtra(PromoMyRenmevikActivity.PromoTitle, Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_SHARE_TITLE);
				act.PutExtra(PromoMyRenmevikActivity.PromoText, Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_SHARE_MSG);
				act.PutExtra(PromoMyRenmevikActivity.PromoImageId, Resource.Drawable.cocarde_export);
				context.StartActivity(act);
				return;
			}

			// The checks run in order: a missing subscription, then a match outside the synced
			// collection, then an item not yet synchronized; the last two each log an analytics
			// event, show a dialog and stop.
			if (itemSynch is IPresenterItemMatch && !itemSynch.IsInSyncCollection)
			{
				((context as Android.App.Activity).Application as RenmevikExpressApplication).SendGoogleAnalyticsEvent(Renmevik.Common.Statistics.StatisticsTrackingEventCategory.Shared.ToString(), Renmevik.Common.Statistics.StatisticsTrackingEventAction.ShareVideo.ToString(), Renmevik.Common.Statistics.StatisticsTrackingEventLabel.MoveToCloudRequired.ToString());

				using (AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(context, Resource.Style.AppCompatAlertDialogStyle))
				{
					builder.SetTitle(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_SHARE_NOTSYNC_TITLE);
					builder.SetMessage(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_SHARE_NOTSYNC_MSG);
					builder.SetCancelable(true);
					builder.SetNegativeButton(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_CANCEL, (IDialogInterfaceOnClickListener)null);
					// The Move button opens the move-to dialog with the match preset on it.
					builder.SetNeutralButton(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_MOVE, new EventHandler<DialogClickEventArgs>((sender, e) =>
					{
						var dial = OrganizerCollListMoveToDialog.CreateDialog();
						if (itemToShare is IPresenterItemMatch)
						{
							dial.PresenterItemMatch = (IPresenterItemMatch)itemToShare;
						}
						dial.Show((context as AndroidX.AppCompat.App.AppCompatActivity).SupportFragmentManager, nameof(OrganizerCollListMoveToDialog));
					}));
					builder.Create().Show();
				}

				return;
			}

			// An item in the synced collection that has not been synchronized yet offers the
			// synchronization status dialog instead of a share.
			if (!itemSynch.HasBeenSynchronized)
			{
				((context as Android.App.Activity).Application as RenmevikExpressApplication).SendGoogleAnalyticsEvent(Renmevik.Common.Statistics.StatisticsTrackingEventCategory.Shared.ToString(), Renmevik.Common.Statistics.StatisticsTrackingEventAction.ShareVideo.ToString(), Renmevik.Common.Statistics.StatisticsTrackingEventLabel.NotYetSynced.ToString());

				using (AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(context, Resource.Style.AppCompatAlertDialogStyle))
				{
					builder.SetTitle(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_SHARE_NOTSYNCYET__NOTSCHED_TITLE);
					builder.SetMessage(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_SHARE_NOTSYNCYET_NOTSCHED_MSG);
					builder.SetCancelable(true);
					builder.SetNegativeButton(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_CANCEL, (IDialogInterfaceOnClickListener)null);
					builder.SetNeutralButton(Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_SYNCSTATUS_TITLE, new EventHandler<DialogClickEventArgs>((sender, e) =>
					{
						var dial = SynchronizationStatusDialog.CreateDialog();
						dial.Show((context as AndroidX.AppCompat.App.AppCompatActivity).SupportFragmentManager, nameof(SynchronizationStatusDialog));
					}));
					builder.Create().Show();
				}

				return;
			}

			// The share code is requested first and the name awaited second; both depend on
			// PropertyChanged events, so neither await finishes if the event never brings a usable
			// value.
			var lsi = await GetShareItemAsync(itemToShare, presenterContext);
			var name = await GetItemNameAsync(itemToShare);

			// Any status other than Ready ends the method after the awaits with no chooser and no
			// success event.
			if (lsi.Status == State.Ready)
			{
				((context as Android.App.Activity).Application as RenmevikExpressApplication).SendGoogleAnalyticsEvent(Renmevik.Common.Statistics.StatisticsTrackingEventCategory.Shared.ToString(), Renmevik.Common.Statistics.StatisticsTrackingEventAction.ShareVideo.ToString(), Renmevik.Common.Statistics.StatisticsTrackingEventLabel.Success.ToString());

				// ACTION_SEND with type text/plain carries the share code as text and the name as
				// the subject, wrapped in a chooser titled with the sharing string.
				var intent = new Intent(Intent.ActionSend);
				intent.AddFlags(ActivityFlags.NewDocument);
				intent.SetType("text/plain");
				intent.PutExtra(Intent.ExtraText, lsi.ShareCode);
				intent.PutExtra(Intent.ExtraSubject, name);
				context.StartActivity(Intent.CreateChooser(intent, Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_SHARE_SHARING));
			}
		}

		/// <summary>
		/// Shares the remote item.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="itemToShare">Item to share.</param>
		private static async void ShareRemoteItem(Android.Content.Context context, IPresenterItem itemToShare)
		{
			// Same final step as the local path, but it uses the item's own presenter context and
			// skips the subscription, sync and analytics steps.
			var presenterContext = itemToShare.PresenterContext;

			ILocalShareItem lsi = await GetShareItemAsync(itemToShare, presenterContext);

			var name = await GetItemNameAsync(itemToShare);

			if (lsi.Status == State.Ready)
			{
				var intent = new Intent(Intent.ActionSend);
				intent.AddFlags(ActivityFlags.NewDocument);
				intent.SetType("text/plain");
				intent.PutExtra(Intent.ExtraText, lsi.ShareCode);
				intent.PutExtra(Intent.ExtraSubject, name);
				context.StartActivity(Intent.CreateChooser(intent, Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_SHARE_SHARING));
			}
		}

		/// <summary>
		/// Gets the share item async.
		/// </summary>
		/// <returns>The share item async.</returns>
		/// <param name="presenterItem">Presenter item.</param>
		/// <param name="presenterContext">Presenter context.</param>
		private static Task<ILocalShareItem> GetShareItemAsync(IPresenterItem presenterItem, IPresenterContext presenterContext)
		{
			// Builds a LocalShareItem from the context's session manager and share-URL retriever,
			// then completes the task from its events. A Status change to anything other than
			// None, Processing, Empty or Ready completes it at once. Ready completes it only when
			// ShareCode changes, so the code is set by then.
			ISessionManager sessionManager = presenterContext.SessionManager;
			IShareUrlDataRetriever shareUrlRetriever = presenterContext.LibraryDataRetrieverFactory.CreateShareUrlDataRetriever();

			LocalShareItem lsi = new LocalShareItem(sessionManager, shareUrlRetriever);

			TaskCompletionSource<ILocalShareItem> tcs = new TaskCompletionSource<ILocalShareItem>();

			lsi.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == nameof(lsi.Status))
				{
					var state = lsi.Status;

					if (state != State.None && state != State.Processing && state != State.Empty && state != State.Ready)
					{
						// TrySetResult keeps only the first completion; later events are ignored.
						tcs.TrySetResult(lsi);
					}
				}

				if (e.PropertyName == nameof(lsi.ShareCode))
				{
					//wait ready state
					var state = lsi.Status;
					if (state == State.Ready)
					{
						tcs.TrySetResult(lsi);
					}
				}
			};

			// The handler is attached before PresenterItem is set, so events raised by this
			// assignment are still caught.
			lsi.PresenterItem = presenterItem; // Start to get the url
			var code = lsi.ShareCode;

			return tcs.Task;
		}

		/// <summary>
		/// Gets the name of the item async.
		/// </summary>
		/// <returns>The item name async.</returns>
		/// <param name="presenterItem">Presenter item.</param>
		private static Task<string> GetItemNameAsync(IPresenterItem presenterItem)
		{
			// Completes with the item's Name, either at once when it is already set or at the
			// first Name change that brings a non-null value.
			var tcs = new TaskCompletionSource<string>();

			PropertyChangedEventHandler handler = null;

			handler = (sender, e) =>
			{
				if (BindableObject.IsProperty(sender, e, nameof(presenterItem.Name)) && presenterItem.Name != null)
				{
					// The handler removes itself before completing, so later Name changes are not
					// seen.
					presenterItem.PropertyChanged -= handler;
					tcs.TrySetResult(presenterItem.Name);
				}
			};

			// Subscribing before reading Name means that a name arriving between the check and the
			// subscription still completes the task; when Name is already set, the handler is
			// removed right away.
			presenterItem.PropertyChanged += handler;

			if (presenterItem.Name != null)
			{
				presenterItem.PropertyChanged -= handler;
				tcs.TrySetResult(presenterItem.Name);
			}

			return tcs.Task;
		}
	}
}
