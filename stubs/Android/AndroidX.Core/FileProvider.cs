// Stands in for AndroidX.Core.Content.FileProvider (Xamarin.AndroidX.Core): a file's content URI
// under the provider's authority.
namespace AndroidX.Core.Content
{
    public partial class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Android.Content.Context context, string authority, Java.IO.File file)
        {
            return Android.Net.Uri.Parse("content://" + authority + "/" + file.Path.TrimStart('/'));
        }
    }
}
