/*
 * Shows a dragged keyword as a control whose text block displays only the keyword's last element.
 * Setting Keyword runs KeywordPropertyChanged, which writes LastKeywordValue. That change runs
 * LastKeywordValuePropertyChanged, which passes the string through the write-only
 * LastKeywordValue_private setter into m_keyword_TextBlock. The two partial class parts therefore
 * form one chain from Keyword to the displayed text.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;
using Renmevik.Library.Base;
using Renmevik.Common;
using System.Windows.Controls.Primitives;
using Renmevik.Library;
using System.Linq;


#endregion



namespace Renmevik.Control.Presenter
{
    #region KeywordDragFeedback

    public partial class KeywordDragFeedback : UserControl
    {
        public KeywordDragFeedback()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Has no default value, so Keyword starts as null and the text block stays untouched until
        /// a value is assigned.
        /// </summary>
        public static readonly DependencyProperty KeywordProperty =
            DependencyProperty.Register("Keyword", typeof(Renmevik.Library.Base.Keyword), typeof(Renmevik.Control.Presenter.KeywordDragFeedback),
            new PropertyMetadata(new PropertyChangedCallback(KeywordPropertyChanged)));

        public Renmevik.Library.Base.Keyword Keyword
        {
            get
            {
                return (Renmevik.Library.Base.Keyword)this.GetValue(KeywordProperty);
            }
            set
            {
                this.SetValue(KeywordProperty, value);
            }
        }

        public static void KeywordPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var o_instance = d as Renmevik.Control.Presenter.KeywordDragFeedback;
            if (o_instance != null)
            {
                // Last() is called on the keyword as a sequence, so an empty keyword throws here
                // rather than clearing the text.
                if (o_instance.Keyword != null)
                {
                    // For a keyword whose elements are "a", "b", "c", LastKeywordValue becomes "c"
                    // and the text block shows "c".
                    o_instance.LastKeywordValue = o_instance.Keyword.Last();
                }
                else
                {
                    o_instance.LastKeywordValue = null;
                }
            }
        }

    }
    #endregion

    #region KeywordDragFeedback

    public partial class KeywordDragFeedback
    {
        /// <summary>
        /// Can also be set directly, bypassing Keyword; the callback keeps the text block in step
        /// either way.
        /// </summary>
        public static readonly DependencyProperty LastKeywordValueProperty =
            DependencyProperty.Register("LastKeywordValue", typeof(string), typeof(Renmevik.Control.Presenter.KeywordDragFeedback),
            new PropertyMetadata(new PropertyChangedCallback(LastKeywordValuePropertyChanged)));

        public string LastKeywordValue
        {
            get
            {
                return (string)this.GetValue(LastKeywordValueProperty);
            }
            set
            {
                this.SetValue(LastKeywordValueProperty, value);
            }
        }

        public static void LastKeywordValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var o_instance = d as Renmevik.Control.Presenter.KeywordDragFeedback;
            if (o_instance != null)
            {
                o_instance.LastKeywordValue_private = (string)e.NewValue;
            }
        }

        /// <summary>
        /// Write-only, and relies on InitializeComponent having created m_keyword_TextBlock before
        /// any value arrives.
        /// </summary>
        protected string LastKeywordValue_private
        {
            set
            {
                this.m_keyword_TextBlock.Text = value;
            }
        }
    }
    #endregion


}
