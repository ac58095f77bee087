// Stands in for Android.Widget.AdapterView (Mono.Android, android.widget): the item-click event
// arguments a list raises for the row tapped.
namespace Android.Widget
{
    public abstract partial class AdapterView : Android.Views.ViewGroup
    {
        protected AdapterView(Android.Content.Context context) : base(context)
        {
        }

        public partial class ItemClickEventArgs : System.EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, Android.Views.View view, int position, long id)
            {
                View = view;
                Position = position;
            }

            public Android.Views.View View { get; private set; }

            public int Position { get; private set; }
        }
    }
}
