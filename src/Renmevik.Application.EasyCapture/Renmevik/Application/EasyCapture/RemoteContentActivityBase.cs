/*
 * Base activity that connects the document-list and document-hub fragments to the remote
 * organizer's presenter item lister. List clicks either advance paging, when the extra trailing
 * item is clicked, or change the current item. Refresh requests start the fragment animation and
 * refresh the organizer. Hub clicks go through a double-click guard and then enter tagger mode.
 * For a segment whose parent match has not been retrieved yet, the match is loaded first through a
 * one-shot MatchLoaded subscription. The one-shot TaggerModeEntered handler then starts
 * TaggerActivity, or offers a retry dialog when there is no network.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.Control.Presenter.Resources;
using Renmevik.Library.Base;
using Renmevik.Model.Presenter;
using Renmevik.Model.PresenterCommon;
using Renmevik.ViewModel.Organizer;
using Renmevik.ViewModel.Presenter;
using Square.Picasso;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// An abstract Activity which registers
    /// the event handlers exposed by the
    /// fragments in charge of the document Listing
    /// and the details of the document selected
    /// </summary>
    public abstract class RemoteContentActivityBase : TVContextRecreationActivityBase
    {
        /// <summary>
        /// Set in OnCreate. Every handler below reads the remote organizer through it, so they must
        /// not run before OnCreate.
        /// </summary>
        protected ApplicationViewModel m_appViewModel;

        /// <summary>
        /// The fragment fields are assigned by derived classes. They are cleared in OnDestroy, and
        /// RegisterListenersOnEmbeddedFragments skips any that are null.
        /// </summary>
        protected RemoteContentDocListFragment m_docListFragment;

        protected RemoteContentDocHubFragment m_docHubFragment;

        /// <summary>
        /// Both doc-hub click handlers return early while CanExecute is false, which stops repeated
        /// clicks from starting tagger mode several times.
        /// </summary>
        private DoubleClickKiller m_doubleClickKiller = new DoubleClickKiller(2000);

        public RemoteContentActivityBase()
        {
        }

        protected RemoteContentActivityBase(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);

            // Preparing the state
            m_appViewModel = (this.Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel;
        }

        protected override void OnDestroy()
        {
            // Free fragment objects
            m_docListFragment = null;
            m_docHubFragment = null;

            base.OnDestroy();
        }

        /// <summary>
        /// Adds or removes the handlers on both fragments. Derived classes should call it with
        /// matching true and false values so that handlers are not attached twice.
        /// </summary>
        protected virtual void RegisterListenersOnEmbeddedFragments(bool register)
        {
            if (m_docListFragment != null)
            {
                if (register)
                {
                    m_docListFragment.ItemClicked += OnHandleOrganizerItemClick;
                    m_docListFragment.RefreshData += OnHandleRefreshDocList;
                }
                else
                {
                    m_docListFragment.ItemClicked -= OnHandleOrganizerItemClick;
                    m_docListFragment.RefreshData -= OnHandleRefreshDocList;
                }

            }

            if (m_docHubFragment != null)
            {
                if (register)
                {
                    m_docHubFragment.ThumbnailClicked += OnHandleDocHubThumbnailClick;
                    m_docHubFragment.CollectionAreaClicked += OnHandleDocHubCollectionAreaClick;
                }
                else
                {
                    m_docHubFragment.ThumbnailClicked -= OnHandleDocHubThumbnailClick;
                    m_docHubFragment.CollectionAreaClicked -= OnHandleDocHubCollectionAreaClick;   
                }

            }
        }

        /// <summary>
        /// Handler invoked when the user wants to get details about an item of the Organizer Doc List View rendered in the Fragment aggregated
        /// </summary>
        protected void OnHandleOrganizerItemClick (int itemIndex) {
            // Guard Clause - We know that we are in paging and the last element was clicked, we an increment the paging and refresh the view
            if (itemIndex >= m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.ContentCount) {
                // A click at an index equal to ContentCount is the trailing paging item. For
                // example, with 20 items, index 20 loads the next page unless the last page is
                // already shown.
                if (!m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.PagingViewModel.IsLastPage)
                    m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.PagingViewModel.IncrementPageIndex (); 								
            } else if (itemIndex >= 0 && itemIndex < m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.ContentCount) {
                // Do nothing if clicking on the same element already selected

                // Remove the mark from the previously marked item
                if (m_docListFragment != null) {
                    // A value of -1 means there is no current item, so there is nothing to unmark.
                    int currentItemIndex = m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItemIndex;
                    if (currentItemIndex != -1 && currentItemIndex != itemIndex)
                        m_docListFragment.MarkCurrentItem(currentItemIndex, false);
                }

                // Set the CurrentItemIndex of PresenterItemLister
                if(m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItemIndex != itemIndex)
                    m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem = m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.PresenterItemList [itemIndex];
            }
        }

        /// <summary>
        /// Handler invoked when the user wants to refresh the list of document displayed by the Fragment aggregated
        /// </summary>
        protected void OnHandleRefreshDocList ()
        {
            if (m_docListFragment != null)
                m_docListFragment.DisplayRefreshAnimation ();

            // The animation is started before the refresh, and the organizer refreshes even when
            // there is no list fragment.
            m_appViewModel.RemoteOrganizerViewModel.Refresh ();
        }

        /// <summary>
        /// Handler invoked when the user clicks on the thumbnail of the current media -- launch the tagger
        /// </summary>
        protected void OnHandleDocHubThumbnailClick()
        {
            
            // Ignores the click while the double-click guard is blocking.
            if(!m_doubleClickKiller.CanExecute()) {
                return;
            }
            
            IPresenterItem piToDisplay = m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
            // Tagger mode needs a current item that has a presenter item view model extension and
            // a thumbnail.
            if (piToDisplay == null || piToDisplay.Extension == null || !(piToDisplay.Extension is IPresenterItemViewModel) || String.IsNullOrEmpty(piToDisplay.Thumbnail))
                return;

            //launch 
            DoEnterTaggerMode(piToDisplay);
        }

        private void OnHandleDocHubCollectionAreaClick()
        {
            if(!m_doubleClickKiller.CanExecute()) {
                return;
            }

            IPresenterItem piToDisplay = m_appViewModel.RemoteOrganizerViewModel.BrowsingViewModel.PresenterItemListerViewModel.CurrentItem;
            if(piToDisplay == null || piToDisplay.Extension == null || !(piToDisplay.Extension is IPresenterItemViewModel) || String.IsNullOrEmpty(piToDisplay.Thumbnail))
                return;

            // Only segments are handled here. For any other item type the click does nothing.
            if(piToDisplay is IPresenterItemSegment) {
                IPresenterItemMatch match = (piToDisplay as IPresenterItemSegment).ParentScene.ParentMatch;
                // If the parent match is not loaded yet, the activity subscribes to MatchLoaded
                // first and then requests the load. The match reference is also passed as the user
                // state, so the handler can recognise this request.
                if(!((PIMatch)match).IsRetrieved) {
                    var appvm = (this.Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel;
                    appvm.RemotePresenterContext.GlobalCacheManager.MatchLoaded += GlobalCacheManager_MatchLoaded;
                    appvm.RemotePresenterContext.GlobalCacheManager.LoadMatch(piToDisplay.ContentReference.MatchOf(), piToDisplay.ContentReference.MatchOf());
                } else {
                    DoEnterTaggerMode(match);
                }
            }
        }

        private void GlobalCacheManager_MatchLoaded(IPresenterItemMatch piMatch, object userState)
        {
            // Only reacts to the load whose user state equals the loaded match's reference. It
            // then unsubscribes, so each request enters tagger mode once.
            if(userState is DCPReference && (DCPReference)userState == piMatch.ContentReference) 
            {
                var appvm = (this.Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel;
                appvm.RemotePresenterContext.GlobalCacheManager.MatchLoaded -= GlobalCacheManager_MatchLoaded;
                var attachedFileList = piMatch.AttachedFileList;
                DoEnterTaggerMode(piMatch);
            }
        }

        /// <summary>
        /// The subscription is made before EnterTaggerMode, so the handler is attached even if the
        /// event is raised during that call.
        /// </summary>
        private void DoEnterTaggerMode(IPresenterItem currentItem) {
            (this.Application as RenmevikExpressApplication).ApplicationController.TaggerModeEntered += ApplicationController_TaggerModeEntered;
            (this.Application as RenmevikExpressApplication).ApplicationController.EnterTaggerMode(currentItem);
        }

        private void ApplicationController_TaggerModeEntered(IPresenterItem presenterItem)
        {
            (this.Application as RenmevikExpressApplication).ApplicationController.TaggerModeEntered -= ApplicationController_TaggerModeEntered;
            // Nothing happens unless entering tagger mode produced a tagger view model.
            if ((this.Application as RenmevikExpressApplication).ApplicationController.ApplicationViewModel.TaggerViewModel != null)
            {
                if(NetworkInformation.Instance.IsNetworkAvailable) {
                    // Now we launch the Tagger activity
                    var intent = new Intent(this, typeof(TaggerActivity));
                    StartActivity(intent);
                } else {
                    using(var builder = new AlertDialog.Builder(this, Resource.Style.AlertDialogStyle_EasyCapture)) { 
                        builder.SetMessage(EasyCaptureStrings.IDS_TAGGER_NO_NETWORK); 
                        builder.SetCancelable(true);
                        // A null listener means Cancel only closes the dialog.
                        builder.SetNegativeButton(EasyCaptureStrings.IDS_CANCEL, (IDialogInterfaceOnClickListener)null);
                        builder.SetPositiveButton(EasyCaptureStrings.IDS_RETRY, delegate(object sender, DialogClickEventArgs e) { 
                            // Retry goes through the thumbnail-click path, so the double-click
                            // guard and the current-item checks apply again.
                            OnHandleDocHubThumbnailClick();
                        });
                        builder.Create().Show();
                    }
                }
            }
        }
    } // Class RemoteContentActivityBase
} // NameSpace Renmevik.Application.EasyCapture
