/*
 * Renders a keyword as one line of text blocks, one per part with a "-" block between parts, and
 * can turn the last part into a hyperlink button that runs the keyword filter command. Each of the
 * five dependency properties has a change callback that copies the new value into a private field
 * through a protected setter and then calls Update. Update clears and rebuilds every child from
 * those fields, but does nothing while the panel is outside the live visual tree, so the Loaded
 * handler calls it once more. Clicks on the hyperlink are re-raised through the panel's own Click
 * event.
 */
using Renmevik.Library.Base;
using Renmevik.ViewModel;
using Renmevik.Windows;
using Renmevik.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Renmevik.Control.Presenter
{
    public class KeywordLinePanel : DFLinePanel
    {
        /// <summary>
        /// Holds the parts to show. Update reads them by index and Count, and the last part becomes
        /// the link when HasActiveKeyword is true.
        /// </summary>
        public static readonly DependencyProperty KeywordProperty =
            DependencyProperty.Register(
            "Keyword",
            typeof(Renmevik.Library.Base.Keyword),
            typeof(KeywordLinePanel),
            new PropertyMetadata(new PropertyChangedCallback(KeywordPropertyChanged)));

        /// <summary>
        /// When true, the last keyword part is shown as a hyperlink instead of a text block. The
        /// default is false, so setting false on a new panel raises no callback.
        /// </summary>
        public static readonly DependencyProperty HasActiveKeywordProperty =
            DependencyProperty.Register(
            "HasActiveKeyword",
            typeof(bool),
            typeof(KeywordLinePanel),
            new PropertyMetadata(new PropertyChangedCallback(HasActiveKeywordPropertyChanged)));

        /// <summary>
        /// Passed into the KeywordFilter built as the hyperlink's command parameter; it does not
        /// change what the panel shows.
        /// </summary>
        public static readonly DependencyProperty FilterSourceFlagsProperty =
            DependencyProperty.Register(
            "FilterSourceFlags",
            typeof(Renmevik.Library.Base.IFilter.FilterSourceFlags),
            typeof(KeywordLinePanel),
            new PropertyMetadata(new PropertyChangedCallback(FilterSourceFlagsPropertyChanged)));

        /// <summary>
        /// When set, every text block uses this style and no parent control's font is looked up.
        /// </summary>
        public static readonly DependencyProperty TextStyleProperty =
            DependencyProperty.Register(
            "TextStyle",
            typeof(System.Windows.Style),
            typeof(KeywordLinePanel),
            new PropertyMetadata(new PropertyChangedCallback(TextStylePropertyChanged)));

        /// <summary>
        /// Applied only to the hyperlink button; text blocks never use it.
        /// </summary>
        public static readonly DependencyProperty HyperlinkButtonStyleProperty =
            DependencyProperty.Register(
            "HyperlinkButtonStyle",
            typeof(System.Windows.Style),
            typeof(KeywordLinePanel),
            new PropertyMetadata(new PropertyChangedCallback(HyperlinkButtonStylePropertyChanged)));

        public KeywordLinePanel()
        {
            // Update ignores property callbacks that fire before the panel is in the live tree, so
            // the content is built here once it is loaded.
            Loaded += new RoutedEventHandler(KeywordLinePanel_Loaded);

            // Matches the field's initial value, so this assignment raises no change callback and
            // the field stays SameAsTarget.
            this.FilterSourceFlags = IFilter.FilterSourceFlags.SameAsTarget;
        }

        private void KeywordLinePanel_Loaded(object sender, RoutedEventArgs e)
        {
            Update();
        }

        private void Update()
        {
            // Nothing is built for a panel outside the live tree; the Loaded handler makes up for
            // the rebuild skipped here.
            if (!VisualSearch.IsInLiveTree(this))
            {
                return;
            }

            FontFamily fontFamily = null;
            double fontSize = 11;
            // Without a text style, the font family and size are copied from the nearest parent
            // Control. If none is found, fontFamily stays null and the text blocks keep their own
            // font settings.
            if (m_textStyle == null)
            {
                if (DFVisualUtilities.FindParent<System.Windows.Controls.Control>(this) is System.Windows.Controls.Control control)
                {
                    fontFamily = control.FontFamily;
                    fontSize = control.FontSize;
                }
            }

            // Every rebuild starts from an empty panel, so a null or empty keyword leaves nothing
            // shown.
            Children.Clear();

            if (m_keyword != null && m_keyword.Count > 0)
            {
                Thickness margin = new Thickness(0, 0, 2, 0);
                int count = m_keyword.Count;
                // The last part is left out of the text loop when it is to become the hyperlink.
                if (m_hasActiveKeyword)
                {
                    --count;
                }
                for (int keywordIndex = 0; keywordIndex < count; ++keywordIndex)
                {
                    DFTextBlock textBlock = new DFTextBlock();
                    if (m_textStyle != null)
                    {
                        textBlock.Style = m_textStyle;
                    }
                    else if (fontFamily != null)
                    {
                        textBlock.FontFamily = fontFamily;
                        textBlock.FontSize = fontSize;
                    }
                    textBlock.Margin = margin;
                    textBlock.MaxLineCount = 1;

                    Children.Add(textBlock);
                    textBlock.Text = m_keyword[keywordIndex];

                    // The separator test uses the full Count, not count, so with an active keyword
                    // the last text part still gets a "-" before the link. For parts A, B, C with
                    // HasActiveKeyword true, count is 2 and the panel shows A - B - followed by a
                    // link reading C. With it false, it shows A - B - C with no trailing dash.
                    if (keywordIndex < m_keyword.Count - 1)
                    {
                        DFTextBlock textBlock2 = new DFTextBlock();
                        if (m_textStyle != null)
                        {
                            textBlock2.Style = m_textStyle;
                        }
                        else if (fontFamily != null)
                        {
                            textBlock2.FontFamily = fontFamily;
                            textBlock2.FontSize = fontSize;
                        }
                        textBlock2.Margin = margin;

                        Children.Add(textBlock2);
                        textBlock2.Text = "-";
                    }
                }

                if (m_hasActiveKeyword)
                {
                    // The hyperlink shows only the last part, but its command parameter filters on
                    // the whole keyword. That keyword is the only entry of a new KeywordList,
                    // paired with the current filter source flags.
                    DFHyperlinkButton hyperlinkButton = new DFHyperlinkButton();
                    Children.Add(hyperlinkButton);
                    hyperlinkButton.Text = m_keyword[m_keyword.Count - 1];
                    hyperlinkButton.Style = m_hyperlinkButtonStyle;
                    hyperlinkButton.Command = ViewModel.PresenterCommands.FilterKeywordCommand;
                    KeywordList keywordList = new KeywordList();
                    keywordList.Add(m_keyword);
                    hyperlinkButton.CommandParameter = new KeywordFilter(keywordList, m_filterSourceFlags);
                    hyperlinkButton.Margin = margin;
                    // Each rebuild creates a new button and subscribes this handler to it.
                    hyperlinkButton.Click += new RoutedEventHandler(hyperlinkButton_Click);
                }
            }
        }

        public Keyword Keyword
        {
            get
            {
                return (Keyword)GetValue(KeywordProperty);
            }
            set
            {
                SetValue(KeywordProperty, value);
            }
        }

        /// <summary>
        /// Each callback follows the same pattern: check the target type, then pass the new value
        /// to the protected setter, which stores it and rebuilds.
        /// </summary>
        public static void KeywordPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is KeywordLinePanel linePanel)
            {
                linePanel.Keyword_private = (Keyword)e.NewValue;
            }
        }

        protected Keyword Keyword_private
        {
            set
            {
                m_keyword = value;
                Update();
            }
        }

        public bool HasActiveKeyword
        {
            get
            {
                return (bool)GetValue(HasActiveKeywordProperty);
            }
            set
            {
                SetValue(HasActiveKeywordProperty, value);
            }
        }

        public static void HasActiveKeywordPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is KeywordLinePanel linePanel)
            {
                linePanel.HasActiveKeyword_private = (bool)e.NewValue;
            }
        }

        protected bool HasActiveKeyword_private
        {
            set
            {
                m_hasActiveKeyword = value;
                Update();
            }
        }

        public IFilter.FilterSourceFlags FilterSourceFlags
        {
            get
            {
                return (IFilter.FilterSourceFlags)GetValue(FilterSourceFlagsProperty);
            }
            set
            {
                SetValue(FilterSourceFlagsProperty, value);
            }
        }

        public static void FilterSourceFlagsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is KeywordLinePanel linePanel)
            {
                linePanel.FilterSourceFlags_private = (IFilter.FilterSourceFlags)e.NewValue;
            }
        }

        protected IFilter.FilterSourceFlags FilterSourceFlags_private
        {
            set
            {
                m_filterSourceFlags = value;
                Update();
            }
        }

        public System.Windows.Style TextStyle
        {
            get
            {
                return (System.Windows.Style)GetValue(TextStyleProperty);
            }
            set
            {
                SetValue(TextStyleProperty, value);
            }
        }

        public static void TextStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is KeywordLinePanel linePanel)
            {
                linePanel.TextStyle_private = (System.Windows.Style)e.NewValue;
            }
        }

        protected System.Windows.Style TextStyle_private
        {
            set
            {
                m_textStyle = value;
                Update();
            }
        }

        public System.Windows.Style HyperlinkButtonStyle
        {
            get
            {
                return (System.Windows.Style)GetValue(HyperlinkButtonStyleProperty);
            }
            set
            {
                SetValue(HyperlinkButtonStyleProperty, value);
            }
        }

        public static void HyperlinkButtonStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is KeywordLinePanel linePanel)
            {
                linePanel.HyperlinkButtonStyle_private = (System.Windows.Style)e.NewValue;
            }
        }

        protected System.Windows.Style HyperlinkButtonStyle_private
        {
            set
            {
                m_hyperlinkButtonStyle = value;
                Update();
            }
        }

        /// <summary>
        /// Raised with the panel as sender when the current hyperlink button is clicked; the
        /// button's event args are passed on unchanged.
        /// </summary>
        public event RoutedEventHandler Click;

        private void hyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            Click?.Invoke(this, e);
        }

        /// <summary>
        /// These fields mirror the dependency property values and are what Update actually reads.
        /// </summary>
        Keyword m_keyword = null;
        bool m_hasActiveKeyword = false;
        IFilter.FilterSourceFlags m_filterSourceFlags = IFilter.FilterSourceFlags.SameAsTarget;
        System.Windows.Style m_textStyle = null;
        System.Windows.Style m_hyperlinkButtonStyle = null;
    }
}
