namespace Renmevik.Application.EasyCaptureBase.Resources {
    
    /// <summary>
    /// The publish screen's keyword strings: the edit button's word after the keyword count.
    /// </summary>
    public partial class EasyCaptureStrings {
        
        public static string IDS_PUBLISH_EDITKEYWORDBUTTON {
            get {
                return ResourceManager.GetString("IDS_PUBLISH_EDITKEYWORDBUTTON", _resourceCulture);
            }
        }
        
        public static string IDS_PUBLISH_EDITKEYWORDSBUTTON {
            get {
                return ResourceManager.GetString("IDS_PUBLISH_EDITKEYWORDSBUTTON", _resourceCulture);
            }
        }
    }
}
