// Stands in for AndroidX.AppCompat.App.ActionBar (Xamarin.AndroidX.AppCompat): the support action bar an
// AppCompatActivity gets from SetSupportActionBar; the title goes to the toolbar, the display options
// are kept as values.
namespace AndroidX.AppCompat.App
{
    public abstract partial class ActionBar : Java.Lang.Object
    {
        public abstract string Title { get; set; }

        public bool DisplayHomeAsUpEnabled { get; private set; }

        public bool HomeButtonEnabled { get; private set; }

        public bool DisplayShowTitleEnabled { get; private set; } = true;

        public bool IsShowing { get; private set; } = true;

        public virtual void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
            DisplayHomeAsUpEnabled = showHomeAsUp;
        }

        public virtual void SetHomeButtonEnabled(bool enabled)
        {
            HomeButtonEnabled = enabled;
        }

        public virtual void SetDisplayShowTitleEnabled(bool showTitle)
        {
            DisplayShowTitleEnabled = showTitle;
        }

        public virtual void Show()
        {
            IsShowing = true;
        }

        /// <summary>
        /// Hide only clears IsShowing and no view is hidden, unlike AppCompat, where the bar leaves
        /// the screen.
        /// </summary>
        public virtual void Hide()
        {
            IsShowing = false;
        }
    }

    internal sealed class ToolbarActionBar : ActionBar
    {
        private readonly AndroidX.AppCompat.Widget.Toolbar m_toolbar;

        internal ToolbarActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            m_toolbar = toolbar;
        }

        public override string Title
        {
            get { return m_toolbar.Title; }
            set { m_toolbar.Title = value; }
        }
    }
}
