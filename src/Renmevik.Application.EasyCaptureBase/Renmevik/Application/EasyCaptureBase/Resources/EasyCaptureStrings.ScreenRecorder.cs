namespace Renmevik.Application.EasyCaptureBase.Resources {
    
    /// <summary>
    /// The tagger's screen recorder strings: the question asked before a recording is discarded
    /// and its two answers.
    /// </summary>
    public partial class EasyCaptureStrings {
        
        public static string IDS_ANALYSIS_CONFIRM_DISCARD {
            get {
                return ResourceManager.GetString("IDS_ANALYSIS_CONFIRM_DISCARD", _resourceCulture);
            }
        }
        
        public static string IDS_YES {
            get {
                return ResourceManager.GetString("IDS_YES", _resourceCulture);
            }
        }
        
        public static string IDS_NO {
            get {
                return ResourceManager.GetString("IDS_NO", _resourceCulture);
            }
        }
    }
}
