/*
 * Dialog fragment for choosing where to publish. It hosts a channel picker, a collection manager,
 * a keyword manager, a publish button and a hint text. A DocumentPublisherViewModel can be
 * assigned before or after the view exists: OnCreateView pushes the current value into the child
 * views, and the setter pushes later values into views already created. Button clicks and
 * keyword-edit requests are subscribed only between OnResume and OnPause, then re-raised through
 * PublishClicked and EditKeywordRequested.
 */
using System;
using Android.Views;
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Widget;
using Renmevik.ViewModel.Publisher;

namespace Renmevik.Application.EasyCapture
{
    public class UploadDestinationFragment : AppCompatDialogFragment
    {
        public event Action PublishClicked;
        public event EventHandler<Renmevik.ViewModel.Session.ITemplatedKeywordListEditViewModel> EditKeywordRequested;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.FragmentUploadDestination, container, false);

            m_selectedChannelView = view.FindViewById<SelectedChannelView>(Resource.Id.selectedChannelView);
            m_collectionManagerView = view.FindViewById<CollectionManagerView>(Resource.Id.collectionManagerView);
            m_keywordManagerView = view.FindViewById<KeywordManagerView>(Resource.Id.keywordManagerView);

            m_publishButton = view.FindViewById<Button>(Resource.Id.publishButton);
            if (m_publishButton != null)
                m_publishButton.Text = Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_PUBLISH;

            m_noPublishHint = view.FindViewById<TextView>(Resource.Id.textview_no_publish_hint);

            // The child views are bound here because the view model may have been set before the
            // layout was inflated; a null view model leaves them unbound.
            m_selectedChannelView.SetViewModel(UploadDestinationViewModel);
            m_collectionManagerView.SetViewModel(UploadDestinationViewModel);
            m_keywordManagerView.TemplatedKeywordsViewModel = DocumentPublisherViewModel?.TemplatedKeywordsViewModel;

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Lets the owner know the child views exist, so NoPublishHint and CanPublish have
            // something to act on from here on.
            if (UploadDestinationFragmentViewCreated != null)
                UploadDestinationFragmentViewCreated(this, EventArgs.Empty);
        }

        public override void OnResume()
        {
            base.OnResume();

            // Title and visibility are reapplied on every resume, not only on creation.
            ViewModelToView();

            if (m_publishButton != null)
            {
                // Paired with removal in OnPause, so clicks and edit requests reach subscribers
                // only while the fragment is resumed and each handler is attached once.
                m_publishButton.Click += OnPublishButton_Click;
            }
            if (m_keywordManagerView != null)
            {
                m_keywordManagerView.EditKeywordRequested += OnEditKeywordRequested;
            }
        }

        private void ViewModelToView()
        {
            Activity.Title = Renmevik.Application.EasyCaptureBase.Resources.EasyCaptureStrings.IDS_UPLOAD_TO;
            if (m_publishButton != null)
            {
                m_publishButton.Visibility = ViewStates.Visible;
            }
            if (m_collectionManagerView != null)
            {
                m_collectionManagerView.Visibility = ViewStates.Visible;
            }
        }

        public override void OnPause()
        {
            base.OnPause();

            if (m_publishButton != null)
            {
                m_publishButton.Click -= OnPublishButton_Click;
            }
            if (m_keywordManagerView != null)
            {
                m_keywordManagerView.EditKeywordRequested -= OnEditKeywordRequested;
            }
        }

        /// <summary>
        /// Setting this rebinds the child views through null-conditional calls, so it is safe
        /// before OnCreateView; a null value unbinds them.
        /// </summary>
        public Renmevik.ViewModel.Publisher.IDocumentPublisherViewModel DocumentPublisherViewModel
        {
            get { return m_documentPublisherViewModel; }
            set
            {
                m_documentPublisherViewModel = value;
                m_selectedChannelView?.SetViewModel(value?.UploadDestinationViewModel);
                m_collectionManagerView?.SetViewModel(value?.UploadDestinationViewModel);
                if (m_keywordManagerView != null)
                    m_keywordManagerView.TemplatedKeywordsViewModel = value?.TemplatedKeywordsViewModel;
            }
        }

        /// <summary>
        /// Null when no publisher view model has been set.
        /// </summary>
        protected IUploadDestinationViewModel UploadDestinationViewModel => DocumentPublisherViewModel?.UploadDestinationViewModel;

        /// <summary>
        /// A null or empty value hides the hint with Invisible, which keeps its layout space; any
        /// other text shows it. Values set before the view exists are dropped.
        /// </summary>
        public string NoPublishHint
        {
            set
            {
                if (m_noPublishHint == null)
                    return;

                m_noPublishHint.Text = value;
                m_noPublishHint.Visibility = String.IsNullOrEmpty(value) ? ViewStates.Invisible : ViewStates.Visible;
            }
        }

        /// <summary>
        /// Values set before the view exists are dropped, as with NoPublishHint.
        /// </summary>
        public bool CanPublish
        {
            set
            {
                if (m_publishButton == null)
                    return;

                m_publishButton.Enabled = value;
            }
        }

        public UploadDestinationFragment()
        {
        }

        protected UploadDestinationFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
                : base(javaReference, transfer)
        {
        }

        private void OnPublishButton_Click(object sender, EventArgs e)
        {
            PublishClicked?.Invoke();
        }

        /// <summary>
        /// Re-raises the keyword manager's request with the fragment as sender.
        /// </summary>
        private void OnEditKeywordRequested(object sender, Renmevik.ViewModel.Session.ITemplatedKeywordListEditViewModel e)
        {
            EditKeywordRequested?.Invoke(this, e);
        }

        SelectedChannelView m_selectedChannelView;
        CollectionManagerView m_collectionManagerView;
        KeywordManagerView m_keywordManagerView;
        Button m_publishButton;
        TextView m_noPublishHint;

        Renmevik.ViewModel.Publisher.IDocumentPublisherViewModel m_documentPublisherViewModel;
        public event EventHandler UploadDestinationFragmentViewCreated;
    }
}
