/*
 * Creates a new drawing document wrapper, which starts with an empty document, on each call.
 */
using Renmevik.Library.Base;
namespace Renmevik.Model.LibraryExtension
{
	public class DrawingDocumentWrapperFactory : Renmevik.Library.IDrawingDocumentFactory
	{
		public IDrawingDocument CreateDrawingDocument()
		{
                return new DrawingDocumentWrapper();
        }
    }
}
