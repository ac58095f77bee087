/*
 * Wraps a text box as a search field whose Text dependency property carries the current filter,
 * with a hint state, a clear button and an m_zoomPicto element whose visibility follows whether
 * there is text. Each dependency property's static change callback casts the sender and forwards
 * the new value to a protected write-only setter that stores it in a private field.
 * UpdateSearchHint is the shared refresh: the constructor, focus changes, key-ups in return mode
 * and every Text change call it. With SearchOnReturn set, typing stays in the inner box until
 * Return copies it into Text; otherwise the inner box pushes each change itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;

using Renmevik.Windows;
using Renmevik.Control.Common;

namespace Renmevik.Control.Presenter
{
    public partial class SearchTextBox : UserControl
    {
        /// <summary>
        /// Private copies of the dependency property values, written only by the *_private setters
        /// from the change callbacks.
        /// </summary>
        private string m_text;
        private string m_hint;
        private bool m_hasSearchHint;
        private bool m_searchOnReturn;
        private Style m_textStyle;
        private Style m_textBoxStyle;

        /// <summary>
        /// Bindable filter text; its change callback routes through Text_private, so any change,
        /// whether typed, bound or cleared, refreshes the hint and button state.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(SearchTextBox),
                new PropertyMetadata(TextPropertyChanged));

        public static readonly DependencyProperty HintProperty =
            DependencyProperty.Register("Hint", typeof(string), typeof(SearchTextBox),
                new PropertyMetadata(HintPropertyChanged));

        public static readonly DependencyProperty HasSearchHintProperty =
            DependencyProperty.Register("HasSearchHint", typeof(bool), typeof(SearchTextBox),
                new PropertyMetadata(HasSearchHintPropertyChanged));

        public static readonly DependencyProperty SearchOnReturnProperty =
            DependencyProperty.Register("SearchOnReturn", typeof(bool), typeof(SearchTextBox),
                new PropertyMetadata(SearchOnReturnPropertyChanged));

        public static readonly DependencyProperty TextStyleProperty =
            DependencyProperty.Register("TextStyle", typeof(Style), typeof(SearchTextBox),
                new PropertyMetadata(TextStylePropertyChanged));

        public static readonly DependencyProperty TextBoxStyleProperty =
            DependencyProperty.Register("TextBoxStyle", typeof(Style), typeof(SearchTextBox),
                new PropertyMetadata(TextBoxStylePropertyChanged));

        public SearchTextBox()
        {
            this.InitializeComponent();

            // Start in the hint state; UpdateSearchHint below recomputes it from the actual text
            // and focus.
            this.HasSearchHint = true;

            this.m_clearButton.Click += new RoutedEventHandler(m_clearButton_Click);
            this.m_searchTextBox.GotFocus += new RoutedEventHandler(m_searchTextBox_GotFocus);
            this.m_searchTextBox.LostFocus += new RoutedEventHandler(m_searchTextBox_LostFocus);
            this.m_searchTextBox.KeyUp += new KeyEventHandler(m_searchTextBox_KeyUp);

            // Before any Text is set, Text is null and nothing inside has focus, so this leaves
            // HasSearchHint true, m_zoomPicto visible and the clear button collapsed.
            this.UpdateSearchHint();
        }

        private void m_searchTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Only in return mode; otherwise the inner box updates the source itself and Text
            // changes trigger the refresh.
            if (this.m_searchOnReturn)
            {
                if (e.Key == Key.Return)
                {
                    // Assigning Text an unchanged value raises no property change, so the equal
                    // case has to push the binding by hand below.
                    if (this.m_searchTextBox.Text != this.Text)
                    {
                        this.Text = this.m_searchTextBox.Text;
                    }
                    else
                    {
                        // Force an update of the text to return the search to its original state
                        BindingExpression be = GetBindingExpression(TextProperty);
                        if (be != null)
                        {
                            be.UpdateSource();
                        }
                    }
                }

                // Runs for every key, not only Return, because in this mode the visible state
                // follows the inner box's text, which changes before Text does.
                this.UpdateSearchHint();
            }
        }

        /// <summary>
        /// Clearing Text fires its change callback, which refreshes the hint; focusing the box
        /// afterwards keeps the hint off, since the box then has focus.
        /// </summary>
        private void m_clearButton_Click(object sender, RoutedEventArgs e)
        {
            this.Text = string.Empty;
            this.m_searchTextBox.Focus();
        }
        private void m_searchTextBox_GotFocus(object sender, RoutedEventArgs e) { this.UpdateSearchHint(); }
        private void m_searchTextBox_LostFocus(object sender, RoutedEventArgs e) { this.UpdateSearchHint(); }

        private void UpdateSearchHint()
        {
            // In return mode Text lags until Return is pressed, so the inner box's text is used;
            // e.g. after typing "ab" without Return, text is "ab" and the clear button shows even
            // while Text is still empty.
            string text = this.m_searchOnReturn ? this.m_searchTextBox.Text : this.Text;
            object focusedElement = UIHelper.GetFocusedElement();

            // The clear button counts as focus so that clicking it does not bring the hint back.
            bool hasFocus = (focusedElement == this.m_searchTextBox || focusedElement == this.m_clearButton);
            // hasNoText is true when text has at least one character.
            bool hasNoText = text != null && text.Length > 0;
            // The hint is on only for null or empty text with neither child focused; e.g. empty
            // text while focus is elsewhere gives true.
            this.HasSearchHint = (string.IsNullOrEmpty(text) && !hasFocus);

            // With text present m_zoomPicto collapses and the clear button appears; with none, the
            // reverse.
            this.m_zoomPicto.Visibility = (hasNoText) ? Visibility.Collapsed : Visibility.Visible;

            this.m_clearButton.Visibility = (hasNoText) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Current search filter
        /// </summary>
        public String Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Current search filter
        /// </summary>
        public static void TextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SearchTextBox stb = d as SearchTextBox;
            if (stb != null)
            {
                stb.Text_private = (string)e.NewValue;
            }
        }

        /// <summary>
        /// Current search filter
        /// </summary>
        protected string Text_private
        {
            set
            {
                this.m_text = value;
                this.UpdateSearchHint();
            }
        }

        /// <summary>
        /// Search prompt for use as a watermark.
        /// </summary>
        public String Hint
        {
            get { return (string)GetValue(HintProperty); }
            set { SetValue(HintProperty, value); }
        }

        /// <summary>
        /// Search prompt for use as a watermark.
        /// </summary>
        public static void HintPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SearchTextBox stb = d as SearchTextBox;
            if (stb != null)
            {
                stb.Hint_private = (string)e.NewValue;
            }
        }

        /// <summary>
        /// Search prompt for use as a watermark.
        /// </summary>
        protected string Hint_private
        {
            set
            {
                this.m_hint = value;
            }
        }

        public bool HasSearchHint
        {
            get { return (bool)GetValue(HasSearchHintProperty); }
            set { SetValue(HasSearchHintProperty, value); }
        }
        public static void HasSearchHintPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SearchTextBox stb = d as SearchTextBox;
            if (stb != null)
            {
                stb.HasSearchHint_private = (bool)e.NewValue;
            }
        }
        protected bool HasSearchHint_private
        {
            set { this.m_hasSearchHint = value; }
        }

        /// <summary>
        /// Whether to run the search on a return key press in the text box, or on each text change in the text box.
        /// </summary>
        public bool SearchOnReturn
        {
            get { return (bool)GetValue(SearchOnReturnProperty); }
            set { SetValue(SearchOnReturnProperty, value); }
        }
        public static void SearchOnReturnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SearchTextBox stb = d as SearchTextBox;
            if (stb != null)
            {
                stb.SearchOnReturn_private = (bool)e.NewValue;
            }
        }
        protected bool SearchOnReturn_private
        {
            set
            {
                this.m_searchOnReturn = value;
                // When SearchOnReturn is off the inner box pushes its text to the source on every
                // change; when on, that is left to the Return handling in m_searchTextBox_KeyUp.
                // WPF calls the change callback only when the value differs, so this runs only
                // once SearchOnReturn departs from its default false.
                this.m_searchTextBox.UpdateSourceOnTextChanged = !this.m_searchOnReturn;
            }
        }

        /// <summary>
        /// Style to apply to the displayed text when it isn't being edited.
        /// </summary>
        public Style TextStyle
        {
            get { return (Style)GetValue(TextStyleProperty); }
            set { SetValue(TextStyleProperty, value); }
        }
        public static void TextStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SearchTextBox stb = d as SearchTextBox;
            if (stb != null)
            {
                stb.TextStyle_private = (Style)e.NewValue;
            }
        }
        protected Style TextStyle_private
        {
            set { this.m_textStyle = value; }
        }

        /// <summary>
        /// Style to apply to the displayed text when it is being edited.
        /// </summary>
        public Style TextBoxStyle
        {
            get { return (Style)GetValue(TextBoxStyleProperty); }
            set { SetValue(TextBoxStyleProperty, value); }
        }
        public static void TextBoxStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SearchTextBox stb = d as SearchTextBox;
            if (stb != null)
            {
                stb.TextBoxStyle_private = (Style)e.NewValue;
            }
        }
        protected Style TextBoxStyle_private
        {
            set { this.m_textBoxStyle = value; }
        }

    }
}
