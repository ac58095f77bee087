/*
 * Shows the details of one organizer document in an Android fragment and keeps them current.
 * OnCreateView inflates the layout and caches its controls in fields. UpdateViewWithViewModelData
 * is the single way data reaches the views: a call with no property name does a full refresh and
 * may switch to a new document, while a call with a property name redraws only the matching
 * section. It subscribes one PropertyChanged handler to the document's match, its parent
 * collection and its job status, and that handler feeds the changes back into
 * UpdateViewWithViewModelData. Click handlers are attached in OnStart and detached in OnStop,
 * which also drops the current document, so the host must push a document again after a restart.
 * Menu items and taps either raise events for the host or act directly by deleting, publishing,
 * opening edit dialogs or toggling offline availability.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Util;
using Android.Text.Method;


using Square.Picasso;

using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Common;
using Renmevik.Library.Synchronization;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Presenter;
using Renmevik.Application.EasyCaptureBase.Resources;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Detail pane for the selected document; it holds no data of its own beyond the current view
	/// model, its job status and the cached controls.
	/// </summary>
	public class OrganizerDocHubFragment : AndroidX.Fragment.App.Fragment
	{
		// constructors
		#region constructors
		public OrganizerDocHubFragment()
		{
		}

		/// <summary>
		/// Constructor the Android runtime binding uses when it wraps an existing Java instance of
		/// this fragment.
		/// </summary>
		protected OrganizerDocHubFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
		#endregion

		#region life cycle
		/// <summary>
		/// Only forwards to the base class; the options menu is requested in OnCreateView instead.
		/// </summary>
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Passing null as the parent means the view is not attached here; the fragment manager
			// adds the returned view to the container.
			var rootView = inflater.Inflate(Resource.Layout.organizer_dochub, null);
			// Without this flag OnCreateOptionsMenu is never called and the share, delete, move
			// and edit items never appear.
			this.HasOptionsMenu = true;

			// offline load
			TextView offLineTitle = rootView.FindViewById<TextView>(Resource.Id.organizer_dochub_offline_title);
			// Lookups are null-checked so a layout variant that lacks a control does not throw
			// here.
			if (offLineTitle != null)
			{
				offLineTitle.Text = EasyCaptureStrings.IDS_MATCHHUB_KEEPONDEVICE;
			}

			// Controls are cached once per view and stay null if an id is missing; most later uses
			// test for null before touching them.
			m_progressOffLineMedia = rootView.FindViewById(Resource.Id.organizer_dochub_offline_progress) as ProgressBar;
			m_progressOffLinePercentage = rootView.FindViewById(Resource.Id.organizer_dochub_offline_progress_percentage) as TextView;
			m_switchOffLineMedia = rootView.FindViewById(Resource.Id.organizer_dochub_offline_switch) as Switch;
			// Uses the same id as offLineTitle above, so this field and that local refer to the
			// same TextView.
			m_offLineLabel = rootView.FindViewById(Resource.Id.organizer_dochub_offline_title) as TextView;

			m_name = rootView.FindViewById(Resource.Id.organizer_dochub_name) as TextView;
			m_modifiedDate = rootView.FindViewById<TextView>(Resource.Id.organizer_dochub_modifieddate);
			m_overallVideoDuration = rootView.FindViewById(Resource.Id.organizer_dochub_overallvideoduration) as TextView;
			m_overallMediaSizeInBytes = rootView.FindViewById(Resource.Id.organizer_dochub_overallmediafilesize) as TextView;
			m_collectionName = rootView.FindViewById(Resource.Id.organizer_dochub_collectionname) as TextView;
			// The collection title is hidden, and only its managed wrapper is disposed at the end
			// of the using block; the Java view itself stays in the layout.
			using (TextView dummyCollectionLabel = rootView.FindViewById<TextView>(Resource.Id.organizer_dochub_collectiontitle))
			{
				if (dummyCollectionLabel != null)
				{
					dummyCollectionLabel.Visibility = ViewStates.Gone;
				}
			}
			m_collectionArea = rootView.FindViewById(Resource.Id.organizer_dochub_collectionbox);
			m_description = rootView.FindViewById(Resource.Id.organizer_dochub_description) as TextView;
			if (m_description != null)
			{
				m_description.Hint = EasyCaptureStrings.IDS_TAP_TO_ADD_DESCRIPTION;
				// Lets a long description scroll inside the view's own bounds instead of growing
				// the layout.
				m_description.MovementMethod = new ScrollingMovementMethod();
			}

			m_attachmentsGrid = rootView.FindViewById<GridView>(Resource.Id.organizer_dochub_attachedfileslist);
			m_keywordsSeparator = rootView.FindViewById(Resource.Id.organizer_dochub_keywords_separator);
			m_keywordsGrid = rootView.FindViewById<GridView>(Resource.Id.organizer_dochub_keywordlist);
			m_collectionIcon = rootView.FindViewById(Resource.Id.organizer_dochub_collectionicon) as ImageView;

			m_synchroStatusIcon = rootView.FindViewById(Resource.Id.organizer_dochub_synchro_status_icon) as ProgressBar;
			m_synchroStatusProgress = rootView.FindViewById(Resource.Id.organizer_dochub_synchro_status_progress) as TextView;
			m_synchroStatusBackground = rootView.FindViewById(Resource.Id.organizer_dochub_synchro_status_layout);

			m_thumbnail = rootView.FindViewById(Resource.Id.organizer_dochub_thumbnail) as ImageView;
			m_bigPlayIcon = rootView.FindViewById(Resource.Id.organizer_dochub_big_play) as ImageView;

			return rootView;
		}

		public override void OnStart()
		{
			base.OnStart();
			// OnCreateView has already filled the fields by this point, so the handlers attach to
			// real controls; OnStop removes the same set, which keeps subscriptions balanced.
			RegisterUIHandlers(true);
		}

		public override void OnStop()
		{
			base.OnStop();
			// unregister document handler for optimization 
			RegisterUIHandlers(false);
			RegisterDocumentModelHandlers(false); // m_currentDoc and m_currentDocJobStatus can be null
			// With the document cleared, the next UpdateViewWithViewModelData call with any
			// non-null document counts as a switch, so its model handlers are registered again.
			m_currentDoc = null;
			m_currentDocJobStatus = null;
		}

		public override void OnDestroyView()
		{            
			// Disposes the managed wrapper of every cached control and nulls each field. Later
			// calls then skip these controls, and UpdateViewWithViewModelData does no drawing
			// because View is null.
			base.OnDestroyView();

			// free controls: remove ref to Dispose so not done twice

			if (m_progressOffLineMedia != null)
			{
				m_progressOffLineMedia.Dispose();
				m_progressOffLineMedia = null;
			}
			if (m_progressOffLinePercentage != null)
			{
				m_progressOffLinePercentage.Dispose();
				m_progressOffLineMedia = null;
			}
			if (m_switchOffLineMedia != null)
			{
				m_switchOffLineMedia.Dispose();
				m_switchOffLineMedia = null;
			}
			if (m_offLineLabel != null)
			{
				m_offLineLabel.Dispose();
				m_offLineLabel = null;
			}

			if (m_name != null)
			{
				m_name.Dispose();
				m_name = null;
			}
			if (m_modifiedDate != null)
			{
				m_modifiedDate.Dispose();
				m_modifiedDate = null;
			}
			if (m_overallVideoDuration != null)
			{
				m_overallVideoDuration.Dispose();
				m_overallVideoDuration = null;
			}
			if (m_overallMediaSizeInBytes != null)
			{
				m_overallMediaSizeInBytes.Dispose();
				m_overallMediaSizeInBytes = null;
			}
			if (m_collectionArea != null)
			{
				m_collectionArea.Dispose();
				m_collectionArea = null;
			}
			if (m_collectionName != null)
			{
				m_collectionName.Dispose();
				m_collectionName = null;
			}
			if (m_thumbnail != null)
			{
				// The thumbnail bitmap is disposed before the image view is cleared, so the view
				// holds no reference to a released bitmap.
				using (BitmapDrawable bitmapDrawable = m_thumbnail.Drawable as BitmapDrawable)
				{
					if (bitmapDrawable != null && bitmapDrawable.Bitmap != null)
					{
						bitmapDrawable.Bitmap.Dispose();
					}
				}
				m_thumbnail.SetImageBitmap(null);
				m_thumbnail.Dispose();
				m_thumbnail = null;
			}
			if (m_description != null)
			{
				m_description.Dispose();
				m_description = null;
			}
			if (m_attachmentsGrid != null)
			{
				m_attachmentsGrid.Dispose();
				m_attachmentsGrid = null;
			}
			if (m_keywordsGrid != null)
			{
				m_keywordsGrid.Dispose();
				m_keywordsGrid = null;
			}
			if (m_keywordsSeparator != null)
			{
				m_keywordsSeparator.Dispose();
				m_keywordsSeparator = null;
			}
			if (m_collectionIcon != null)
			{
				m_collectionIcon.Dispose();
				m_collectionIcon = null;
			}
			if (m_bigPlayIcon != null)
			{
				m_bigPlayIcon.Dispose();
				m_bigPlayIcon = null;
			}
			if (m_synchroStatusIcon != null)
			{
				m_synchroStatusIcon.Dispose();
				m_synchroStatusIcon = null;
			}
			if (m_synchroStatusProgress != null)
			{
				m_synchroStatusProgress.Dispose();
				m_synchroStatusProgress = null;
			}
			if (m_synchroStatusBackground != null)
			{
				m_synchroStatusBackground.Dispose();
				m_synchroStatusBackground = null;
			}
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			// The model handlers were already removed in OnStop; this only drops the reference to
			// the view model.
			if (m_currentDoc != null)
			{
				m_currentDoc = null;
			}
		}
		#endregion

		#region menu
		/// <summary>
		/// The first two entries use ShowAsAction.Always and get icons for the toolbar; the other
		/// four pass 0 as the icon id and use ShowAsAction.Never, which places them in the
		/// overflow.
		/// </summary>
		private static readonly MenuBuilder.MenuDesc[] TOOL_BAR_MENU = new MenuBuilder.MenuDesc[]
		{
			new MenuBuilder.MenuDesc(SHARE_MENU_ID,
				EasyCaptureStrings.IDS_ACTION_SHARE,
				Resource.Drawable.icon_share, ShowAsAction.Always),
			new MenuBuilder.MenuDesc(DELETE_MENU_ID,
				EasyCaptureStrings.IDS_ACTION_DELETE,
				Resource.Drawable.Icon_delete, ShowAsAction.Always),
			new MenuBuilder.MenuDesc(MOVOTO_MENU_ID,
				EasyCaptureStrings.IDS_ACTION_MOVETO,
				0, ShowAsAction.Never),
			new MenuBuilder.MenuDesc(PUBLISH_MENU_ID,
				EasyCaptureStrings.IDS_SHARE_PUBLISH_ON_RENMEVIKTV,
				0, ShowAsAction.Never),
			new MenuBuilder.MenuDesc(RENAME_DOCUMENT_NAME_MENU_ID,
				EasyCaptureStrings.IDS_EDIT_NAME,
				0, ShowAsAction.Never),
			new MenuBuilder.MenuDesc(EDIT_DOC_DESCRIPTION_MENU_ID,
				EasyCaptureStrings.IDS_EDIT_DESCRIPTION,
				0, ShowAsAction.Never),
		};

		/// <summary>
		/// These ids are matched by the cases in OnOptionsItemSelected, so each must stay distinct
		/// and match its descriptor above.
		/// </summary>
		private const int SHARE_MENU_ID = 20;
		private const int DELETE_MENU_ID = 21;
		private const int MOVOTO_MENU_ID = 23;
		private const int PUBLISH_MENU_ID = 24;
		private const int RENAME_DOCUMENT_NAME_MENU_ID = 25;
		private const int EDIT_DOC_DESCRIPTION_MENU_ID = 26;

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);

			// Activity is null while the fragment is detached, and then no menu is built.
			if (Activity == null)
			{
				return;
			}
			MenuBuilder.Build(Activity.ApplicationContext, menu, TOOL_BAR_MENU);

			// A single content flag from the shared lister view model is passed for all six items,
			// so they are enabled or greyed together.
			bool hasContent = ((RenmevikExpressApplication)(Activity.Application)).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.HasContentData;

			MenuBuilder.EnableAndGreyMenuItem(menu, MOVOTO_MENU_ID, hasContent, UIHelper.GetColor(Activity, Resource.Color.menu_item_enable_highlight));
			MenuBuilder.EnableAndGreyMenuItem(menu, SHARE_MENU_ID, hasContent, UIHelper.GetColor(Activity, Resource.Color.menu_item_enable_highlight));
			MenuBuilder.EnableAndGreyMenuItem(menu, DELETE_MENU_ID, hasContent, UIHelper.GetColor(Activity, Resource.Color.menu_item_enable_highlight));
			MenuBuilder.EnableAndGreyMenuItem(menu, PUBLISH_MENU_ID, hasContent, UIHelper.GetColor(Activity, Resource.Color.menu_item_enable_highlight));
			MenuBuilder.EnableAndGreyMenuItem(menu, RENAME_DOCUMENT_NAME_MENU_ID, hasContent, UIHelper.GetColor(Activity, Resource.Color.menu_item_enable_highlight));
			MenuBuilder.EnableAndGreyMenuItem(menu, EDIT_DOC_DESCRIPTION_MENU_ID, hasContent, UIHelper.GetColor(Activity, Resource.Color.menu_item_enable_highlight));
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			// Each handled case returns true to consume the click; any other id is left to the
			// base class.
			switch (item.ItemId)
			{
				// Move and share are delegated to the host through events; with no subscriber the
				// click is still consumed and nothing happens.
				case MOVOTO_MENU_ID:
					if (this.MoveToMenuItemClicked != null)
					{
						this.MoveToMenuItemClicked();
					}
					return true;
				case DELETE_MENU_ID:
					{
						// Delete acts on the lister's CurrentItem rather than on m_currentDoc; if
						// that item is not a match, nothing is deleted.
						IPresenterItemMatch selectedItem = ((RenmevikExpressApplication)(Activity.Application)).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem as IPresenterItemMatch;
						if (selectedItem != null)
						{
							DocumentDeleter.DeleteDocument(Activity, selectedItem);
						}
					}
					return true;
				case SHARE_MENU_ID:
					if (this.ShareCurrentItemClicked != null)
					{
						this.ShareCurrentItemClicked();
					}
					return true;
				case PUBLISH_MENU_ID:
					{
						// Publish needs a valid subscription. When it is missing or invalid, the
						// promo activity is started with a title, a message and an image id as
						// extras. needsPromo ensures that PublishActivity is started only in the
						// other case.
						bool needsPromo = false;
						IPresenterItemMatch selectedItem = ((RenmevikExpressApplication)(Activity.Application)).ApplicationController.ApplicationViewModel.LocalOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem as IPresenterItemMatch;
						if (selectedItem != null)
						{
							ImyRenmevikSubscription subscription = SynchronizationScheduler.Instance.myRenmevikSubscription;
							if (subscription == null || !subscription.IsValid)
							{
								needsPromo = true;
								Intent myintent = new Intent(Activity, typeof(PromoMyRenmevikActivity));
								myintent.PutExtra(PromoMyRenmevikActivity.PromoTitle, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_PUBLISH_TITLE);
								myintent.PutExtra(PromoMyRenmevikActivity.PromoText, EasyCaptureStrings.IDS_MISSINGMYDDFSUBS_PUBLISH_MSG);
								myintent.PutExtra(PromoMyRenmevikActivity.PromoImageId, Resource.Drawable.icon_small_publish);
								Activity.StartActivity(myintent);
							}

							if (!needsPromo)
							{
								Intent myintent = new Intent(Activity, typeof(PublishActivity));
								StartActivity(myintent);
							}
						}

					}
					return true;
				case RENAME_DOCUMENT_NAME_MENU_ID:
					// Rename and edit description reuse the tap handlers with null sender and
					// arguments; those handlers do not read either one.
					OnNameClick(null, null);
					return true;
				case EDIT_DOC_DESCRIPTION_MENU_ID:
					OnDescriptionClick(null, null);
					return true;
			}
			return base.OnOptionsItemSelected(item);
		}
		#endregion

		// data to UI
		#region data to view
		public void UpdateViewWithViewModelData(IPresenterItemMatchViewModel doc, string optPropertyName = null)
		{
			#region free old document if new one is null
			// Only a full refresh, with no property name, may switch documents; partial refreshes
			// come from the model handlers for the current document. The old match, collection and
			// job status are unsubscribed before the fields change, and then the new ones are
			// subscribed. When switching from A to B, A's objects stop calling back and B's start.
			if (optPropertyName == null && m_currentDoc != doc)
			{
				RegisterDocumentModelHandlers(false);
				m_currentDoc = doc;
				m_currentDocJobStatus = (doc == null) ? null : doc.Match.JobStatus;
				RegisterDocumentModelHandlers(true);
			}
			#endregion

			// View is null before OnCreateView and after OnDestroyView; the document fields above
			// are still updated, but nothing is drawn.
			if (this.View != null)
			{
				// A null document clears the text fields and hides the whole root view plus the
				// individual controls. The grids and the sync status views keep their last state.
				if (doc == null) // reset views
				{
					if (m_thumbnail != null)
					{
						m_thumbnail.SetImageResource(Resource.Drawable.doc_nothumbnail);
					}
					if (m_name != null)
					{
						m_name.Text = "";
					}
					if (m_modifiedDate != null)
					{
						m_modifiedDate.Text = "";
					}
					if (m_overallVideoDuration != null)
					{
						m_overallVideoDuration.Text = "";
					}
					if (m_overallMediaSizeInBytes != null)
					{
						m_overallMediaSizeInBytes.Text = "";
					}
					if (m_collectionName != null)
					{
						m_collectionName.Text = "";
					}
					
					if (m_collectionArea != null)
					{
						m_collectionArea.Visibility = ViewStates.Invisible;
					}
					if (this.View != null)
					{
						this.View.Visibility = ViewStates.Invisible;
					}

					if (m_description != null)
					{
						m_description.Visibility = ViewStates.Invisible;
					}
					if (m_switchOffLineMedia != null)
					{
						m_switchOffLineMedia.Visibility = ViewStates.Invisible;
					}
					if (m_collectionIcon != null)
					{
						m_collectionIcon.Visibility = ViewStates.Invisible;
					}
					if (m_progressOffLineMedia != null)
					{
						m_progressOffLineMedia.Visibility = ViewStates.Invisible;
					}
					if (m_progressOffLinePercentage != null)
					{
						m_progressOffLinePercentage.Visibility = ViewStates.Invisible;
					}
					if (m_offLineLabel != null)
					{
						m_offLineLabel.Visibility = ViewStates.Invisible;
					}
				}
				else
				{
					#region refresh
					// For a real document the root is made visible again, and then each section is
					// redrawn when the property name is null or matches that section's key.
					if (this.View != null)
					{
						this.View.Visibility = ViewStates.Visible;
					}
					if (optPropertyName == null || optPropertyName == "Thumbnail")
					{
						if (m_thumbnail != null)
						{
							// make sure we don't hold onto the previous bitmap
							using (BitmapDrawable bitmapDrawable = m_thumbnail.Drawable as BitmapDrawable)
							{
								if (bitmapDrawable != null && bitmapDrawable.Bitmap != null)
								{
									bitmapDrawable.Bitmap.Dispose();
								}
							}
							// The previous image is cleared before the new one is loaded.
							m_thumbnail.SetImageBitmap(null);

							// An empty thumbnail path shows the no-thumbnail drawable. Otherwise
							// Picasso loads the local file, fits and center-crops it to the view,
							// shows doc_nothumbnail while loading and doc_thumbnailerror on
							// failure.
							if (string.IsNullOrEmpty(doc.Match.Thumbnail))
							{
								m_thumbnail.SetImageResource(Resource.Drawable.doc_nothumbnail);
							}
							else
							{
								Picasso.With(m_thumbnail.Context)
									.Load(new Java.IO.File(doc.Match.Thumbnail))
									.Fit()
									.CenterCrop()
									.Placeholder(Resource.Drawable.doc_nothumbnail)
									.Error(Resource.Drawable.doc_thumbnailerror)
									.Into(m_thumbnail);
							}
						}
					}
					if (optPropertyName == null || optPropertyName == "Name")
					{
						if (m_name != null)
						{
							// A null name is shown as empty text rather than left at its previous
							// value.
							m_name.Text = doc.Match.Name ?? string.Empty;
                        }
					}
					if (optPropertyName == null || optPropertyName == "ModifiedDate")
					{
						if (m_modifiedDate != null)
						{
							// The stored date is converted to local time and formatted with the
							// current culture.
							m_modifiedDate.Text = DataFormatter.FormatDateTime(doc.Match.ModifiedDate.ToLocalTime(), "{0:G__}", System.Globalization.CultureInfo.CurrentCulture);
						}
					}
					if (optPropertyName == null || optPropertyName == "OverallVideoDuration")
					{
						if (m_overallVideoDuration != null)
						{
							m_overallVideoDuration.Text = DataFormatter.FormatReferenceTime(doc.Match.OverallVideoDuration, DataFormatter.DEFAULT_DURATION_DECIMALS_FORMATTER);
						}
					}
					if (optPropertyName == null || optPropertyName == "OverallMediaSizeInBytes")
					{
						if (m_overallMediaSizeInBytes != null)
						{
							m_overallMediaSizeInBytes.Text = DataFormatter.FormatByteSize(doc.Match.OverallMediaSizeInBytes);
							// Visibility here depends on OverallVideoDuration rather than on the
							// size: a duration of -1 hides the size text.
							m_overallMediaSizeInBytes.Visibility = (doc.Match.OverallVideoDuration == -1) ? ViewStates.Invisible : ViewStates.Visible;
						}
					}
					// "ParentCollection" comes from the match itself and "Collection.Name" from
					// the collection handler through its prefix. When there is no parent
					// collection, the name text is not changed.
					if (optPropertyName == null || optPropertyName == "ParentCollection" || optPropertyName == "Collection.Name")
					{
						if (m_collectionArea != null)
						{
							m_collectionArea.Visibility = ViewStates.Visible;
						}

						if (m_collectionName != null)
						{
							if (doc.Match.ParentCollection != null)
							{
								m_collectionName.Text = doc.Match.ParentCollection.Name;
							}
						}
					}
					if (optPropertyName == null || optPropertyName == "ParentCollection" || optPropertyName == "Collection.IsSynchronized")
					{
						if (m_collectionIcon != null)
						{
							m_collectionIcon.Visibility = ViewStates.Visible;
							// tick_on is chosen when there is no parent collection or it is not
							// synchronized, and tick_off only when a parent collection reports
							// IsSynchronized.
							if (doc.Match.ParentCollection == null || !doc.Match.ParentCollection.IsSynchronized)
							{
								m_collectionIcon.SetImageResource(Resource.Drawable.organizer_dochub_mycollection_tick_on);
							}
							else
							{
								m_collectionIcon.SetImageResource(Resource.Drawable.organizer_dochub_mycollection_tick_off);
							}
						}
					}
					if (optPropertyName == null || optPropertyName == "Description")
					{
						if (m_description != null)
						{
                            m_description.Visibility = ViewStates.Visible;
							// A non-empty description is passed through ProcessURLsInText before
							// display; an empty or null one becomes empty text so the hint shows.
							m_description.Text = (!string.IsNullOrEmpty(doc.Match.Description)) ? 
								DataFormatter.ProcessURLsInText(doc.Match.Description) : string.Empty;
						}
					}
					if (optPropertyName == null || optPropertyName == "AttachedFileList")
					{
						if (m_attachmentsGrid != null)
						{
							if (m_attachmentsGrid.Adapter == null)
							{
								m_attachmentsGrid.Adapter = new OrganizerDocHubAttachmentListAdapter();
							}

							ViewStates newState = ViewStates.Gone;
							if (doc.Match.AttachedFileList != null)
							{
								// filter clipboard files out of the attachment list
								IEnumerable<DownloadFileInfo> filteredFileList = doc.Match.AttachedFileList.Where(x => !x.OriginalFilename.Contains(".dartclip"));
								if (((OrganizerDocHubAttachmentListAdapter)(m_attachmentsGrid.Adapter)).AttachmentList != filteredFileList)
								{
									((OrganizerDocHubAttachmentListAdapter)(m_attachmentsGrid.Adapter)).AttachmentList = filteredFileList;
								}
								// The grid is visible only when at least one attachment survives
								// the filter. For example, a list with two files, one of them a
								// clip file, shows one entry. A null list or a list made only of
								// clip files leaves the grid Gone.
								if (filteredFileList.Count() != 0)
								{
									newState = ViewStates.Visible;
								}
							}
							m_attachmentsGrid.Visibility = newState;

							((OrganizerDocHubAttachmentListAdapter)(m_attachmentsGrid.Adapter)).NotifyDataSetChanged();
						}
					}
					if (optPropertyName == null || optPropertyName == "KeywordList")
					{
						if (m_keywordsGrid != null)
						{
							if (m_keywordsGrid.Adapter == null)
							{
								m_keywordsGrid.Adapter = new OrganizerDocHubKeywordListAdapter();
							}
							// The keyword list is handed over by reference and the adapter is told
							// to redraw.
							if (((OrganizerDocHubKeywordListAdapter)(m_keywordsGrid.Adapter)).KeywordList != doc.Match.KeywordList)
							{
								((OrganizerDocHubKeywordListAdapter)(m_keywordsGrid.Adapter)).KeywordList = doc.Match.KeywordList;
							}
							((OrganizerDocHubKeywordListAdapter)(m_keywordsGrid.Adapter)).NotifyDataSetChanged();
						}
						if (m_keywordsSeparator != null)
						{
							// The separator is shown only when the keyword list is non-null and
							// not empty.
							if (doc.Match.KeywordList != null && doc.Match.KeywordList.Count != 0)
							{
								m_keywordsSeparator.Visibility = ViewStates.Visible;
							}
							else
							{
								m_keywordsSeparator.Visibility = ViewStates.Gone;
							}
						}
					}

					// The switch reads as on when the media are already local or a media download
					// job is running.
					if (optPropertyName == null
					   || optPropertyName == "MediaAreLocal"
					   || optPropertyName == "JobStatus"
					   || optPropertyName == "JobStatus.JobType")
					{
						if (m_offLineLabel != null)
						{
							m_offLineLabel.Visibility = ViewStates.Visible;
						}
						if (m_switchOffLineMedia != null)
						{
							m_switchOffLineMedia.Visibility = ViewStates.Visible;
							if (doc.Match.MediaAreLocal 
							   || (doc.Match.JobStatus != null && doc.Match.JobStatus.JobType == PresenterItemJobType.SynchronizationMediaDownload))
							{
								// The guard makes OnMediaOffLineSwitchToggled return early, so
								// this programmatic change does not call SetAvailableOffLine.
								m_disableSwitchCallback = true;
								m_switchOffLineMedia.Checked = true;
								m_disableSwitchCallback = false;
							}
							else
							{
								// not there, nothing being done -> off switch
								m_disableSwitchCallback = true;
								m_switchOffLineMedia.Checked = false;
								m_disableSwitchCallback = false;
							}
							// Whatever its checked state, the switch can only be used for a
							// synchronized document in a sync collection.
							bool availableOffLine = EnableOffLineMediaSwitch();
							m_switchOffLineMedia.Enabled = availableOffLine;

						}
					}

					// The offline progress is shown only while a media download or export job has
					// Progress other than exactly 1.0. For example, Progress 0.42 shows "42%".
					// With no job, or any other job type, it is hidden.
					if (optPropertyName == null
						|| optPropertyName == "JobStatus"
						|| optPropertyName == "JobStatus.JobType"
						|| optPropertyName == "JobStatus.Progress")
					{
						// progress offline
						if (m_currentDocJobStatus == null 
						    || m_currentDocJobStatus.Progress == 1.0
						    || (m_currentDocJobStatus.JobType != PresenterItemJobType.SynchronizationMediaDownload 
						    && m_currentDocJobStatus.JobType != PresenterItemJobType.Export))
						{
							if (m_progressOffLineMedia != null)
							{
								m_progressOffLineMedia.Visibility = ViewStates.Gone;
							}
							if (m_progressOffLinePercentage != null)
							{
								m_progressOffLinePercentage.Visibility = ViewStates.Gone;
							}
						}
						else
						{
							if (m_progressOffLineMedia != null)
							{
								m_progressOffLineMedia.Visibility = ViewStates.Visible;
							}
							if (m_progressOffLinePercentage != null)
							{
								m_progressOffLinePercentage.Visibility = ViewStates.Visible;
								m_progressOffLinePercentage.Text = string.Format("{0:F0}%", m_currentDocJobStatus.Progress * 100.0);
							}
						}
					}

					// synchro status
					if (optPropertyName == null
					   || optPropertyName == "JobStatus"
					   || optPropertyName == "JobStatus.Progress")
					{
						// The sync status area is the counterpart of the offline progress. It is
						// hidden when there is no job or the job is a media download or export,
						// and shown for any other job type.
						if (m_currentDocJobStatus == null 
						    || m_currentDocJobStatus.JobType == PresenterItemJobType.SynchronizationMediaDownload
						    || m_currentDocJobStatus.JobType == PresenterItemJobType.Export)
						{
							m_synchroStatusBackground.Visibility = ViewStates.Invisible;
							m_synchroStatusIcon.Visibility = ViewStates.Invisible;
							m_synchroStatusProgress.Visibility = ViewStates.Invisible;
						}
						else
						{
							m_synchroStatusBackground.Visibility = ViewStates.Visible;
							m_synchroStatusIcon.Visibility = ViewStates.Visible;

							// The percentage is shown only while progress is strictly between 0
							// and 1; at either end only the spinner icon remains.
							if (m_currentDocJobStatus.Progress == 0.0 
							    || m_currentDocJobStatus.Progress == 1.0)
							{
								m_synchroStatusProgress.Visibility = ViewStates.Invisible;
							}
							else
							{
								m_synchroStatusProgress.Visibility = ViewStates.Visible;
								m_synchroStatusProgress.Text = string.Format("{0:F0}%", m_currentDocJobStatus.Progress * 100.0);
							}
						}
					}
					#endregion
				}
			}
		}

		/// <summary>
		/// Enables or disables every tappable control together, for example while another action
		/// mode owns the screen.
		/// </summary>
		public void FreezeUIInputForForeignActionMode(bool freeze)
		{
			if (m_thumbnail != null)
			{
				m_thumbnail.Enabled = !freeze;
			}
			if (m_bigPlayIcon != null)
			{
				m_bigPlayIcon.Enabled = !freeze;
			}
			if (m_name != null)
			{
				m_name.Enabled = !freeze;
			}
			if (m_description != null)
			{
				m_description.Enabled = !freeze;
			}
			if (m_switchOffLineMedia != null)
			{
				// Unfreezing does not simply re-enable the switch; it keeps the same eligibility
				// rule that UpdateViewWithViewModelData uses.
				m_switchOffLineMedia.Enabled = !freeze && EnableOffLineMediaSwitch();
			}
			if (m_collectionIcon != null)
			{
				m_collectionIcon.Enabled = !freeze;
			}
			if (m_collectionArea != null)
			{
				m_collectionArea.Enabled = !freeze;
			}
		}

		/// <summary>
		/// Returns true only when there is a current document whose match implements
		/// IPresenterItemSynchronization and is both in a sync collection and already synchronized;
		/// every other case returns false.
		/// </summary>
		private bool EnableOffLineMediaSwitch()
		{
			if (m_currentDoc != null)
			{
				var doc = m_currentDoc.Match as IPresenterItemSynchronization;
				return doc != null && doc.IsInSyncCollection && doc.HasBeenSynchronized;
			}
			return false;
		}
		#endregion

		#region register model data handlers
		/// <summary>
		/// Registers the UI handlers.
		/// </summary>
		/// <param name="register">set to <c>true</c> to register, <c>false</c> to unregister.</param>
		private void RegisterUIHandlers(bool register)
		{
			// The thumbnail and the big play icon share OnThumbnailClick, and the collection icon
			// and area share OnCollectionIconOrNameClick. Calling this twice with true would
			// subscribe each handler twice.
			if (m_thumbnail != null)
			{
				if (register)
				{
					m_thumbnail.Click += OnThumbnailClick;
				}
				else 
				{
					m_thumbnail.Click -= OnThumbnailClick;
				}
			}

			if (m_bigPlayIcon != null)
			{
				if (register)
				{
					m_bigPlayIcon.Click += OnThumbnailClick;
				}
				else 
				{
					m_bigPlayIcon.Click -= OnThumbnailClick;
				}
			}

			if (m_name != null)
			{
				if (register)
				{
					m_name.Click += OnNameClick;
				}
				else 
				{
					m_name.Click -= OnNameClick;
				}
			}

			if (m_description != null)
			{
				if (register)
				{
					m_description.Click += OnDescriptionClick;
				}
				else 
				{
					m_description.Click -= OnDescriptionClick;
				}
			}

			if (m_collectionIcon != null)
			{
				if (register)
				{
					m_collectionIcon.Click += OnCollectionIconOrNameClick;
				}
				else 
				{
					m_collectionIcon.Click -= OnCollectionIconOrNameClick;
				}
			}

			if (m_collectionArea != null)
			{
				if (register)
				{
					m_collectionArea.Click += OnCollectionIconOrNameClick;
				}
				else
				{
					m_collectionArea.Click -= OnCollectionIconOrNameClick;
				}
			}

			if (m_switchOffLineMedia != null)
			{
				if (register)
				{
					m_switchOffLineMedia.CheckedChange += OnMediaOffLineSwitchToggled;
				}
				else
				{
					m_switchOffLineMedia.CheckedChange -= OnMediaOffLineSwitchToggled;
				}
			}
		}

		/// <summary>
		/// Registers the document model handlers.
		/// </summary>
		/// <param name="register">set to <c>true</c> to register.</param>
		private void RegisterDocumentModelHandlers(bool register)
		{
			// The match, its parent collection (as it is at this moment) and the job status all
			// feed the one handler, which tells them apart by sender type.
			if (m_currentDoc != null)
			{
				if (register)
				{
					if (m_currentDoc.Match != null)
					{
						m_currentDoc.Match.PropertyChanged += OnHandleModelDocMatchChanged;
						if (m_currentDoc.Match.ParentCollection != null)
						{
							m_currentDoc.Match.ParentCollection.PropertyChanged += OnHandleModelDocMatchChanged;
						}
					}
				}
				else
				{
					if (m_currentDoc.Match != null)
					{
						m_currentDoc.Match.PropertyChanged -= OnHandleModelDocMatchChanged;
						if (m_currentDoc.Match.ParentCollection != null)
						{
							m_currentDoc.Match.ParentCollection.PropertyChanged -= OnHandleModelDocMatchChanged;
						}
					}
				}
				RegisterJobStatusHandler(register);
			}
		}

		private void RegisterJobStatusHandler(bool register)
		{
			// Works on the field rather than on match.JobStatus, so callers must change
			// m_currentDocJobStatus between the unregister and register calls, as
			// UpdateViewWithViewModelData and OnHandleModelDocMatchChanged do.
			if (m_currentDocJobStatus != null)
			{
				if (register)
				{
					m_currentDocJobStatus.PropertyChanged += OnHandleModelDocMatchChanged;
				}
				else
				{
					m_currentDocJobStatus.PropertyChanged -= OnHandleModelDocMatchChanged;
				}
			}
		}
		#endregion

		#region UI event handlers
		public event System.Action ThumbnailClicked;
		/// <summary>
		/// Both the thumbnail and the play icon raise this event; what playback or viewing follows
		/// is up to the host.
		/// </summary>
		private void OnThumbnailClick(object o, System.EventArgs a)
		{
			if (this.ThumbnailClicked != null)
			{
				this.ThumbnailClicked();
			}
		}

		private void OnNameClick(object o, System.EventArgs a)
		{
			if (Activity != null)
			{
				// Both edit dialogs are shown under the same fragment tag, and only the dialog
				// kind tells them apart; no document is passed in.
				var ft = Activity.SupportFragmentManager.BeginTransaction();

				DocHubEditDialog .Create(DocHubEditDialog.DialogKindEnum.EditName)
				                .Show(ft, EDIT_DLG_FRAGMENT_TAG);
			}
		}

		private void OnDescriptionClick(object o, System.EventArgs a)
		{
			if (Activity != null)
			{
				var ft = Activity.SupportFragmentManager.BeginTransaction();

				DocHubEditDialog .Create(DocHubEditDialog.DialogKindEnum.EditDescription)
				                .Show(ft, EDIT_DLG_FRAGMENT_TAG);
			}
		}

		public event System.Action MoveToMenuItemClicked;
		public event System.Action ShareCurrentItemClicked;

		/// <summary>
		/// Tapping the collection icon or area leads to the same move flow as the menu item.
		/// </summary>
		private void OnCollectionIconOrNameClick(object o, System.EventArgs a)
		{
			if (this.MoveToMenuItemClicked != null)
			{
				this.MoveToMenuItemClicked();
			}
		}

		/// <summary>
		/// These prefixes turn collection and job-status property names into the section keys that
		/// UpdateViewWithViewModelData matches. For example, Name on the collection becomes
		/// "Collection.Name" and Progress on the job status becomes "JobStatus.Progress".
		/// </summary>
		private const string COLLECTION_PROPERTY_MERGE_PREFIX = "Collection.";
		private const string JOBSTATUS_PROPERTY_MERGE_PREFIX = "JobStatus.";

		private void OnHandleModelDocMatchChanged(object sender, PropertyChangedEventArgs e)
		{
			// item selection changed
			if (sender is IPresenterItemMatch)
			{
				var match = (IPresenterItemMatch)sender;
				// When the match replaces its job status object, the subscription moves to the new
				// object first, so later progress events come from the right source.
				if (e.PropertyName == "JobStatus" && match.JobStatus != m_currentDocJobStatus)
				{
					RegisterJobStatusHandler(false);
					m_currentDocJobStatus = match.JobStatus;
					RegisterJobStatusHandler(true);
				}
				// When the match carries a job status, only the section for the changed property
				// is redrawn. Otherwise a full refresh runs; if the extension is the same object
				// as m_currentDoc, the switch step is skipped and only the views are redrawn.
				if (match.Extension != null && match.Extension is IPresenterItemMatchViewModel)
				{
					if(match.JobStatus != null)
					{
						// just going to refresh progress, not the whole thing
						// watch out for infinite event loop
						UpdateViewWithViewModelData((match.Extension as IPresenterItemMatchViewModel), e.PropertyName);
					}
					else
					{
						UpdateViewWithViewModelData((match.Extension as IPresenterItemMatchViewModel));
					}
				}
			}

			else if (sender is IPresenterItemCollection)
			{
				// Collection and job-status events always refresh m_currentDoc; if it is null, the
				// reset branch hides the views.
				UpdateViewWithViewModelData(m_currentDoc, COLLECTION_PROPERTY_MERGE_PREFIX + e.PropertyName);
			}

			else if (sender is IPresenterItemJobStatus)
			{
				UpdateViewWithViewModelData(m_currentDoc, JOBSTATUS_PROPERTY_MERGE_PREFIX + e.PropertyName);
			}
		}
		#endregion

		#region local members
		/// <summary>
		/// Set only by the switch step in UpdateViewWithViewModelData, and cleared in OnStop and
		/// OnDestroy.
		/// </summary>
		private IPresenterItemMatchViewModel m_currentDoc;
		/// <summary>
		/// Tracked separately from m_currentDoc.Match.JobStatus so that the old object can still be
		/// unsubscribed after the match has replaced it.
		/// </summary>
		private IPresenterItemJobStatus m_currentDocJobStatus;
		// primary information
		private TextView m_name;
		private TextView m_modifiedDate;
		private TextView m_overallVideoDuration;
		private TextView m_overallMediaSizeInBytes;
		private TextView m_collectionName;
		private TextView m_description;

		private GridView m_attachmentsGrid;
		private GridView m_keywordsGrid;
		private View m_keywordsSeparator;

		private ImageView m_thumbnail;
		private ImageView m_bigPlayIcon;

		private ImageView m_collectionIcon;
		private View m_collectionArea;

		private ProgressBar m_synchroStatusIcon;
		private TextView m_synchroStatusProgress;

		private View m_synchroStatusBackground;

		private TextView m_offLineLabel;
		private ProgressBar m_progressOffLineMedia;
		private TextView m_progressOffLinePercentage;
		private Switch m_switchOffLineMedia;
		/// <summary>
		/// True only around programmatic changes to the switch's checked state, so those changes
		/// are not treated as user toggles.
		/// </summary>
		private bool m_disableSwitchCallback;

		/// <summary>
		/// Turning the switch on without Wi-Fi, while the settings forbid cellular data, shows a
		/// warning and flips the switch back. Otherwise the match is marked available offline.
		/// Turning the switch off clears that mark.
		/// </summary>
		private void OnMediaOffLineSwitchToggled(object sender, CompoundButton.CheckedChangeEventArgs a)
		{
			if (m_disableSwitchCallback)
			{
				return;
			}

			if (m_currentDoc != null)
			{
				if (a.IsChecked)
				{
					// popup cellular data use warning if not connected to wifi and settings does not enable the use of cellular data
					if (!NetworkInformation.Instance.IsWifiNetworkAvailable && !((RenmevikExpressApplication)(Activity.Application)).SettingsManager.EasyCaptureSettings.UseCellularData)
					{
						// The dialog is created and shown before the builder's wrapper is
						// disposed.
						using (var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(Activity, Resource.Style.myDialogTheme))
						{
							builder.SetTitle(EasyCaptureStrings.IDS_MATCHHUB_KEEPONDEVICE);
							builder.SetMessage(EasyCaptureStrings.IDS_SYNCSTATUS_DESC_CONNECTWIFI);
							builder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, (IDialogInterfaceOnClickListener)null);
							builder.Create().Show();
						}

						// set toggle OFF
						m_disableSwitchCallback = true;
						// Without the guard, this reset would re-enter the handler with IsChecked
						// false and call SetAvailableOffLine with false.
						m_switchOffLineMedia.Checked = false;
						m_disableSwitchCallback = false;
					}
					else
					{
						((RenmevikExpressApplication)(Activity.Application)).ApplicationController.ApplicationViewModel.SynchronizationScheduler.SynchronizationManager.SetAvailableOffLine(m_currentDoc.Match, true);
					}
				}
				else
				{
					((RenmevikExpressApplication)(Activity.Application)).ApplicationController.ApplicationViewModel.SynchronizationScheduler.SynchronizationManager.SetAvailableOffLine(m_currentDoc.Match, false);
				}
			}
		}

		// dialog signals
		private const string EDIT_DLG_FRAGMENT_TAG = "dochub_dlgedit";
        #endregion
	}
}
