/*
 * A dialog fragment that lists every keyword of a keyword list view model through a
 * KeywordListRecyclerAdapter. It also shows a label built from the footnote and required-keyword
 * strings. A row tap travels from the adapter's KeywordClicked event to this fragment's
 * EditKeywordRequested, carrying that row's keyword view model to the host. This relay is attached
 * in OnResume and removed in OnPause. The list model can be set before the view exists, and the
 * adapter created in OnCreateView picks it up then.
 */
using Android.OS;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Widget;
using System;
using AndroidX.RecyclerView.Widget;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.ViewModel.Session;

namespace Renmevik.Application.EasyCapture
{   
    public class KeywordListFragment : AppCompatDialogFragment
    {
        /// <summary>
        /// Created on the first OnCreateView and kept, so a recreated view reuses the same adapter.
        /// </summary>
        private KeywordListRecyclerAdapter m_adapter;
        private ITemplatedKeywordListEditViewModel m_templatedKeywordListViewModel;

        /// <summary>
        /// Raised with this fragment as sender and the keyword view model of the tapped row.
        /// </summary>
        public EventHandler<ITemplatedKeywordEditViewModel> EditKeywordRequested;
        
        public ITemplatedKeywordListEditViewModel TemplatedKeywordListViewModel
        {
            get
            {
                return m_templatedKeywordListViewModel;
            }
            set
            {
                m_templatedKeywordListViewModel = value;
                // Pushes the model only to an existing adapter that holds a different one. A null
                // value is not forwarded, so the adapter keeps its previous model.
                if (m_adapter != null && m_templatedKeywordListViewModel != null && m_templatedKeywordListViewModel != m_adapter.TemplatedKeywordListViewModel)
                {
                    m_adapter.TemplatedKeywordListViewModel = m_templatedKeywordListViewModel;
                }
            }
        }
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.keyword_list_edit_view, container, false);
            // The using releases only the .NET peer of the RecyclerView after setup; the view
            // stays in the layout.
            using (RecyclerView recyclerView = view.FindViewById<RecyclerView>(Resource.Id.keyword_list))
            {
                if (recyclerView != null)
                {
                    recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
                    if (m_adapter == null)
                    {
                        m_adapter = new KeywordListRecyclerAdapter();
                        m_adapter.TemplatedKeywordListViewModel = TemplatedKeywordListViewModel;
                    }
                    recyclerView.SetAdapter(m_adapter);
                }
            }
            using (TextView infoLabel = view.FindViewById<TextView>(Resource.Id.keyword_list_info_label))
            {
                infoLabel.Text = $"{EasyCaptureStrings.IDS_PUBLISH_FOOTNOTE}{EasyCaptureStrings.IDS_PUBLISH_REQUIREDKW}";
            }

            Activity.Title = EasyCaptureStrings.IDS_PUBLISH_KEYWORDSLABEL; 

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // The adapter is null if OnCreateView found no RecyclerView, and then no relay is
            // attached. Pairing this with the removal in OnPause keeps repeated resumes from
            // stacking handlers.
            if (m_adapter != null)
            {
                m_adapter.KeywordClicked += OnKeywordClicked;
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            if (m_adapter != null)
            {
                m_adapter.KeywordClicked -= OnKeywordClicked;
            }
        }

        private void OnKeywordClicked(object sender, ITemplatedKeywordEditViewModel e)
        {
            EditKeywordRequested?.Invoke(this, e);
        }
    }
}
