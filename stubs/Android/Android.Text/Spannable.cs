// Stands in for Android.Text (Mono.Android, android.text): SpannableString with its spans,
// TextUtils.ConcatFormatted, TextPaint, URLSpan, LinkMovementMethod, PaintFlags and the
// text-changed event arguments; text with its spans kept as values.
using System.Collections.Generic;
using System.Text;

namespace Android.Text
{
    /// <summary>
    /// Text is a plain string plus a flat list of span objects; unlike Android, spans keep no range
    /// or flags.
    /// </summary>
    public enum SpanTypes
    {
        ExclusiveExclusive = 33,
    }


    public partial interface ISpannable : Java.Lang.ICharSequence
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
    }

    public partial class SpannableString : Java.Lang.Object, ISpannable
    {
        private readonly string m_text;
        private readonly List<Java.Lang.Object> m_spans = new List<Java.Lang.Object>();

        public SpannableString(string source)
        {
            m_text = source;
        }

        public SpannableString(Java.Lang.ICharSequence source)
        {
            m_text = source.ToString();
            SpannableString spannable = source as SpannableString;
            if (spannable != null)
                m_spans.AddRange(spannable.m_spans);
        }

        public IList<Java.Lang.Object> Spans
        {
            get { return m_spans; }
        }

        public int Length()
        {
            return m_text.Length;
        }

        /// <summary>
        /// Ignores start, end and flags, where Android records the range and throws when it falls
        /// outside the text.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            m_spans.Add(what);
        }

        public override string ToString()
        {
            return m_text;
        }
    }

    public static partial class TextUtils
    {
        public static Java.Lang.ICharSequence ConcatFormatted(params Java.Lang.ICharSequence[] text)
        {
            StringBuilder builder = new StringBuilder();
            List<Java.Lang.Object> spans = new List<Java.Lang.Object>();
            foreach (Java.Lang.ICharSequence part in text)
            {
                builder.Append(part.ToString());
                SpannableString spannable = part as SpannableString;
                if (spannable != null)
                    spans.AddRange(spannable.Spans);
            }
            SpannableString result = new SpannableString(builder.ToString());
            foreach (Java.Lang.Object span in spans)
                result.SetSpan(span, 0, 0, SpanTypes.ExclusiveExclusive);
            return result;
        }
    }

    public partial class TextPaint : Android.Graphics.Paint
    {
        public bool UnderlineText { get; set; }

        public int LinkColor;
    }

    public partial class TextChangedEventArgs : System.EventArgs
    {
        public TextChangedEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}

namespace Android.Text.Style
{
    public partial class URLSpan : Java.Lang.Object
    {
        public URLSpan(string url)
        {
            URL = url;
        }

        public string URL { get; private set; }

        public virtual void UpdateDrawState(TextPaint ds)
        {
            // Only underlines; Android's ClickableSpan also sets the paint colour to LinkColor.
            ds.UnderlineText = true;
        }
    }
}

namespace Android.Text.Method
{
    public partial interface IMovementMethod
    {
    }

    public partial class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        private static readonly LinkMovementMethod s_instance = new LinkMovementMethod();

        public static IMovementMethod Instance
        {
            get { return s_instance; }
        }
    }
}

namespace Android.Graphics
{
    [System.Flags]
    public enum PaintFlags
    {
        UnderlineText = 8,
    }
}
