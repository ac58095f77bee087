/*
 * A document whose factory creates the wrapper types that need a media manager.
 */
namespace Renmevik.Model.LibraryExtension
{
	using Library.Base;
	using Session;

	public class DocumentDeserializer : Document
	{
		public DocumentDeserializer(IMediaManager mediaManager) : base(new DocumentDeserializerFactory(mediaManager)) { }
    }
}
