using System;
using System.ComponentModel;

namespace Renmevik.Library
{
    /// <summary>
    /// An audio comment attached to a document, as exposed by the Document
    /// </summary>
    public interface IAudioComment : INotifyPropertyChanged
    {
        // Name or description of the audio comment
        string NameOrDescription { get; set; } //< name or description of the audio comment

        // Remote URL of the audio comment	
        System.Uri AudioURLRemote { get; set; } //< Download URL for the import, this is a file name or an URL of the audio file			

        // Local URL of the audio comment
        System.Uri AudioURL { get; set; } //< Download URL for the import, this is a file name or an URL of the audio file				

        // Extension of the audio comment
        IAggregatedObject Extension { get; set; }
    }
}
