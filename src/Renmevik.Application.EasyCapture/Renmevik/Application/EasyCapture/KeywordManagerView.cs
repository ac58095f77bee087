/*
 * A compound LinearLayout that shows a keyword summary label and one edit button. The button shows
 * the keyword count followed by a singular or plural label. The view listens to its keyword list
 * view model's PropertyChanged and refreshes the button on each change. Clicking the button raises
 * EditKeywordRequested with that model. On detach it drops the click handler and sets the model to
 * null, which also removes the PropertyChanged subscription.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Renmevik.Library.Base;
using Renmevik.ViewModel.Session;
using View = Android.Views.View;
using Renmevik.Application.EasyCaptureBase.Resources;

namespace Renmevik.Application.EasyCapture
{
    public class KeywordManagerView : LinearLayout
    {
        private Button m_editKeywordsButton;
        private ITemplatedKeywordListEditViewModel m_templatedKeywordsViewModel;

        /// <summary>
        /// Both layout-inflation constructors build the children through Initialize; the JNI
        /// constructor does not.
        /// </summary>
        public KeywordManagerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }
        public KeywordManagerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize();
        }
        protected KeywordManagerView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<ITemplatedKeywordListEditViewModel> EditKeywordRequested;

        public ITemplatedKeywordListEditViewModel TemplatedKeywordsViewModel
        {
            get
            {
                return m_templatedKeywordsViewModel;
            }
            set
            {
                // The old model is unsubscribed before it is replaced, so it no longer triggers
                // refreshes. ViewModelToView runs even for null, to reset the button.
                if (m_templatedKeywordsViewModel != null)
                {
                    m_templatedKeywordsViewModel.PropertyChanged -= OnKeywordListViewModelPropertyChanged;
                }
                m_templatedKeywordsViewModel = value;
                if (m_templatedKeywordsViewModel != null)
                {
                    m_templatedKeywordsViewModel.PropertyChanged += OnKeywordListViewModelPropertyChanged;
                }
                ViewModelToView();
            }
        }

        private void OnKeywordListViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ViewModelToView();
        }

        private void Initialize()
        {
            // Inflates with this view as the root, so the layout's children attach directly to
            // this LinearLayout.
            View view = (Context.GetSystemService(Context.LayoutInflaterService) as Android.Views.LayoutInflater).Inflate(Resource.Layout.keyword_manager_view, this);

            m_editKeywordsButton = view.FindViewById<Button>(Resource.Id.keyword_manager_edit_button);
            if (m_editKeywordsButton != null)
            {
                m_editKeywordsButton.Click += OnEditKeywordClick;
                // Tints every compound drawable slot that holds an image light blue; empty slots
                // come back as null and are skipped.
                if (m_editKeywordsButton.GetCompoundDrawables() != null && m_editKeywordsButton.GetCompoundDrawables().Length > 0)
                {
                    foreach (var drawable in m_editKeywordsButton.GetCompoundDrawables())
                    {
                        if (drawable != null)
                            drawable.SetColorFilter(new PorterDuffColorFilter(UIHelper.GetColor(Context, Resource.Color.lightBlue), PorterDuff.Mode.SrcAtop));
                    }
               }      
            }
             
            using (TextView keywordLabel = view.FindViewById<TextView>(Resource.Id.keyword_manager_description_label))
            {
                // The label shows the keywords text upper-cased.
                keywordLabel.Text = EasyCaptureStrings.IDS_PUBLISH_KEYWORDSLABEL.ToUpper();
            }
        }

        private void ViewModelToView()
        {
            // The button is enabled only when a model exists and reports HasTemplates.
            m_editKeywordsButton.Enabled = (TemplatedKeywordsViewModel != null && TemplatedKeywordsViewModel.HasTemplates);
            int nbrKeywords = 0;
            if (TemplatedKeywordsViewModel?.Keywords != null)
            {
                nbrKeywords = TemplatedKeywordsViewModel.Keywords.Count;
            }
            // Plural only above one: 0 gives "0" plus the singular text, 1 gives the singular, and
            // 2 gives the plural.
            var editKeywordText = nbrKeywords > 1 ? EasyCaptureStrings.IDS_PUBLISH_EDITKEYWORDSBUTTON : EasyCaptureStrings.IDS_PUBLISH_EDITKEYWORDBUTTON;
            m_editKeywordsButton.Text = $"{nbrKeywords} {editKeywordText}";

        }

        private void OnEditKeywordClick(object sender, EventArgs e)
        {
            EditKeywordRequested?.Invoke(this, m_templatedKeywordsViewModel);
        }

        protected override void OnDetachedFromWindow()
        {
            if (m_editKeywordsButton != null)
            {
                m_editKeywordsButton.Click -= OnEditKeywordClick;
            }
            // Going through the setter unsubscribes from the model and reruns ViewModelToView,
            // leaving the button disabled with a count of 0.
            TemplatedKeywordsViewModel = null;

            base.OnDetachedFromWindow();
        }
    }
}
