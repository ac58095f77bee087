using System;
using System.ComponentModel;

using Renmevik.Library.Base;

namespace Renmevik.Library
{
    /// <summary>
    /// The Document object, methods are not included yet, nor are:
    /// what are the rules to guarantee uniqueness of local url and local
    /// urls of media contents, are remote urls "remote local url"?
    /// </summary>
    public interface IDocument : IReferencable, INotifyPropertyChanged, IParentHood, ILibraryEntityVisitable
    {
        /// <summary>
        /// Obtain the final reference which points to this document instance
        /// </summary>
        /// <param name="inAnyCase">
        /// true if we want a document reference no matter if full or fuzzy, false if we want nothing when document
        /// has a remote reference
        /// </param>
        /// <returns></returns>
        DCPReference GetDCPReference(bool inAnyCase);

        /// <summary>
        /// Checks if a document reference is matching this exact document instance.
        /// Uses tests from most restrictive to least restrictive.
        /// </summary>
        /// <param name="reference">The document reference we test to match this document instance</param>
        /// <returns>
        /// false if no match
        /// true if locateval is same && (local url are the same || any one is an empty string (no local url) when guid matches)
        /// </returns>
        bool MatchDCPReference(DCPReference reference);

        /// <summary>
        /// Guid of this instance
        /// </summary>
        Guid Guid { get; }

        /// <summary>
        /// Gets local database id of this document instance
        /// </summary>
        long Id { get; } //< local database id of this instance

        /// <summary>
        /// Gets the remote database id of this document instance 
        /// </summary>
        long RemoteDBId { get; } //< remote database id of this instance	

        /// <summary>
        /// Gets list of supported file extensions of document media 'files'
        /// We do not take primary media into account, just the additional ones
        /// </summary>
        /// <value>The supported file extension.</value>
        string[] SupportedFileExtension { get; } 

        /// <summary>
        /// Gets the factory: the factory object can create element documents are part of
        /// e.g. scene, segment, media, list, list of list, audio comment etc... 
        /// </summary>
        IDocumentElementFactory Factory { get; }

        /// <summary>
        /// Date at which document was modified
        /// </summary>
        DateTime ModifiedDate { get; set; } 

        /// <summary>
        /// Gets or sets indication of the document is known to have media files available on its storage root dir
        /// This is presently true when media is locally listed as present in local media directory, but a 
        /// virtual array of media does NOT tell where media files are physically (plus can be a mix of remote/local).
        /// </summary>                               
        bool MediaAreLocal { get; set; }                                         

        /// <summary>
        /// Gets or sets the visible name of the document
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the document kind ( analysis, playlist, graphics, ... )
        /// </summary>
        Document.KindEnum Kind { get; set; }

        /// <summary>
        /// Gets or sets the description which the user typed to comment his document
        /// </summary>
        string CommentDescription { get; set; }

        /// <summary>
        /// Gets or sets the date the document has been created
        /// </summary>
        DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the UTC date the document has been downloaded
        /// </summary>
        DateTime DownloadDate { get; set; }

        /// <summary>
        /// Gets the list of keyword lists you can have in one document.
        /// </summary>
        IKeywordListList Keywords { get; }

        /// <summary>
        /// Gets or sets a thumbnail url for this document
        /// </summary>
        string Thumbnail { get; set; }

        /// <summary>
        /// Gets or sets a thumbnail url for this document on remote server
        /// </summary>
        string ThumbnailRemote { get; set; } 

        /// <summary>
        /// Gets or sets index of the scene used as thumbnail for this document
        /// </summary>
        int ThumbnailSceneIndex { get; set; } //< this gets a value if Thumbnail = "FIRSTSCENE"

        /// <summary>
        /// Timestamp within the thumbnail used if the Thumbnail = "AT" or "HIGHLIGHT"
        /// </summary>        
        long ThumbnailPosition { get; set; }

        /// <summary>
        /// Gets or sets the URL for trailer video
        /// </summary>
        string Trailer { get; set; }

        /// <summary>
        /// Gets or sets url for trailer video on remote server
        /// </summary>
        string TrailerRemote { get; set; }

        /// <summary>
        /// Gets the list of media objects
        /// </summary>
        IMediaList Medias { get; }

        /// <summary>
        /// Gets the list of scene objects
        /// </summary>
        ISceneList Scenes { get; }

		/// <summary>
        /// Gets the list of segment objects
        /// </summary>
        ISegmentList Segments { get; }

        /// <summary>
        /// Get or sets list of all attached files pointed to by corresponding attachments
        /// Scene / Segment / Document
        /// </summary>             
        IAttachedFileList AttachedFileList { get; set; }

        /// <summary>
        /// Gets the total size of media files
        /// </summary>
        long OveralMediaSizeInBytes { get; set; }

        /// <summary>
        /// Get or sets the list of all audio comments  pointed to by corresponding attachment
        /// Scene / Segment / Document
        /// </summary>                 
        IAudioCommentList AudioComments { get; set; }                                         

        /// <summary>
        /// Get/Set the IDrawing interface.
        /// </summary>
        IDrawing Drawing { get; set; }

        /// <summary>
        /// Get/Set the IGraphicDataOverlay.
        /// </summary>
        IGraphicDataOverlay DataOverlay { get; set; }

        /// <summary>
        /// Gets or sets the tagging template reference
        /// </summary>
        DCPReference TaggingTemplateReference { get; set; }

        /// <summary>
        /// Gets the source origin info. This is a backttrack pointer to the document which was
        /// used as a basis (clone or remix) for this document.
        /// </summary>
        IDocumentSourceInfo SourceOriginInfo { get; }

        /// <summary>
        /// Gets or sets URL of this document if document instance has been uploaded on remote server
        /// </summary>
        string UrlOfUploadedInstance { get; set; } 

        /// <summary>         
        /// Gets or Sets the local root directory of where medias are stored pointed to by this document
        /// </summary>                         
        string MediaRootDir { get; set; }

        /// <summary>               
        /// Gets or Sets the remote root directory of where medias are stored pointed to by this document        
        /// </summary>                                 
        string MediaRootDirRemote { get; set; }

        /// <summary>
        /// Clone the document, with no virtualization
        /// </summary>
        Document GetBaseDeepCopy();

        /// <summary>
        /// Merge a remote document instance (this instance) with a locally modified version (localDocument instance)
        /// to create a resulting document object which can be persisted back to storage.
        /// This is a fairly convoluted function which performs COMPLEX operations.
        /// </summary>                
        IDocumentDifference MergeRemoteWithLocal(IDocument localDocument);
        
        /// <summary>
        /// Performs a deep clone on the document instance
        /// </summary>
        IDocument Clone();

        /// <summary>
        /// Performs "overallMediaSize = 0" and "media.Reset()" and "media.StartRecTimestampUTC" for all medias
        /// Operation is done listwise and recurses from the document down to the "device track" objects.
        /// </summary>
        void ZapAllRemoteMediaLinks();

        /// <summary>
        /// Tells us if the document has media on remote side
        /// </summary>
        /// <returns>True if has media on remote server, false otherwise</returns>
        bool HasRemoteMedia();

        /// <summary>
        /// Disassociates a document from everything which is remote.
        /// This completely changes the document identity: GUID becomes a new one.
        /// ALL REMOTE DB IDS for document and contents MUST BE ZEROED before doing anything!
        /// </summary>        
        void DisassociateFromRemote();        
    }
}
