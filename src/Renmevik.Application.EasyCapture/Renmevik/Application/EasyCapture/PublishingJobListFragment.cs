/*
 * Lists publishing jobs in a RecyclerView, shows a no-connection caption while the publisher is
 * paused, and lets the user act on failed jobs. The DocumentPublisherViewModel setter subscribes
 * the fragment through PropertyChangedEventManager to the publisher's State and PublishingJobs and
 * to each job's State and Progress. ReceiveWeakEvent then routes each change to the caption, to a
 * full adapter refresh, or to an in-place update of one visible row. The adapter is created once
 * in OnCreateView, and later view-model changes are pushed into it. Tapping a row whose job has an
 * error opens a dialog that offers a retry or a problem report mailing the log files.
 */
using AndroidX.AppCompat.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Content;
using Android.Widget;
using Android.Content.PM;
using AndroidX.Core.Content;

using Renmevik.Library.Publishing;

using Renmevik.Application.EasyCaptureBase.Resources;

using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.ComponentModel;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Represents the fragment that displays publishing jobs and the status of publishing
	/// </summary>
	public class PublishingJobListFragment : AppCompatDialogFragment, IWeakEventListener
	{
		#region Private Member

		private Renmevik.ViewModel.Publisher.IDocumentPublisherViewModel m_documentPublisherViewModel;
		/// <summary>
		/// This field survives view recreation because OnCreateView only creates the adapter when
		/// it is null, so the same adapter and its view model are reused.
		/// </summary>
		private PublishingJobRecyclerAdapter m_adapter;

		private const int WRITE_EXTERNAL_STORAGE_REQUEST_PERMISSION = 302;

		#endregion

		#region Construction/Desctruction

		public PublishingJobListFragment() : base()
		{

		}

		protected PublishingJobListFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
		#endregion

		#region Public Member

		public Renmevik.ViewModel.Publisher.IDocumentPublisherViewModel DocumentPublisherViewModel
		{
			get { return m_documentPublisherViewModel; }
			// The old publisher's listeners are removed before the new publisher is attached. The
			// two update calls do nothing when there is no adapter or view yet, as when this is
			// set before OnCreateView; the adapter then picks up the view model there.
			set
			{
				if (m_documentPublisherViewModel != null)
				{
					PropertyChangedEventManager.RemoveListener(m_documentPublisherViewModel, this, "State");
					PropertyChangedEventManager.RemoveListener(m_documentPublisherViewModel, this, "PublishingJobs");
				}

				m_documentPublisherViewModel = value;

				this.UpdatePublishingJobs();
				this.UpdatePublisherState();

				if (m_documentPublisherViewModel != null)
				{
					PropertyChangedEventManager.AddListener(m_documentPublisherViewModel, this, "State");
					PropertyChangedEventManager.AddListener(m_documentPublisherViewModel, this, "PublishingJobs");

					// Per-job listeners let ReceiveWeakEvent redraw just one row when a job's
					// State or Progress changes.
					if (m_documentPublisherViewModel.PublishingJobs != null)
					{
						foreach (var item in m_documentPublisherViewModel.PublishingJobs)
						{
							PropertyChangedEventManager.AddListener(item, this, "State");
							PropertyChangedEventManager.AddListener(item, this, "Progress");
						}
					}
				}

			}
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Setting the host activity's title is a side effect of creating this view.
			Activity.Title = EasyCaptureStrings.IDS_UPLOADING;

			var view = inflater.Inflate(Resource.Layout.dialog_publishingjoblist, container, false);

			using (var recyclerView = view.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.dialog_publishingjoblist_recyclerview))
			{
				if (recyclerView != null)
				{
					recyclerView.SetLayoutManager(new AndroidX.RecyclerView.Widget.LinearLayoutManager(Activity));

					// The adapter is created only on the first view, taking whatever view model
					// was assigned before.
					if (m_adapter == null)
					{
						m_adapter = new PublishingJobRecyclerAdapter();
						m_adapter.DocumentPublisherViewModel = DocumentPublisherViewModel;
					}
					recyclerView.SetAdapter(m_adapter);
				}
			}

			using (var textView = view.FindViewById<TextView>(Resource.Id.dialog_publishingjoblist_message_text))
			{
				if (textView != null)
				{
					// The caption text is always the no-connection message; whether it shows is
					// decided by UpdatePublisherState.
					textView.Text = EasyCaptureStrings.IDS_PUBLISHING_NOCONNECTION;
				}
			}

			using (var imageView = view.FindViewById<ImageView>(Resource.Id.dialog_publishingjoblist_message_icon))
			{
				if (imageView != null)
				{
					// SrcAtop keeps the icon's shape and replaces its color with the error color.
					imageView.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(UIHelper.GetColor(Activity, Resource.Color.publishing_error), Android.Graphics.PorterDuff.Mode.SrcAtop));
				}
			}

			return view;
		}

		public override void OnResume()
		{
			base.OnResume();

			if (m_adapter != null)
			{
				// Taps are handled only while the fragment is resumed; OnPause removes the handler
				// again.
				m_adapter.ItemClick += RecyclerViewAdapter_ItemClick;
			}
		}

		public override void OnPause()
		{
			base.OnPause();
			if (m_adapter != null)
			{
				m_adapter.ItemClick -= RecyclerViewAdapter_ItemClick;
			}
		}

		/// <summary>
		/// This returns null when the view is gone or no laid-out holder has that position, such as
		/// a row scrolled off screen; callers treat null as nothing to update.
		/// </summary>
		public AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder GetViewHolderByPosition(int position)
		{
			if (!this.IsViewValid())
				return null;

			using (var recyclerView = this.View.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.dialog_publishingjoblist_recyclerview))
			{
				if (null != recyclerView)
				{
					return recyclerView.FindViewHolderForLayoutPosition(position);
				}
			}

			return null;
		}


		/// <summary>
		/// Only PropertyChangedEventManager events are handled. Changes on the publisher return
		/// true, while job changes are applied to their row but return false.
		/// </summary>
		public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			bool handled = false;

			if (managerType == typeof(PropertyChangedEventManager))
			{
				if ((sender != null) && (sender == DocumentPublisherViewModel))
				{
					if (Renmevik.Common.BindableObject.IsProperty(sender, (e as System.ComponentModel.PropertyChangedEventArgs), "State"))
					{
						this.UpdatePublisherState();
					}
					else if (Renmevik.Common.BindableObject.IsProperty(sender, (e as System.ComponentModel.PropertyChangedEventArgs), "PublishingJobs"))
					{
						// When PublishingJobs changes, every current job gets State and Progress
						// listeners, and the whole list is redrawn if the view still exists.
						if (DocumentPublisherViewModel.PublishingJobs != null)
						{
							foreach (var item in DocumentPublisherViewModel.PublishingJobs)
							{
								PropertyChangedEventManager.AddListener(item, this, "State");
								PropertyChangedEventManager.AddListener(item, this, "Progress");
							}

							if (this.IsViewValid())
							{
								using (var recyclerView = this.View.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.dialog_publishingjoblist_recyclerview))
								{
									if (recyclerView != null)
									{
										recyclerView.GetAdapter().NotifyDataSetChanged();
									}
								}
							}
						}
					}

					handled = true;
				}
				else if ((sender != null) && (sender is PublishingJobItem))
				{
					var changedPublishingJobItem = (sender as PublishingJobItem);
					if (changedPublishingJobItem != null)
					{
						// The index stays -1 when the job is no longer in the list. Otherwise
						// ToList gives the job's position; for a job at index 2, the row at layout
						// position 2 receives only the changed property.
						int index = -1;
						if (DocumentPublisherViewModel != null && DocumentPublisherViewModel.PublishingJobs != null)
						{
							if (DocumentPublisherViewModel.PublishingJobs.Contains(changedPublishingJobItem))
							{
								index = DocumentPublisherViewModel.PublishingJobs.ToList().IndexOf(changedPublishingJobItem);
							}
						}

						var holder =
							GetViewHolderByPosition(index) as PublishingJobListRecyclerViewHolder;
						if (holder != null)
						{
							PublishingJobListRecyclerViewHolder.UpdateRecyclerViewHolderWithPublishingJobItem(
								holder, changedPublishingJobItem, (e as System.ComponentModel.PropertyChangedEventArgs).PropertyName
								);
						}
					}
				}
			}

			return handled;
		}


		#endregion

		#region Private Member

		/// <summary>
		/// Both the fragment's and its view's Java handles must be non-zero, so that event
		/// callbacks arriving after the view is torn down leave it alone.
		/// </summary>
		private bool IsViewValid()
		{
			if (Handle != System.IntPtr.Zero && this.View != null && this.View.Handle != System.IntPtr.Zero)
			{
				return true;
			}

			return false;
		}

		private void UpdatePublishingJobs()
		{
			if (m_adapter != null)
			{
				m_adapter.DocumentPublisherViewModel = DocumentPublisherViewModel;
			}
		}

		/// <summary>
		/// The caption is visible only while the publisher's State is Paused; with no publisher it
		/// is hidden.
		/// </summary>
		private void UpdatePublisherState()
		{
			if (IsViewValid())
			{
				using (var offlineCaption = this.View.FindViewById<RelativeLayout>(Resource.Id.dialog_publishingjoblist_message))
				{
					if (offlineCaption != null)
					{
						if (DocumentPublisherViewModel != null && DocumentPublisherViewModel.State == Renmevik.Library.Publishing.SchedulerState.Paused)
							offlineCaption.Visibility = ViewStates.Visible;
						else
							offlineCaption.Visibility = ViewStates.Gone;
					}
				}
			}
		}

		private bool WriteExternalStoragePermissionIsGranted()
		{
			return true;
		}

		/// <summary>
		/// Builds a send-multiple mail intent whose subject joins the app name, the package version
		/// name and the word Error. Log copies are gathered into a RenmevikLog folder under the
		/// app's external files directory, created on demand.
		/// </summary>
		private void ReportProblem()
		{
			string messageSubject = Resources.GetString(Resource.String.main_appname);
			var version = Activity.PackageManager.GetPackageInfo(Activity.PackageName, 0).VersionName;

			Intent emailIntent = new Intent(Intent.ActionSendMultiple);
			emailIntent.SetFlags(ActivityFlags.GrantReadUriPermission);
			emailIntent.SetType("text/plain");
			emailIntent.PutExtra(Intent.ExtraEmail, new string[] { "error.report@support.example" });
			emailIntent.PutExtra(Intent.ExtraSubject, messageSubject + " " + version + " Error");
			emailIntent.PutExtra(Intent.ExtraText, "");

			// just copy our log files in this area
			var renmevikLogPath = System.IO.Path.Combine(Context.ApplicationContext.GetExternalFilesDir(null).AbsolutePath, "RenmevikLog");
			if (!System.IO.Directory.Exists(renmevikLogPath))
			{
				System.IO.Directory.CreateDirectory(renmevikLogPath);
			}

			var fileUris = new System.Collections.Generic.List<Android.Net.Uri>();

			// Every file in the folder that holds the logger's file is copied, overwriting earlier
			// copies, and exposed through the FileProvider authority from resources.
			// GrantReadUriPermission lets the chosen mail app read these files. Without a
			// PresenterUIHandler or logger path, the mail has no attachments.
			var presenterUIHandler = ((RenmevikExpressApplication)Activity.Application).ApplicationController.GlobalSystemUIHandler as Renmevik.Control.MonoDroid.Presenter.PresenterUIHandler;
			if (presenterUIHandler != null && !string.IsNullOrEmpty(presenterUIHandler.FileLoggerPath))
			{
				foreach (var logFile in Directory.GetFiles(new FileInfo(presenterUIHandler.FileLoggerPath).DirectoryName))
				{
					FileInfo logFileInfo = new FileInfo(logFile);
					if (logFileInfo.Exists)
					{
						string newLogFilePath = System.IO.Path.Combine(renmevikLogPath, logFileInfo.Name);
						System.IO.File.Copy(logFile, newLogFilePath, true);

						var uri = FileProvider.GetUriForFile(Context, Resources.GetString(Resource.String.file_provider_authority), new Java.IO.File(newLogFilePath));
						fileUris.Add(uri);
					}
				}
			}

			var outputFileUris = fileUris.ToArray();

			emailIntent.PutParcelableArrayListExtra(Intent.ExtraStream, outputFileUris);

			StartActivity(Intent.CreateChooser(emailIntent, Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_SETTINGS_REPORTPROBLEM));
		}


		/// <summary>
		/// The position comes from the holder's BindingAdapterPosition, so it can be -1 for a row
		/// no longer bound. The range check drops such taps and any index past the end of the list.
		/// </summary>
		private void RecyclerViewAdapter_ItemClick(object sender, int position)
		{
			if (!this.IsViewValid())
				return;

			using (var recyclerView = this.View.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.dialog_publishingjoblist_recyclerview))
			{
				if (null != recyclerView)
				{
					int realItemIndex = position;

					if (DocumentPublisherViewModel != null && DocumentPublisherViewModel.PublishingJobs != null)
					{
						if (realItemIndex >= 0 && DocumentPublisherViewModel.PublishingJobs.Count > realItemIndex)
						{
							var publishingJob = DocumentPublisherViewModel.PublishingJobs[realItemIndex];
							// Only jobs carrying an Error react to a tap; other jobs do nothing.
							if ((publishingJob != null) && (publishingJob.Error != null))
							{
								using (var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity, Resource.Style.AlertDialogStyle))
								{
									builder.SetTitle(EasyCaptureStrings.IDS_PUBLISHING_ERROR_TITLE);
									builder.SetMessage(EasyCaptureStrings.IDS_PUBLISHING_ERROR_NODETAIL);
									builder.SetCancelable(true);
									// A null handler makes Cancel simply dismiss the dialog.
									builder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, (EventHandler<DialogClickEventArgs>)null);
									builder.SetNeutralButton(EasyCaptureStrings.IDS_SETTINGS_REPORTPROBLEM, (sender2, e2) =>
									{
										if (WriteExternalStoragePermissionIsGranted())
										{
											ReportProblem();
										}
									});
									// Retry hands the same job object back to the publisher's
									// scheduler.
									builder.SetPositiveButton(EasyCaptureStrings.IDS_RETRY, (sender2, e2) =>
									{
										DocumentPublisherViewModel.PublisherScheduler.Reschedule(publishingJob);
									});

									builder.Create().Show();
								}
							}
						}
					}
				}
			}
		}
		#endregion
	}
}
