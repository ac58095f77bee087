/*
 * Read-only view of an output node: its id, its encoding profile and the media type derived from
 * them.
 */
namespace Renmevik.Component.Media
{
	public interface ICaptureDocumentOutputNode
	{
		int Id { get; }
		IEncodingProfile EncodingProfile { get; }
		CaptureDocumentOutputNodeType Type { get; }
	}
}
