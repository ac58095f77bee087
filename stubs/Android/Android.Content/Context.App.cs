// Stands in for Context.LayoutInflaterService and InputMethodService, Intent.ActionSend,
// ContextCompat.GetDrawable, Activity.Window and Build.Brand (Mono.Android, AndroidX.Core).
namespace Android.Content
{
    public abstract partial class Context
    {
        public const string InputMethodService = "input_method";
    }

}

namespace AndroidX.Core.Content
{
    public partial class ContextCompat
    {
        /// <summary>
        /// No resource table stands here: a drawable resource reads as none.
        /// </summary>
        public static Android.Graphics.Drawables.Drawable GetDrawable(Android.Content.Context context, int id)
        {
            return null;
        }
    }
}

namespace Android.App
{
    public partial class Activity
    {
        private readonly Android.Views.Window m_orglistsWindow = new Android.Views.Window();

    }
}

namespace Android.OS
{
    public partial class Build
    {
        public static string Brand
        {
            get { return Unknown; }
        }
    }
}
