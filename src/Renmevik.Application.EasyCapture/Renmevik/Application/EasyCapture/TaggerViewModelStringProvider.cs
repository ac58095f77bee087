using Android.Content;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.ViewModel.Tagger;

namespace Renmevik.Application.EasyCapture
{
    /// <summary>
    /// The tagger's strings, read by id from the app's string table.
    /// </summary>
    public class TaggerViewModelStringProvider : ITaggerViewModelStringProvider
    {
        public TaggerViewModelStringProvider(Context context)
        {
        }

        public string GetResourceString(string id)
        {
            return EasyCaptureStrings.ResourceManager.GetString(id, EasyCaptureStrings.Culture);
        }
    }
}
