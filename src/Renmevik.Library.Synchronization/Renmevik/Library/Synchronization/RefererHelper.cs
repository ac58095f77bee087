using Renmevik.Library.Base;
using Renmevik.Library.Publishing;
using Renmevik.Model.LibraryExtension;

namespace Renmevik.Library.Synchronization
{
	/// <summary>
	/// Tells which kind of media a reference of a document is, for the media sets of the
	/// download visitors.
	/// </summary>
	public static class RefererHelper
	{
		/// <summary>
		/// The thumbnail of a device-track property is an image resource's or a data source's,
		/// after the kind of the device track it belongs to.
		/// </summary>
		public static MediaReferer GetThumbnailReferer(DeviceTrackProperty dtp)
		{
			IParentHood parent = dtp.Parent;
			while (parent != null && !(parent is DeviceTrack))
				parent = parent.Parent;

			DeviceTrack deviceTrack = parent as DeviceTrack;
			if (deviceTrack != null && deviceTrack.Kind == ImageResourceWrapper.sKind)
				return MediaReferer.ImageResource;
			return MediaReferer.DataSource;
		}
	}
}
