/*
 * A dialog fragment that edits the values of one keyword. It lists selected and predefined values
 * through a KeywordItemEditRecyclerAdapter, filters them from a search box, and adds the typed
 * text as a new value. The view model set through TemplatedKeywordItemViewModel reaches the
 * adapter in one of two ways: when the view is first created, or later through the setter if an
 * adapter already exists. Search and add-button handlers are attached in OnResume and detached in
 * OnPause, so they are live only while the fragment is resumed. PropertyChanged from the view
 * model or its template scrolls the list back to the top.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.App;
using Renmevik.ViewModel.Session;
using Renmevik.Application.EasyCaptureBase.Resources;
using System.ComponentModel;

namespace Renmevik.Application.EasyCapture
{
    public class KeywordItemEditFragment : AppCompatDialogFragment
    {
        /// <summary>
        /// Created on the first OnCreateView and kept afterwards, so a recreated view reuses the
        /// same adapter and its line items.
        /// </summary>
        private KeywordItemEditRecyclerAdapter m_adapter;
        private ITemplatedKeywordEditViewModel m_templatedKeywordItemViewModel;
        private SearchView m_searchView;
        private Button m_addButton;

        /// <summary>
        /// Raised with the sender set to this fragment and the keyword view model passed to
        /// OnKeywordClicked.
        /// </summary>
        public EventHandler<ITemplatedKeywordEditViewModel> EditKeywordRequested;
        
        public ITemplatedKeywordEditViewModel TemplatedKeywordItemViewModel
        {
            get
            {
                return m_templatedKeywordItemViewModel;
            }
            set
            {
                // Subscriptions are made only when a template exists, so the same check guards
                // their removal and each += keeps a matching -= when the model is replaced.
                if (m_templatedKeywordItemViewModel?.Template != null)
                {
                    m_templatedKeywordItemViewModel.PropertyChanged -= OnTemplatedKeywordItemViewModelPropertyChanged;
                    m_templatedKeywordItemViewModel.Template.PropertyChanged -= OnTemplatedKeywordItemViewModelPropertyChanged;
                }
                m_templatedKeywordItemViewModel = value;
                if (m_templatedKeywordItemViewModel?.Template != null)
                {
                    m_templatedKeywordItemViewModel.PropertyChanged += OnTemplatedKeywordItemViewModelPropertyChanged;
                    m_templatedKeywordItemViewModel.Template.PropertyChanged += OnTemplatedKeywordItemViewModelPropertyChanged;
                }
                // Pushes the model only to an existing adapter that holds a different one. Before
                // OnCreateView the adapter is null, and it picks the model up there instead. A
                // null value is not forwarded, so the adapter keeps its previous model.
                if (m_adapter != null && m_templatedKeywordItemViewModel != null && m_templatedKeywordItemViewModel != m_adapter.TemplatedKeywordItemViewModel)
                {
                    m_adapter.TemplatedKeywordItemViewModel = m_templatedKeywordItemViewModel;
                }
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.keyword_item_edit_view, container, false);
            
            // The using releases only the .NET peer of the RecyclerView after it is configured;
            // the Android view stays in the inflated layout.
            using (RecyclerView recyclerView = view.FindViewById<RecyclerView>(Resource.Id.keyword_value_list))
            {
                if (recyclerView != null)
                {
                    recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
                    if (m_adapter == null)
                    {
                        m_adapter = new KeywordItemEditRecyclerAdapter();
                        m_adapter.TemplatedKeywordItemViewModel = TemplatedKeywordItemViewModel;
                    }
                    recyclerView.SetAdapter(m_adapter);
                }
            }

            // The search box and button are kept in fields because OnResume, OnPause and the event
            // handlers use them after this method returns.
            m_searchView = view.FindViewById<SearchView>(Resource.Id.keyword_item_filter);
            m_searchView.SetHint(EasyCaptureStrings.IDS_PUBLISH_FILTERKEYWORDS);
            m_searchView.ShowDoneButton = false;
            m_searchView.AdjustColors();

            m_addButton = view.FindViewById<Button>(Resource.Id.keyword_item_add_button);
            m_addButton.Text = EasyCaptureStrings.IDS_PUBLISH_ADDKEYWORDBUTTON;

            // The title shows the keyword's category, or an empty string when no view model has
            // been set yet.
            Activity.Title = m_templatedKeywordItemViewModel != null ? m_templatedKeywordItemViewModel.Category : String.Empty;

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Each handler added here is removed in OnPause, so a resume followed by a pause
            // leaves no subscription behind and repeated resumes do not stack handlers.
            if (m_searchView != null)
            {
                m_searchView.RegisterUIEventHandlers(true);
                m_searchView.SearchTextUpdated += OnSearchTextUpdated;
            }
            if (m_addButton != null)
            {
                m_addButton.Click += OnAddValue;
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            if (m_searchView != null)
            {
                m_searchView.RegisterUIEventHandlers(false);
                m_searchView.SearchTextUpdated -= OnSearchTextUpdated;
            }
            if (m_addButton != null)
            {
                m_addButton.Click -= OnAddValue;
            }
        }

        /// <summary>
        /// A value can be added only if it is non-empty, a template exists and allows adding, and
        /// it matches no predefined value ignoring case. Example: with predefined "Red", typing
        /// "red" returns false and "Blue" returns true. With no predefined list, any non-empty text
        /// returns true.
        /// </summary>
        private bool IsAddButtonEnabledFor(string searchString)
        {
            if (String.IsNullOrEmpty(searchString))
                return false;

            if (TemplatedKeywordItemViewModel?.Template == null)
                return false;

            if (!TemplatedKeywordItemViewModel.Template.CanAddValue)
                return false;

            if (TemplatedKeywordItemViewModel.Template.PredefinedValues == null)
                return true;

            foreach (string predefinedValue in TemplatedKeywordItemViewModel.Template.PredefinedValues)
            {
                if (String.Compare(searchString, predefinedValue, true) == 0)
                    return false;
            }
            return true;
        }

        private void OnTemplatedKeywordItemViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Looks the list up again through View because the reference from OnCreateView was
            // disposed. View is null before the view is created or after it is destroyed, and then
            // nothing happens.
            using (var recyclerView = View?.FindViewById<RecyclerView>(Resource.Id.keyword_value_list))
            {
                recyclerView?.GetLayoutManager()?.ScrollToPosition(0);
            }
        }

        /// <summary>
        /// Applies the same rule that drives the button's enabled state, checked against the search
        /// box text at the moment of the click.
        /// </summary>
        private void OnAddValue(object sender, EventArgs e)
        {
            if (TemplatedKeywordItemViewModel?.Template == null)
                return;

            string value = m_searchView.EditText.Text;
            if (!IsAddButtonEnabledFor(value))
                return;

            // The value is passed to AddValue on both the keyword view model and its template.
            TemplatedKeywordItemViewModel.AddValue(value);
            TemplatedKeywordItemViewModel.Template.AddValue(value);
        }

        /// <summary>
        /// Each text change sets the template's filter and recomputes whether the add button is
        /// enabled. With no template, neither happens and the button keeps its state.
        /// </summary>
        private void OnSearchTextUpdated(string text)
        {
            if (TemplatedKeywordItemViewModel?.Template == null)
                return;

            TemplatedKeywordItemViewModel.Template.Filter = text;
            m_addButton.Enabled = IsAddButtonEnabledFor(text);
        }

        private void OnKeywordClicked(object sender, ITemplatedKeywordEditViewModel e)
        {
            EditKeywordRequested?.Invoke(this, e);
        }
    }
}
