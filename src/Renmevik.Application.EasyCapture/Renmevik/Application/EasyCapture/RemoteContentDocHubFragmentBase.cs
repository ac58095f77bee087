/*
 * Shows the details of one remote item, either a match or a segment view model, in an Android
 * fragment: thumbnail, name, date, duration, view count, collection or parent-match name,
 * description, attachments and keywords. OnCreateView inflates the layout and caches the views,
 * and OnStart and OnStop attach and detach the click handlers. UpdateViewWithViewModelData either
 * redraws everything (null property name) or redraws only the branch that a property name selects.
 * When the shown item changes, PropertyChanged subscriptions move from the old item, its parent
 * collection or parent match, its job status and its view model to the new ones.
 * OnHandlePresenterItemChanged sends those notifications back into UpdateViewWithViewModelData,
 * with a prefix that tells where each came from.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AndroidX.Fragment.App;
using System;
using System.Linq;


using Renmevik.Application.EasyCaptureBase.Resources;

using Renmevik.Common;
using Renmevik.Common.Statistics;
using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Library.Synchronization;
using Renmevik.Model.Presenter;
using Renmevik.SessionModel;
using Renmevik.ViewModel.Presenter;

using Exception = System.Exception;
using Object = Java.Lang.Object;
using Uri = Android.Net.Uri;
using RectF = Android.Graphics.RectF;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;
using TSession = Renmevik.Model.Session;
using Renmevik.Control.Presenter.Resources;
using static Renmevik.Control.Presenter.Style;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Fragment that renders an item's details and reports thumbnail and collection-area taps
	/// through events, so the host decides what those taps do.
	/// </summary>
	public class RemoteContentDocHubFragmentBase : Fragment
	{
		/// <summary>
		/// Prefix added to property names raised by a match's parent collection, so "Name" arrives
		/// as "Collection.Name" and only the collection branches react.
		/// </summary>
		private const string COLLECTION_PROPERTY_MERGE_PREFIX  = "Collection.";
		/// <summary>
		/// Prefix added when a segment is shown and its parent match raises a change, so the match
		/// name can be routed into the collection-name text.
		/// </summary>
		private const string PARENT_MATCH_PROPERTY_MERGE_PREFIX = "ParentMatch.";
		/// <summary>
		/// Prefix added to job-status property names; UpdateViewWithViewModelData has no branch
		/// that tests these names, so such updates only set the root view's visibility.
		/// </summary>
		private const string JOBSTATUS_PROPERTY_MERGE_PREFIX    = "JobStatus.";

		/// <summary>
		/// Tag shared by the name and description edit dialogs.
		/// </summary>
		private const string EDIT_DLG_FRAGMENT_TAG         = "dochub_dlgedit";

		// PresenterItemViewModel
		private IPresenterItemViewModel m_currentPresenterItemVM = null;
		/// <summary>
		/// Job status of the current match; null when the current item is a segment or there is
		/// none. It is replaced when the match raises a "JobStatus" change.
		/// </summary>
		private IPresenterItemJobStatus m_currentDocJobStatus    = null;

		private TextView  m_name;

		private TextView  m_modifiedDate;
		private TextView  m_overallVideoDuration;
		private TextView  m_overallMediaSizeInBytes;
		private TextView  m_viewCount;
		private TextView  m_collectionName;
		private TextView  m_description;
		private GridView  m_attachmentsGrid;
		private GridView  m_keywordsGrid;
		private View      m_keywordsSeparator;

		private ImageView m_thumbnailView;
		private ImageView m_bigPlayIcon;
		private View      m_collectionArea;
		private ImageView m_collectionIcon;

		/// <summary>
		/// Disabled right after inflation.
		/// </summary>
		private Switch	  m_switchOffLineMedia;

		/// <summary>
		/// Overlay and title are shown only for segment items, and only on a full refresh.
		/// </summary>
		private FrameLayout m_segmentOverlay;
		private TextView    m_segmentTitle;

		/// <summary>
		/// Raised with no arguments by the thumbnail and play-icon taps; nothing happens when no
		/// one subscribes.
		/// </summary>
		public	event Action ThumbnailClicked;
		public	event Action CollectionAreaClicked;

		public RemoteContentDocHubFragmentBase ()
		{
		}

		/// <summary>
		/// Constructor used by the Xamarin runtime when it wraps an existing Java instance.
		/// </summary>
		protected RemoteContentDocHubFragmentBase (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		//////////////////////////////////////////////////////////////////////////
		// AndroidX.Fragment.App.Fragment

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Inflated without a parent; the fragment manager attaches the returned view itself.
			var view = inflater.Inflate (Resource.Layout.remotecontent_dochubdetails, null);
			// Needed so the InvalidateOptionsMenu calls in this class lead to a menu rebuild that
			// reflects the current item.
			HasOptionsMenu = true;

			// The using disposes only the managed wrapper; the header stays in the layout and is
			// not kept as a field.
			using (var title = view.FindViewById< TextView >(Resource.Id.offlinewarningheader)) {
				if (title != null) {
					title.Text = EasyCaptureStrings.IDS_MATCHHUB_KEEPONDEVICE;
					title.Enabled = false;
				}
			}

			// Hides the edit controls before the fields are looked up.
			TuneUIViewForRemoteContent (view);

			// The result is dereferenced on the next line, so the layout must contain this switch
			// or creation throws.
			m_switchOffLineMedia = view.FindViewById (Resource.Id.switch_offlinemedia) as Switch;
			m_switchOffLineMedia.Enabled = false;
	

			m_name               = view.FindViewById (Resource.Id.txtName) as TextView;

			m_modifiedDate	     = view.FindViewById< TextView >(Resource.Id.txtModifiedDate);
			m_overallVideoDuration   = view.FindViewById (Resource.Id.txtOverallVideoDuration) as TextView;

			// Media size is always hidden; view count is always shown.
			m_overallMediaSizeInBytes = view.FindViewById (Resource.Id.txtOverallMediaSizeInBytes) as TextView;
			if (m_overallMediaSizeInBytes != null) {
				m_overallMediaSizeInBytes.Visibility = ViewStates.Gone;
			}

			m_viewCount			 = view.FindViewById< TextView >(Resource.Id.txtViewCount);
			if (m_viewCount != null) {
				m_viewCount.Visibility = ViewStates.Visible;
			}


			m_collectionName     = view.FindViewById (Resource.Id.txtCollectionName) as TextView;
			// The collection description is hidden, and only the collection name is used.
			using (var collectionDesc = view.FindViewById< TextView >(Resource.Id.txtCollectionDesc)) {
				if (collectionDesc != null) {
					collectionDesc.Visibility = ViewStates.Gone;
				}
			}

			m_description        = view.FindViewById (Resource.Id.txtDescription) as TextView;

			// The hint starts empty and is set on a full refresh, depending on whether editing is
			// allowed. ScrollingMovementMethod lets a long description scroll inside its TextView.
			if (m_description != null) {
				m_description.Hint = string.Empty;
				m_description.MovementMethod = new Android.Text.Method.ScrollingMovementMethod ();
			}

			m_attachmentsGrid	 = view.FindViewById< GridView >(Resource.Id.attachmentsGrid);
			m_keywordsGrid		 = view.FindViewById< GridView >(Resource.Id.keywordsGrid);
			m_keywordsSeparator  = view.FindViewById (Resource.Id.keywordsGridSeparator);

			m_collectionArea     = view.FindViewById (Resource.Id.collectionArea);
			m_collectionIcon     = view.FindViewById (Resource.Id.imgCollectionIcon) as ImageView;

			m_thumbnailView	 = view.FindViewById	(Resource.Id.thumbnailView)	as ImageView;
			m_bigPlayIcon	 = view.FindViewById	(Resource.Id.bigPlayIcon)		as ImageView;

			// The title text is fixed here; UpdateViewWithViewModelData toggles its visibility.
			m_segmentOverlay = view.FindViewById< FrameLayout >(Resource.Id.segmentOverlay);
			m_segmentTitle   = view.FindViewById< TextView    >(Resource.Id.segmentTitle);
			if (m_segmentTitle != null) {
				m_segmentTitle.Text = PresenterCommonStrings.IDS_TxtEvent;
			}

			return view;
		}

		/// <summary>
		/// Paired with OnStop, so each start and stop cycle adds and then removes exactly one
		/// subscription per view.
		/// </summary>
		public override void OnStart ()
		{
			base.OnStart ();

			RegisterUIHandlers (true);
		}

		/// <summary>
		/// Detaches every handler and forgets the item. RegisterPresenterItemModelHandlers must run
		/// before the fields are cleared because it reads them. The next call that passes an item
		/// sees a change and subscribes again.
		/// </summary>
		public override void OnStop ()
		{
			base.OnStop ();

			RegisterUIHandlers (false);

			RegisterPresenterItemModelHandlers (false);

			m_currentPresenterItemVM = null;
			m_currentDocJobStatus    = null;
		}

		/// <summary>
		/// Disposes the managed wrappers of the cached views and nulls the fields, so later calls
		/// that null-check them skip their work.
		/// </summary>
		public override void OnDestroyView ()
		{
			base.OnDestroyView ();

			if (m_switchOffLineMedia != null) {
				m_switchOffLineMedia.Dispose ();
				m_switchOffLineMedia = null;
			}

			if (m_name != null) {
				m_name.Dispose ();
				m_name = null;
			}

			if (m_modifiedDate != null) {
				m_modifiedDate.Dispose();
				m_modifiedDate = null;
			}
			if (m_overallVideoDuration != null) {
				m_overallVideoDuration.Dispose();
				m_overallVideoDuration = null;
			}
			if (m_overallMediaSizeInBytes != null) {
				m_overallMediaSizeInBytes.Dispose();
				m_overallMediaSizeInBytes = null;
			}
			if (m_viewCount != null) {
				m_viewCount.Dispose();
				m_viewCount = null;
			}
			if (m_collectionName != null) {
				m_collectionName.Dispose();
				m_collectionName = null;
			}
			if (m_thumbnailView != null) {
				// The bitmap shown is disposed before the image is cleared and the view wrapper is
				// released.
				using (var drawable = m_thumbnailView.Drawable as BitmapDrawable) {
					if (drawable != null && drawable.Bitmap != null) {
						drawable.Bitmap.Dispose();
					}
				}
				m_thumbnailView.SetImageBitmap(null);
				m_thumbnailView.Dispose();
				m_thumbnailView = null;
			}
			if (m_description != null) {
				m_description.Dispose();
				m_description = null;
			}
			if (m_attachmentsGrid != null) {
				m_attachmentsGrid.Dispose();
				m_attachmentsGrid = null;
			}
			if (m_keywordsGrid != null) {
				m_keywordsGrid.Dispose();
				m_keywordsGrid = null;
			}
			if (m_keywordsSeparator != null) {
				m_keywordsSeparator.Dispose();
				m_keywordsSeparator = null;
			}
			if (m_collectionIcon != null) {
				m_collectionIcon.Dispose();
				m_collectionIcon = null;
			}
			if (m_collectionArea != null) {
				m_collectionArea.Dispose();
				m_collectionArea = null;
			}
			if (m_bigPlayIcon != null) {
				m_bigPlayIcon.Dispose();
				m_bigPlayIcon = null;
			}
		}

		/// <summary>
		/// Drops the item reference; OnStop has already removed its handlers.
		/// </summary>
		public override void OnDestroy ()
		{
			base.OnDestroy ();

			if (m_currentPresenterItemVM != null) {
				m_currentPresenterItemVM = null;
			}
		}

		/// <summary>
		/// Shows the current item only while the organizer is active and the item's Extension is a
		/// presenter view model; in every other case it passes null, which hides the view. Each
		/// call here is a full refresh.
		/// </summary>
		public void UpdateViewWithViewModelCurrentItem(Renmevik.ViewModel.Organizer.IOrganizerViewModelBase orgaViewModel, IPresenterItem currentItem) {
			if (orgaViewModel == null) {
				return;
			}

			if (orgaViewModel.IsActive) {	
				if (currentItem != null && currentItem.Extension != null && currentItem.Extension is IPresenterItemViewModel) {
					UpdateViewWithViewModelData(currentItem.Extension as IPresenterItemViewModel);
				} else {
					UpdateViewWithViewModelData(null, null);
				}
			} else {
				UpdateViewWithViewModelData(null, null);
			}
		}

		/// <summary>
		/// A null optPropertyName means a full redraw and a possible switch of the tracked item.
		/// Any other name runs only the branches that test it. For example, "Collection.Name" from
		/// a renamed parent collection updates only the collection-name text.
		/// </summary>
		public void UpdateViewWithViewModelData (IPresenterItemViewModel piVM, string optPropertyName = null)
		{
			// Either cast may give null, for example when piVM is null; each branch below checks
			// the one it needs.
			IPresenterItemMatchViewModel piMatchVM = piVM as IPresenterItemMatchViewModel;
			IPresenterItemSegmentViewModel piSegmentVM = piVM as IPresenterItemSegmentViewModel;

			// Segment styling runs only on full refreshes. A segment whose colour is
			// ColorUndefined gets a black overlay.
			if (optPropertyName == null) { 
				if (piSegmentVM != null) {
					if (m_segmentOverlay != null) {
						m_segmentOverlay.Visibility = ViewStates.Visible;
						if (piSegmentVM.Segment.Color != Renmevik.Model.Presenter.ColorTag.ColorUndefined) {
							m_segmentOverlay.SetBackgroundColor(ColorConverter.ToColor(DefaultStyle.GetStyleStandardColor(piSegmentVM.Segment.Color)));
						} else {
							m_segmentOverlay.SetBackgroundColor(Color.Black);
						}
					}
					if (m_segmentTitle != null) {
						m_segmentTitle.Visibility = ViewStates.Visible;
					}
				} else {
					if (m_segmentOverlay != null) {
						m_segmentOverlay.Visibility = ViewStates.Invisible;
					}
					if (m_segmentTitle != null) {
						m_segmentTitle.Visibility = ViewStates.Invisible;
					}
				}
			}

			// update PresenterItemViewModel
			if (optPropertyName == null && m_currentPresenterItemVM != piVM) {
				// Unsubscribe while the field still holds the old item, because the register
				// methods act on the field. Then store the new item and subscribe to it.
				RegisterPresenterItemModelHandlers (false);
				m_currentPresenterItemVM = piVM;
				// Only matches carry a job status.
				m_currentDocJobStatus = piVM == null || ! (piVM is IPresenterItemMatchViewModel) ? null : ((IPresenterItemMatchViewModel)piVM).Match.JobStatus;
				RegisterPresenterItemModelHandlers (true);
				// Activity must be non-null here; the menu is rebuilt to match the new item.
				Activity.InvalidateOptionsMenu ();
			}

			// Before the view exists or after it is destroyed, nothing is drawn. A null item makes
			// the whole root invisible, which keeps its layout space.
			if (View != null) {
				if (piVM == null) {
					View.Visibility = ViewStates.Invisible;
				} else {
					View.Visibility = ViewStates.Visible;

					// The old bitmap is released first. An empty URL cancels any pending Picasso
					// load so it cannot overwrite the placeholder later; otherwise Picasso loads
					// the URL and shows the placeholder, then the error drawable if the load
					// fails.
					if (optPropertyName == null || optPropertyName == "Thumbnail") {
						if (m_thumbnailView != null) {
							using (var drawable = m_thumbnailView.Drawable as BitmapDrawable) {
								if (drawable != null && drawable.Bitmap != null) {
									drawable.Bitmap.Dispose();
								}
							}
							m_thumbnailView.SetImageBitmap(null);

							if (string.IsNullOrEmpty(piVM.PresenterItem.Thumbnail)) {
								Square.Picasso.Picasso.With(m_thumbnailView.Context).CancelRequest(m_thumbnailView);
								m_thumbnailView.SetImageResource(Resource.Drawable.gallerythumb_placeholder);
							} else {
								Square.Picasso.Picasso.With(m_thumbnailView.Context)
									.Load(piVM.PresenterItem.Thumbnail)
									.Placeholder(Resource.Drawable.gallerythumb_placeholder)
									.Error(Resource.Drawable.gallerythumb_error)
									.Into(m_thumbnailView);
							}
						}
					}
					if (optPropertyName == null || optPropertyName == "Name") {
						if (m_name != null) {
							// A null name is shown as empty text.
							m_name.Text = piVM.PresenterItem.Name != null ? piVM.PresenterItem.Name : String.Empty;
						}
					}
					if (optPropertyName == null || optPropertyName == "ModifiedDate") {
						if (m_modifiedDate != null) {
							// The stored time is converted to local time and formatted with the
							// current culture.
							m_modifiedDate.Text = DataFormatter.FormatDateTime(piVM.PresenterItem.ModifiedDate.ToLocalTime(), "{0:G__}", System.Globalization.CultureInfo.CurrentCulture);
						}
					}

					if (optPropertyName == null || optPropertyName == "OverallVideoDuration") {
						if (m_overallVideoDuration != null) {
							// Stays 0 for items that are neither a match nor a segment; for
							// example, such an item shows a zero duration.
							long duration = 0;

							if (piMatchVM != null) { duration = piMatchVM.Match.OverallVideoDuration; }
							if (piSegmentVM != null) { duration = piSegmentVM.Segment.Duration; }

							m_overallVideoDuration.Text = DataFormatter.FormatReferenceTime(duration, DataFormatter.DEFAULT_DURATION_DECIMALS_FORMATTER);
						}
					}

					if (optPropertyName == null || optPropertyName == "TotalViewCount") {
						if (m_viewCount != null) {
							int totalViewCount = 0;
							if (piMatchVM != null) {
								totalViewCount = piMatchVM.Match.TotalViewCount;
							}
							if (piSegmentVM != null) {
								totalViewCount = piSegmentVM.Segment.TotalViewCount;
							}

							// Only counts above 1 use the plural format, so 0 and 1 both use the
							// singular format.
							m_viewCount.Text = totalViewCount > 1 ? EasyCaptureStrings.IDS_N_VIEWSFormat(totalViewCount) : EasyCaptureStrings.IDS_1_VIEWFormat(totalViewCount);
						}
					}
						
					// Written only for matches; a match with no parent collection gets empty text.
					if (optPropertyName == null || optPropertyName == "ParentCollection" || optPropertyName == "Collection.Name") {
						if (m_collectionName != null && piMatchVM != null) {
							if (piMatchVM.Match.ParentCollection != null) {
								m_collectionName.Text = String.Format ("{0}", piMatchVM.Match.ParentCollection.Name);
							} else {
								m_collectionName.Text = string.Empty;
							}
						}
					}

					// On a full refresh this branch runs after the collection branch. A match name
					// is written here only for a "ParentMatch." update, so a full refresh keeps
					// the collection name.
					if (optPropertyName == null || optPropertyName == PARENT_MATCH_PROPERTY_MERGE_PREFIX + "Name") {
						if (m_collectionName != null) {
							// A match name is written only for a "ParentMatch.Name" update. A
							// segment shows its parent match's name on every pass through this
							// branch; ParentScene and ParentMatch are read without null checks.
							if (piMatchVM != null && optPropertyName != null) {
								m_collectionName.Text = piMatchVM.Match.Name;
							} else if (piSegmentVM != null) {
								var parentMatch = piSegmentVM.Segment.ParentScene.ParentMatch;
								m_collectionName.Text = parentMatch.Name;
							}
						}
					}

					// The same icon is set whatever the sync state.
					if (optPropertyName == null || optPropertyName == "ParentCollection" || optPropertyName == "Collection."+"IsSynchronized") {
						if (m_collectionIcon != null) {
							m_collectionIcon.SetImageResource (Resource.Drawable.ic_collection_on_synced_match);
						}
					}

					// Also runs on "CanEditMatch" because edit rights change the hint and the
					// visibility.
					if (optPropertyName == null || optPropertyName == "Description" || optPropertyName == "CanEditMatch") {
						if (m_description != null) {
							// The hint is shown only when editing is allowed, which invites a tap
							// to add text.
							m_description.Hint = CanEditRemoteMatch ? EasyCaptureStrings.IDS_TAP_TO_ADD_DESCRIPTION : string.Empty;

							m_description.Text = ! String.IsNullOrEmpty (piVM.PresenterItem.Description) ? DataFormatter.ProcessURLsInText(piVM.PresenterItem.Description) : String.Empty;

							// Hidden only when the description is empty and editing is not
							// allowed; for example, an empty but editable description stays
							// visible with its hint.
							m_description.Visibility = string.IsNullOrEmpty(piVM.PresenterItem.Description) && ! CanEditRemoteMatch ? ViewStates.Gone : ViewStates.Visible;
						}
					}

					if (optPropertyName == null || optPropertyName == "AttachedFileList") {
						if (m_attachmentsGrid != null ) {
							// The adapter is created once and reused on later refreshes.
							if (m_attachmentsGrid.Adapter == null) {
								m_attachmentsGrid.Adapter = new RemoteContentDocHubAttachmentListAdapter();
							}

							var visAttachmentsGrid = ViewStates.Gone;
							if (piMatchVM != null && piMatchVM.Match != null && piMatchVM.Match.AttachedFileList != null) {
								// Attachments whose original file name contains ".dartclip" are
								// left out of the grid.
								var attachmentList = piMatchVM.Match.AttachedFileList.Where (x => ! x.OriginalFilename.Contains (".dartclip")); // no .dartclip
								if (((RemoteContentDocHubAttachmentListAdapter)m_attachmentsGrid.Adapter).AttachmentList != attachmentList) {
									((RemoteContentDocHubAttachmentListAdapter)m_attachmentsGrid.Adapter).AttachmentList = attachmentList;
								}
								// The grid stays Gone unless the current item is a match with at
								// least one remaining attachment.
								if (attachmentList.Count() > 0) {
									visAttachmentsGrid = ViewStates.Visible; 
								}
							}
							m_attachmentsGrid.Visibility = visAttachmentsGrid;

							((RemoteContentDocHubAttachmentListAdapter)m_attachmentsGrid.Adapter).NotifyDataSetChanged();
						}
					}
						
					if (optPropertyName == null || optPropertyName == "KeywordList" || optPropertyName == "CanEditMatch") {
						if (m_keywordsGrid != null ) {
							if (m_keywordsGrid.Adapter == null) {
								m_keywordsGrid.Adapter = new RemoteContentDocHubKeywordListAdapter();
							}

							// The adapter's list is replaced only when the item's list is a
							// different reference; the grid is notified on every pass.
							if (((RemoteContentDocHubKeywordListAdapter)m_keywordsGrid.Adapter).KeywordList != piVM.PresenterItem.KeywordList) {
								((RemoteContentDocHubKeywordListAdapter)m_keywordsGrid.Adapter).KeywordList = piVM.PresenterItem.KeywordList;
							}

							((RemoteContentDocHubKeywordListAdapter)m_keywordsGrid.Adapter).NotifyDataSetChanged();
						}

						if (m_keywordsSeparator != null) {
							bool hasAttachments = false;
							if (piMatchVM != null && piMatchVM.Match != null && piMatchVM.Match.AttachedFileList != null) {
								var attachmentList = piMatchVM.Match.AttachedFileList.Where (x => ! x.OriginalFilename.Contains (".dartclip")); // no .dartclip
								hasAttachments = attachmentList != null && attachmentList.Count() > 0;
							}

							// Shown only when there is at least one keyword and one of these
							// holds: the description is non-empty, editing is allowed, or there is
							// an attachment. For example, 2 keywords with an empty description, no
							// edit rights and no attachments give Gone.
							m_keywordsSeparator.Visibility = piVM.PresenterItem.KeywordList == null || piVM.PresenterItem.KeywordList.Count == 0 || (string.IsNullOrEmpty(piVM.PresenterItem.Description) && !CanEditRemoteMatch && ! hasAttachments) ? ViewStates.Gone : ViewStates.Visible;
						}
					}
				}
			}
		}

		/// <summary>
		/// Disables only the two views that raise ThumbnailClicked; the name, description and
		/// collection taps stay active.
		/// </summary>
		public void FreezeUIInputForForeignActionMode(bool freeze) {
			if (m_thumbnailView != null) {
				m_thumbnailView.Enabled = !freeze;
			}
			if (m_bigPlayIcon != null) {
				m_bigPlayIcon.Enabled = !freeze;
			}
		}

		//
		//////////////////////////////////////////////////////////////////////////


		//////////////////////////////////////////////////////////////////////////
		// Member (protected) functions
		protected IPresenterItemMatchViewModel CurrentPIMatchVM {
			// Null when the current item is a segment or when there is no item.
			get {
				return m_currentPresenterItemVM as IPresenterItemMatchViewModel;
			}
			private set { }
		}

		/// <summary>
		/// Editing needs all four: the app configuration allows it, a subscription exists and is
		/// valid, the current item is a match, and that match reports CanEditMatch. Segments are
		/// therefore never editable. Activity must be non-null.
		/// </summary>
		protected bool CanEditRemoteMatch {
			get {
				return ((RenmevikExpressApplication)Activity.Application).ApplicationConfiguration.AllowEditRemoteDocument
					&& SynchronizationScheduler.Instance.myRenmevikSubscription != null && SynchronizationScheduler.Instance.myRenmevikSubscription.IsValid
					&& CurrentPIMatchVM != null && CurrentPIMatchVM.CanEditMatch;
			}
		}

		//
		//////////////////////////////////////////////////////////////////////////


		//////////////////////////////////////////////////////////////////////////
		// Handler methods
		private void RegisterUIHandlers (bool register)
		{
			// The thumbnail and the big play icon share one handler, so a tap on either raises
			// ThumbnailClicked.
			if (m_thumbnailView != null) {
				if (register) {
					m_thumbnailView.Click += OnThumbnailClick;
				} else {
					m_thumbnailView.Click -= OnThumbnailClick;
				}
			}

			if (m_bigPlayIcon != null) {
				if (register) {
					m_bigPlayIcon.Click += OnThumbnailClick;
				} else {
					m_bigPlayIcon.Click -= OnThumbnailClick;
				}
			}

			if (m_name != null) {
				if (register) {
					m_name.Click += OnNameClick;
				} else {
					m_name.Click -= OnNameClick;
				}
			}

			if (m_description != null) {
				if (register) {
					m_description.Click += OnDescriptionClick;
				} else {
					m_description.Click -= OnDescriptionClick;
				}
			}

			if (m_collectionArea != null) {
				if (register) {
					m_collectionArea.Click += OnCollectionAreaClick;
				} else {
					m_collectionArea.Click -= OnCollectionAreaClick;
				}
			}
		}

		/// <summary>
		/// Uses one handler for every source. Unsubscribing reads the parent chain again, so it
		/// detaches from whatever objects the chain points to at that moment.
		/// </summary>
		private void RegisterPresenterItemModelHandlers (bool register)
		{
			if (m_currentPresenterItemVM != null) {

				if (register) {
					// If PresenterItem is null, no item-level handlers are attached, but the
					// job-status and view-model handlers below are still registered.
					if (m_currentPresenterItemVM.PresenterItem != null) {
						m_currentPresenterItemVM.PresenterItem.PropertyChanged += OnHandlePresenterItemChanged;

						// A match also listens to its parent collection, so renames and sync
						// changes reach the collection row.
						if (m_currentPresenterItemVM is Renmevik.ViewModel.Presenter.IPresenterItemMatchViewModel
							&& ((Renmevik.ViewModel.Presenter.IPresenterItemMatchViewModel)m_currentPresenterItemVM).Match != null
							&& ((Renmevik.ViewModel.Presenter.IPresenterItemMatchViewModel)m_currentPresenterItemVM).Match.ParentCollection != null) {
							((Renmevik.ViewModel.Presenter.IPresenterItemMatchViewModel)m_currentPresenterItemVM).Match.ParentCollection.PropertyChanged += OnHandlePresenterItemChanged;
						}

						// A segment also listens to its parent match, so the match name shown in
						// the collection row can follow renames.
						if (m_currentPresenterItemVM is Renmevik.ViewModel.Presenter.IPresenterItemSegmentViewModel
						&& ((Renmevik.ViewModel.Presenter.IPresenterItemSegmentViewModel)m_currentPresenterItemVM).Segment != null
						&& ((Renmevik.ViewModel.Presenter.IPresenterItemSegmentViewModel)m_currentPresenterItemVM).Segment.ParentScene != null
						&& ((Renmevik.ViewModel.Presenter.IPresenterItemSegmentViewModel)m_currentPresenterItemVM).Segment.ParentScene.ParentMatch != null) {
							((Renmevik.ViewModel.Presenter.IPresenterItemSegmentViewModel)m_currentPresenterItemVM).Segment.ParentScene.ParentMatch.PropertyChanged += OnHandlePresenterItemChanged;
						}
					}
				} else {
					if (m_currentPresenterItemVM.PresenterItem != null) {
						m_currentPresenterItemVM.PresenterItem.PropertyChanged -= OnHandlePresenterItemChanged;

						if (m_currentPresenterItemVM is Renmevik.ViewModel.Presenter.IPresenterItemMatchViewModel
							&& ((Renmevik.ViewModel.Presenter.IPresenterItemMatchViewModel)m_currentPresenterItemVM).Match != null
							&& ((Renmevik.ViewModel.Presenter.IPresenterItemMatchViewModel)m_currentPresenterItemVM).Match.ParentCollection != null) {
							((Renmevik.ViewModel.Presenter.IPresenterItemMatchViewModel)m_currentPresenterItemVM).Match.ParentCollection.PropertyChanged -= OnHandlePresenterItemChanged;
						}

						if (m_currentPresenterItemVM is Renmevik.ViewModel.Presenter.IPresenterItemSegmentViewModel
						&& ((Renmevik.ViewModel.Presenter.IPresenterItemSegmentViewModel)m_currentPresenterItemVM).Segment != null
						&& ((Renmevik.ViewModel.Presenter.IPresenterItemSegmentViewModel)m_currentPresenterItemVM).Segment.ParentScene != null
						&& ((Renmevik.ViewModel.Presenter.IPresenterItemSegmentViewModel)m_currentPresenterItemVM).Segment.ParentScene.ParentMatch != null) {
							((Renmevik.ViewModel.Presenter.IPresenterItemSegmentViewModel)m_currentPresenterItemVM).Segment.ParentScene.ParentMatch.PropertyChanged -= OnHandlePresenterItemChanged;
						}
					}
				}

				// These run for any non-null item, whether or not PresenterItem exists.
				RegisterJobStatusHandler (register);
				RegisterViewModelHandler (register);
			}
		}

		private void RegisterJobStatusHandler (bool register)
		{
			if (m_currentDocJobStatus != null) {
				if (register) {
					m_currentDocJobStatus.PropertyChanged += OnHandlePresenterItemChanged;
				} else {
					m_currentDocJobStatus.PropertyChanged -= OnHandlePresenterItemChanged;
				}
			}
		}

		private void RegisterViewModelHandler (bool register)
		{
			if (m_currentPresenterItemVM != null) {
				if (register) {
					m_currentPresenterItemVM.PropertyChanged += OnHandlePresenterItemChanged;
				} else {
					m_currentPresenterItemVM.PropertyChanged -= OnHandlePresenterItemChanged;
				}
			}
		}

		/// <summary>
		/// Sorts a change by sender type, with the first matching test winning, and turns it into a
		/// partial refresh using the prefixes above.
		/// </summary>
		private void OnHandlePresenterItemChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (sender is IPresenterItemMatch) { 
				Renmevik.Model.Presenter.IPresenterItemMatch presenterMatch = (Renmevik.Model.Presenter.IPresenterItemMatch)sender;

				// When the match replaces its job-status object, the handler moves from the old
				// object to the new one.
				if (e.PropertyName == "JobStatus" && presenterMatch.JobStatus != this.m_currentDocJobStatus) {
					RegisterJobStatusHandler (false);
					m_currentDocJobStatus = presenterMatch.JobStatus;
					RegisterJobStatusHandler (true);
				}

				// The match's own view model is passed, not the tracked item. For a tracked
				// segment the name is prefixed; for example, a parent-match rename arrives as
				// "ParentMatch.Name" and updates the collection-name text.
				if ( presenterMatch.Extension != null && presenterMatch.Extension is IPresenterItemMatchViewModel) {
					if (m_currentPresenterItemVM is IPresenterItemMatchViewModel) {
						UpdateViewWithViewModelData (presenterMatch.Extension as IPresenterItemMatchViewModel, e.PropertyName);
					} else if (m_currentPresenterItemVM is IPresenterItemSegmentViewModel) {
						UpdateViewWithViewModelData (presenterMatch.Extension as IPresenterItemMatchViewModel, PARENT_MATCH_PROPERTY_MERGE_PREFIX+e.PropertyName);
					}
				}
			} else if (sender is IPresenterItemSegment) { 
				Renmevik.Model.Presenter.IPresenterItemSegment presenterSegment = (Renmevik.Model.Presenter.IPresenterItemSegment)sender;
				if ( presenterSegment.Extension != null && presenterSegment.Extension is IPresenterItemSegmentViewModel) {
					UpdateViewWithViewModelData (presenterSegment.Extension as IPresenterItemSegmentViewModel, e.PropertyName);
				}
			} else if (sender is IPresenterItemCollection) {
				// Collection and job-status changes redraw the tracked item under prefixed names.
				UpdateViewWithViewModelData (m_currentPresenterItemVM, COLLECTION_PROPERTY_MERGE_PREFIX + e.PropertyName);
			} else if (sender is IPresenterItemJobStatus) {
				UpdateViewWithViewModelData (m_currentPresenterItemVM, JOBSTATUS_PROPERTY_MERGE_PREFIX + e.PropertyName);
			} else if (sender is IPresenterItemMatchViewModel) {
				// CanEditMatch redraws the description and the keywords.
				if (e.PropertyName == "CanEditMatch") {
					UpdateViewWithViewModelData (m_currentPresenterItemVM, e.PropertyName);
				}
				// Any of these four flags triggers an options-menu rebuild.
				if (e.PropertyName == "CanDownloadMatch"
					|| e.PropertyName == "CanAddMatchFavorite" || e.PropertyName == "CanRemoveMatchFavorite"
					|| e.PropertyName == "CanEditMatch") {
					Activity.InvalidateOptionsMenu ();
				}
			}
		}

		/// <summary>
		/// Nothing is raised when no one subscribes.
		/// </summary>
		private void OnThumbnailClick(object o, EventArgs a)
		{
			if (ThumbnailClicked != null)
				ThumbnailClicked();
		}

		/// <summary>
		/// Opens the name editor only when editing is allowed. Show on the DialogFragment commits
		/// the new transaction under the shared tag.
		/// </summary>
		protected void OnNameClick(object o, EventArgs a)
		{
			if (CanEditRemoteMatch && Activity != null) {
				FragmentTransaction ft = Activity.SupportFragmentManager.BeginTransaction ();
				DocHubEditDialog.Create (DocHubEditDialog.DialogKindEnum.EditName).Show (ft, EDIT_DLG_FRAGMENT_TAG);
			}
		}

		/// <summary>
		/// Same rule as the name editor, but opens the description editor.
		/// </summary>
		protected void OnDescriptionClick(object o, EventArgs a)
		{
			if (CanEditRemoteMatch && Activity != null) {
				FragmentTransaction ft = Activity.SupportFragmentManager.BeginTransaction ();
				DocHubEditDialog.Create (DocHubEditDialog.DialogKindEnum.EditDescription).Show (ft, EDIT_DLG_FRAGMENT_TAG);
			}

		}

		/// <summary>
		/// Forwards the tap to the host; nothing happens when no one subscribes.
		/// </summary>
		protected void OnCollectionAreaClick(object o, EventArgs a)
		{
			if (CollectionAreaClicked != null)
				CollectionAreaClicked ();
		}


		/// <summary>
		/// Hides the edit layout and its divider. This is skipped when the fragment has no
		/// Activity, and the using blocks release only the managed wrappers.
		/// </summary>
		private void TuneUIViewForRemoteContent(View fragmentView) {
			if (Activity != null) {
				using (var layout = fragmentView.FindViewById(Resource.Id.edit_layout)) {
					if (layout != null) {
						layout.Visibility = ViewStates.Gone;
					}
				}
				using (var divider = fragmentView.FindViewById(Resource.Id.view_4)) {
					if (divider != null) {
						divider.Visibility = ViewStates.Gone;
					}
				}
			}
		}
		//
		//////////////////////////////////////////////////////////////////////////
	}
}
