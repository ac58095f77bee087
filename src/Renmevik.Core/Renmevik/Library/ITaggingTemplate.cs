using System.ComponentModel;
using Renmevik.Library.Base;

namespace Renmevik.Library
{
    /// <summary>
    /// Port Interface for TaggingTemplateImplementation
    /// </summary>
    public interface ITaggingTemplate : INotifyPropertyChanged, IParentHood
    {        
        /// <summary>
        /// Gets the DB GUID of the object
        /// </summary>
        System.Guid Guid { get; }

        /// <summary>
        /// Gets the LDB database id (requires connection to live database)
        /// to convert to GUID. The instance does not yet know it, because GUID is updated only on
        /// insertion in database.
        /// </summary>
        long Id { get; }

        /// <summary>
        /// Gets or sets kind of template
        /// </summary>
        TaggingTemplateKindEnum Kind { get; set; }

        /// <summary>
        /// Gets or sets template name
        /// </summary>
        string Name { get;  set; }

        /// <summary>
        /// Gets or sets template description
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Gets template author signature (can be partially NULL)
        /// </summary>
        AuthorSignature Signature { get; }

        /// <summary>
        /// Gets or sets template media thumbnail
        /// </summary>
        string Thumbnail { get;  set; }

        /// <summary>
        /// Gets template main keyword lists (can be empty)
        /// </summary>
        IKeywordListList Keywords { get; }

        /// <summary>
        /// Get or sets the template language (text representation, ex. "Eng_US")
        /// </summary>
        string Language { get; set; }

        /// <summary>
        /// Gets reference to secondary keywords lists editor for graphics document type.
        /// </summary>
        ITaggingPanel TaggingPanel { get; }

        /// <summary>
        /// Gets the local directory for finding the media associated with this template, 
        /// </summary>
        /// <value>The local directory for finding the media associated with this template</value>
        string MediaRootDir { get; set; }

        /// <summary>
        /// Gets factory object which should be used when objects inside this document needs to be referred to here
        /// </summary>
        IDocumentElementFactory Factory { get; }

        /// <summary>
        /// Same name and type as IDocument.SupportedFileExtension, so templates and documents can
        /// be checked for extensions alike. Media for the template is found under MediaRootDir,
        /// which is settable, unlike Factory and Keywords.
        /// </summary>
        string[] SupportedFileExtension { get; }

        /// <summary>
        /// Clone the template
        /// </summary>        
        ITaggingTemplate Clone();

        /// <summary>
        /// Generate the tagging template content to be passed to a web service request such as
        /// the tagging on remote player application        
        /// </summary>        
        string GenerateWebServiceSerializedForm();

        /// <summary>
        /// Convert from a string containing serialized content
        /// </summary>        
        void CreateFromWebServiceSerializedForm(string data);
    }
}
