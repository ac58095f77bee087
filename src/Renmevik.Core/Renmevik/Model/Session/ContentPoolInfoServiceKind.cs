using System;

namespace Renmevik.Model.Session
{
    /// <summary>
    /// Obsolete with error set to true makes any use of those members a compile error. Members are
    /// numbered by position, so reordering them changes their values.
    /// </summary>
    public enum ContentPoolInfoServiceKind
    {
        [Obsolete("Please update client to only use DocumentUploadToChannels and DocumentUploadToMyRenmevik insted of :Upload", true)]
        Upload,
        [Obsolete("Please update client to only use DocumentDownload insted of :Tagging", true)]
        Tagging,
        DocumentUpload,
        DocumentDownload,
        NotebookUpload,
        NotebookDownload,
        TaggingTemplateUpload,
        TaggingTemplateDownload,
        DocumentMassUpload,
        DocumentUploadToChannels,
        DocumentUploadToMyRenmevik,
        // Kinds of the older service that 033's CollectionListDataRetriever still answers itself
        // (with an empty list); they never reach the web service.
        BROWSABLE_COLLECTION,
        COLLECTION,
    }
}
