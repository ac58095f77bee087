using Renmevik.Model.Drawing;
using Renmevik.Math;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// Helper class that synchronizes a presenter item's drawing document
    /// with the item's subpresenters. This class works with description nodes
    /// and keyword nodes.
    /// 
    /// Please note: This class can only update or remove nodes within a drawing
    /// document, but not add new ones.
    /// </summary>
    public class DrawingDocumentSynchronizer
    {
        #region Public methods

        /// <summary>
        /// Update a drawing document based on the presenter item's subpresenters. 
        /// This first of all involves updating the document's description nodes.
        /// Then it removes deleted keyword nodes and keyword nodes that can no
        /// longer be resolved.
        /// </summary>
        /// <param name="presenterItem">Presenter item that owns a drawing document and associated subpresenters</param>
        /// <param name="parentGroupForNewKeywordNodes">The group node to which newly found keyword node(s) shall be added.</param>
        /// <param name="positionForNewKeywordNodes">The position at which to add new keyword nodes (nested in a group node).</param>
        /// <param name="offsetForNewKeywordNodes">The offset per new keyword node when stacking them up.</param>
        public void UpdateDrawingDocumentFromPresenterItem(IPresenterItem presenterItem, IGroup parentGroupForNewKeywordNodes, Vector2 positionForNewKeywordNodes, Vector2 offsetForNewKeywordNodes)
        {
            // Items that do not own a drawing document have nothing to synchronize, so they are
            // skipped silently.
            IDrawingDocumentOwner documentOwner = presenterItem as IDrawingDocumentOwner;
            if (documentOwner == null)
            {
                return;
            }

            IDocument drawingDocument = documentOwner.DrawingDocument;
            // An owner may not have a document yet; without this check the visitors below would be
            // passed to a null reference.
            if (drawingDocument == null)
            {
                return;
            }

            // Description nodes
            DescriptionNodeUpdateVisitor descriptionNodeUpdateVisitor = new DescriptionNodeUpdateVisitor(presenterItem);
            // Descriptions are refreshed before any keyword removal, so every visitor works on the
            // same document instance in a fixed order.
            drawingDocument.Accept(descriptionNodeUpdateVisitor);

            // Keyword nodes
            KeywordNodeRemoveVisitor removeKeywordNodeVisitor = new KeywordNodeRemoveVisitor(presenterItem);
            // Removes keyword nodes that were deleted or no longer resolve against the presenter
            // item's subpresenters.
            drawingDocument.Accept(removeKeywordNodeVisitor);

            // Keyword nodes that have no more presenters attached will never ever
            // be resolved to a real tagged node. Having them in the document will
            // only bloat it.
            RemoveDeadNodeVisitor removeDeadNodeVisitor = new RemoveDeadNodeVisitor();
            // Runs last, after the keyword pass, and needs no presenter item.
            drawingDocument.Accept(removeDeadNodeVisitor);
        }

        #endregion        
    }
}
