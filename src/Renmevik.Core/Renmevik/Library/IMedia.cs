using System;
using System.ComponentModel;

namespace Renmevik.Library
{
    /// <summary>
    /// Media object, as exposed by the Document.
    /// </summary>
    public interface IMedia : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets a local URL for the proxy preview video url and upload url when single media is overwritten
        /// </summary>
        /// <value>The preview PD URL.</value>
        string PreviewPDURL { get; set; }

        /// <summary>
        /// Gets or sets a remote reference URL for the proxy preview video url and upload url when single media is overwritten
        /// </summary>
        /// <value>The preview PD URL.</value>
        string PreviewPDURLRemote { get; set; }

        /// <summary>
        /// Gets or sets a local URL for the path of media as dumped in case it is editted.
        /// </summary>
        /// <value>The local URL.</value>
        string LocalURL { get; set; }

        /// <summary>
        /// Gets or sets the remote URL for the media as dumped in case it is editted on server.
        /// </summary>
        /// <value>The local URL server.</value>
        string LocalURLRemote { get; set; }

        /// <summary>
        /// Gets a value indicating whether local URL is valid.
        /// </summary>
        bool LocalURLExist { get; }

        /// <summary>
        /// Local URL for thumbnail of this media
        /// </summary>
        string Thumbnail { get; set; }

        /// <summary>
        /// Remote URL for thumbnail of this media
        /// </summary>
        string ThumbnailRemote { get; set; }

        /// <summary>
        /// Gets or sets the local URL of original file.        
        /// </summary>
        /// <value>The original filename.</value>
        string OriginalFilename { get; set; }

        /// <summary>
        /// Gets or sets the media extension.
        /// </summary>
        /// <value>The extension.</value>
        IAggregatedObject Extension { get; set; }

        /// <summary>
        /// Gets or sets the keywords list attached to this media.
        /// </summary>
        /// <value>The keywords.</value>
        IKeywordListList Keywords { get; set; }

        /// <summary>
        /// Gets or sets the video parameters for this media (null means N/A)
        /// </summary>
        Renmevik.Library.Base.MediaProperties VideoProperties { get; set; }

        /// <summary>
        /// The timestamp, if any, at which the video or audio medium was recorded.
        /// Read / write public property.
        /// </summary>
        DateTime StartRecTimestampUTC { get; set; }

        /// <summary>
        /// Gets a value indicating whether videoLocalStartRecTimestampUTC is valid or not
        /// </summary>        
        bool IsStartRecTimestampDefined { get; }

        /// <summary>
        /// Indicate whether this media has a remote url as opposed to a local one
        /// </summary>
        bool HasRemoteMedia { get; }
    }
}
