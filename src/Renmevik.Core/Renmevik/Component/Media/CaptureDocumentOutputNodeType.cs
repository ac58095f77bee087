/*
 * Media type of a capture output node, as derived by CaptureDocumentOutputNode.Type.
 */
namespace Renmevik.Component.Media
{
	public enum CaptureDocumentOutputNodeType
	{
		None,
		Video,
		Audio,
		VideoAudio,
		Data
	}
}
