// Stands in for Google.Android.Material.Snackbar.Snackbar (Xamarin.Google.Android.Material): a bar with a
// text and one action, kept as values with its shown state; nothing is drawn.
using System;

namespace Google.Android.Material.Snackbar
{
    public partial class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2;
        public const int LengthShort = -1;
        public const int LengthLong = 0;

        private readonly global::Android.Views.View m_view;

        private Snackbar(global::Android.Views.View parent)
        {
            m_view = new global::Android.Views.View(parent.Context);
        }

        public static Snackbar Make(global::Android.Views.View view, string text, int duration)
        {
            Snackbar snackbar = new Snackbar(view);
            snackbar.Text = text;
            snackbar.Duration = duration;
            return snackbar;
        }

        public string Text { get; private set; }

        public int Duration { get; private set; }

        public string ActionText { get; private set; }

        public Action<global::Android.Views.View> Action { get; private set; }

        /// <summary>
        /// The bar's own view (its layout).
        /// </summary>
        public global::Android.Views.View View
        {
            get { return m_view; }
        }

        public bool IsShown { get; private set; }

        public Snackbar SetText(string message)
        {
            Text = message;
            return this;
        }

        public Snackbar SetAction(string text, Action<global::Android.Views.View> clickHandler)
        {
            ActionText = text;
            Action = clickHandler;
            return this;
        }

        public void Show()
        {
            // IsShown stays true until Dismiss, whatever the duration; a real Snackbar hides
            // itself once a short or long duration ends.
            IsShown = true;
        }

        public void Dismiss()
        {
            IsShown = false;
        }
    }
}
