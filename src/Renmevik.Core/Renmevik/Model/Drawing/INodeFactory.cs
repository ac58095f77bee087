/*
 * Creates documents, groups, lines and rectangles; each call takes a flag for also creating an
 * extension.
 */
namespace Renmevik.Model.Drawing
{
    public interface INodeFactory
    {
	    IDocument CreateDocument(bool bCreateExtension);
	    IGroup CreateGroup(bool bCreateExtension);
	    ILine CreateLine(bool bCreateExtension);
	    IRectangle CreateRect(bool bCreateExtension);
	}
}
