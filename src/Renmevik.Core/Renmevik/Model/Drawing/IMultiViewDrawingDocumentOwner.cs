namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// Owner of one drawing document per view (camera angle) of a presenter item.
    /// </summary>
    public interface IMultiViewDrawingDocumentOwner
    {
        /// <summary>The indices of the views the owner has.</summary>
        int[] ViewIndices { get; }

        bool HasViewDrawingDocument(int viewIndex);

        IDocument GetViewDrawingDocument(int viewIndex);

        void SetViewDrawingDocument(int viewIndex, IDocument drawingDocument);
    }
}
