using System.Collections.Generic;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// The drawing documents of an owner, one per view index.
	/// </summary>
	public class DrawingDocumentMap : Dictionary<int, IDocument>
	{
	}
}
