using Renmevik.Library.Base;
using Renmevik.Model.LibraryExtension;
using Renmevik.Model.Session;

namespace Renmevik.Model.RemotePresenter
{
	/// <summary>
	/// The class is needed only to retrieve the DocumentDeserializer (not accessible otherwise)
	/// </summary>
	class LibraryDocument : Document
	{
		/// <summary>
		/// Passing a deserializer factory tied to the media manager lets ReadXml resolve media
		/// through that manager.
		/// </summary>
		public LibraryDocument(IMediaManager mediaManager) : 
			base(new DocumentDeserializerFactory(mediaManager))
		{
		}
	}
}
