// Stands in for Android.App.Application (Mono.Android): the static application context.
namespace Android.App
{
    public partial class Application : Android.Content.Context
    {
        private static readonly Application s_context = new Application();

        public static Android.Content.Context Context
        {
            get { return s_context; }
        }
    }
}
