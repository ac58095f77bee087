/*
 * Custom search bar that inflates a layout holding a search icon, a text field, a clear button and
 * a close button, and turns their raw widget events into three higher-level events. Typing raises
 * SearchTextUpdated with the whole current text and shows or hides the clear button. The
 * keyboard's search action raises SearchTextDone with false, and the close button raises it with
 * true. Focus changes raise SearchTextFocusChanged. Widget handlers are attached and removed only
 * through RegisterUIEventHandlers, so owners call it with true and false in pairs.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using System;

namespace Renmevik.Application.EasyCapture
{
    public class SearchView : FrameLayout
    {
        public event SearchTextUpdatedHandler SearchTextUpdated;
        public event SearchTextDoneHandler SearchTextDone;
        public event SearchTextFocusChangedHandler SearchTextFocusChanged;

        private ImageView m_searchIcon;
        private EditText m_editText;
        private ImageButton m_clearButton;
        private Button m_closeButton;

        public SearchView(Context context)
            : base(context)
        {
            Initialize(context);
        }

        public SearchView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize(context);
        }

        public SearchView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Initialize(context);
        }

        /// <summary>
        /// This constructor skips Initialize, so the child fields stay null when the view is built
        /// this way.
        /// </summary>
        protected SearchView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Adds the inflated layout as a child before looking up the controls; the clear and close
        /// buttons are searched from this frame, which finds them because AddView has already run.
        /// </summary>
        private void Initialize(Context context)
        {
            Android.Views.View view = LayoutInflater.From(context).Inflate(
                Resource.Layout.view_search, null, false);
            AddView(view);

            m_searchIcon = view.FindViewById<ImageView>(Resource.Id.imgSearchIcon);
            m_editText = view.FindViewById<EditText>(Resource.Id.txtSearch);
            m_clearButton = FindViewById<ImageButton>(Resource.Id.btnClear);
            m_closeButton = FindViewById<Button>(Resource.Id.btnClose);
        }

        /// <summary>
        /// Write-only; Gone hides the close button so it takes no space, and a missing button is
        /// tolerated.
        /// </summary>
        public bool ShowDoneButton
        {
            set
            {
                if (m_closeButton != null)
                {
                    m_closeButton.Visibility = value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Tints both icons the same bright green, and SrcAtop keeps each image's own transparency;
        /// an icon that is absent is skipped.
        /// </summary>
        public void AdjustColors()
        {
            if (m_searchIcon != null)
            {
                m_searchIcon.SetColorFilter(
                    new PorterDuffColorFilter(UIHelper.GetColor(Context, Resource.Color.primary_brightgreen),
                    PorterDuff.Mode.SrcAtop));
            }

            if (m_clearButton != null)
            {
                m_clearButton.SetColorFilter(
                    new PorterDuffColorFilter(UIHelper.GetColor(Context, Resource.Color.primary_brightgreen),
                    PorterDuff.Mode.SrcAtop));
            }
        }

        /// <summary>
        /// Adding twice doubles every handler, so calls should alternate between true and false.
        /// </summary>
        public void RegisterUIEventHandlers(bool register)
        {
            if (register)
            {
                m_editText.TextChanged += EditText_TextChanged;
                m_editText.FocusChange += EditText_FocusChange;
                m_editText.EditorAction += EditText_EditorAction;

                m_clearButton.Click += ClearButton_Click;
                m_closeButton.Click += CloseButton_Click;
            }
            else
            {
                m_editText.TextChanged -= EditText_TextChanged;
                m_editText.FocusChange -= EditText_FocusChange;
                m_editText.EditorAction -= EditText_EditorAction;

                m_clearButton.Click -= ClearButton_Click;
                m_closeButton.Click -= CloseButton_Click;
            }
        }

        /// <summary>
        /// The clear button is visible only while there is text; for example, "a" shows it and an
        /// empty field hides it.
        /// </summary>
        void UpdateClearButton()
        {
            m_clearButton.Visibility = string.IsNullOrEmpty(m_editText.Text)
                ? ViewStates.Gone : ViewStates.Visible;

        }

        /// <summary>
        /// Emptying the field raises TextChanged when handlers are registered, so listeners receive
        /// an empty search text and the clear button hides through that path.
        /// </summary>
        void ClearButton_Click(object sender, System.EventArgs e)
        {
            m_editText.Text = string.Empty;
        }

        void CloseButton_Click(object sender, System.EventArgs e)
        {
            // true marks the close button as the source.
            if (SearchTextDone != null) SearchTextDone(true);
        }

        void EditText_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // Only the keyboard's search action ends the search; other IME actions are ignored.
            if (e.ActionId == ImeAction.Search)
            {
                if (SearchTextDone != null) SearchTextDone(false);
            }
        }

        void EditText_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (SearchTextFocusChanged != null)
            {
                SearchTextFocusChanged(e.HasFocus);
            }
        }

        void EditText_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Reads the whole text from the field rather than the event's change range.
            string strText = m_editText.Text;

            if (SearchTextUpdated != null) SearchTextUpdated(strText);

            UpdateClearButton();
        }

        public EditText EditText
        {
            get { return m_editText; }
        }

        public void SetFocus()
        {
            m_editText.RequestFocus();
        }

        public void SetText(string text)
        {
            // UpdateClearButton is called directly so the clear button follows the new text even
            // when the widget handlers are not registered.
            m_editText.Text = text;

            UpdateClearButton();
        }

        public void SetHint(string hint)
        {
            m_editText.Hint = hint;
        }
    }
}
