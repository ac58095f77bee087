using System.ComponentModel;

namespace Renmevik.Library
{
    /// <summary>
    /// An attached file to a document, as exposed by the Document
    /// </summary>
    public interface IAttachedFile : INotifyPropertyChanged
    {
        // Address of document on a remote server
        string DownloadURL { get; set; } //< DownloadURL

        // Address of remote document on a remote server
        string DownloadURLRemote { get; set; } //< can be different to DownloadURL on source side


        // Original filename of file attached, when known
        string OriginalFileName { get; set; } //< Original Filename of the file URL for DownloadURL

        // Extension of the attached file
        IAggregatedObject Extension { get; set; }
    }
}
