// Stands in for Android.Content.Intent.ActionSearch, SearchManager.Query and Context.DownloadService
// (Mono.Android).
namespace Android.Content
{

    public abstract partial class Context
    {
        public const string DownloadService = "download";
    }
}

namespace Android.App
{
    public partial class SearchManager : Java.Lang.Object
    {
        public const string Query = "query";
    }
}
