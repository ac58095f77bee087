
namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// A node that stands for an item from a library and knows the document owner that holds it.
    /// </summary>
    public interface ILibraryItemNode : INode
    {
        /// <summary>
        /// the reference of a grouped library item
        /// NOT PERSISTENT
        /// </summary>
        int ReferenceId { get; set; }
        /// <summary>
        /// Link back to the owner of the drawing document this item belongs to.
        /// </summary>
        IMultiViewDrawingDocumentOwner DrawingDocumentOwner { get; set; }
    }
}
