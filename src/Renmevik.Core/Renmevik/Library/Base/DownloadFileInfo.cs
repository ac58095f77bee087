namespace Renmevik.Library.Base
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Download details for a single file; only the three properties marked DataMember take part in
    /// DataContract serialization.
    /// </summary>
    [DataContract]
    public class DownloadFileInfo
    {
        /// <summary>
        /// Default ctor - initializes a new instance with no member set
        /// </summary>
        public DownloadFileInfo()
        {
        }

        /// <summary>
        /// Creates a new instance with both members set according to the given arguments
        /// </summary>
        /// <param name="directUrl"></param>
        /// <param name="originalFilename"></param>
        public DownloadFileInfo(string directUrl, string originalFilename)
        {
            DirectUrl = directUrl;
            OriginalFilename = originalFilename;
        }

        public void DeepCopyTo(DownloadFileInfo target)
        {
            if (target == null)
            {
                throw new System.ArgumentNullException("target parameter in DownloadFileInfo.DeepCopyTo");
            }
            target.OriginalFilename = OriginalFilename;
            target.DirectUrl = DirectUrl;
            target.SaveAsUrl = SaveAsUrl;
        }
        /// <summary>
        /// Default file name of the file, when downloaded to the hard disk - if it is not given by the <see cref="SaveAsUrl"/>
        /// </summary>
        [DataMember]
        public string OriginalFilename
        {
            get;
            set;
        }
        /// <summary>
        /// The URL of the file to download; the location where the file originated from
        /// </summary>
        [DataMember]
        public string DirectUrl
        {
            get;
            set;
        }

        /// <summary>
        /// The target(fully qualified) filename - if it is not present, the <see cref="OriginalFilename"/> given must be used
        /// as the target filename; if it is present, but does not end with a '\', this presence of a target file
        /// name is used.
        /// </summary>
        [DataMember]
        public string SaveAsUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Mimimum condition to be accepted as valid for downloading is "SaveAsUrl" filled and not ending with a "/" or a "\"
        /// </summary>
        public bool IsValid
        {
            get
            {
                // The target name is checked with path separators in mind: an empty value or one
                // ending in a separator names a folder, not a file. For example, "C:\clips\" fails
                // and "C:\clips\a.mp4" passes.
                if (string.IsNullOrEmpty(SaveAsUrl)) return false;
                if (SaveAsUrl.LastIndexOf(@"/") == SaveAsUrl.Length - 1) return false;
                if (SaveAsUrl.LastIndexOf(@"\") == SaveAsUrl.Length - 1) return false;
                return true;
            }
        }
    }
}
