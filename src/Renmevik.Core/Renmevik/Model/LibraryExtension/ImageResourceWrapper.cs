/*
 * Connects a device track to an image file stored under the media root. Only the image id goes
 * into the session XML; the file path is kept in the track's first media entry. The getter
 * rebuilds the full path from that entry when the resource has no URL, which is always the case
 * right after ReadXml. Assigning an image copies it, or writes it as a PNG for an in-memory image,
 * to a file named after its id, and it deletes the previous file unless both resources refer to
 * the same file.
 */
using Renmevik.Model.Drawing;
using Renmevik.Library.Base;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Renmevik.Model.LibraryExtension {
	public class ImageResourceWrapper : IDeviceTrackExtension {

        public ImageResourceWrapper(Session.IMediaManager mediaManager)
        {
            m_mediaManager = Common.Guard.ArgumentNull("mediaManager", mediaManager);
        }

		private ImageResource m_imageResource;
		public IImageResource ImageResource {
			get {
				// Needs the parent track to have at least one media entry; the URL is only filled
				// when it is empty, so a URL that is already set is kept.
				if (m_imageResource != null && string.IsNullOrEmpty(m_imageResource.Url)) {
					if (m_deviceTrack != null && !string.IsNullOrEmpty(m_deviceTrack.MediaList[0].Media.LocalURL))
                    {
                        string relativePath = m_deviceTrack.MediaList[0].Media.LocalURL;
                        string fullPath = m_mediaManager.GetFullPath(relativePath);
                        m_imageResource.Url = fullPath;
                    }
                }
				return m_imageResource;
			}
			set {
				// Setting a new image deletes the previous image file from disk, unless the new image uses that same file.
				if (m_imageResource != null && (value == null || !IsSameFile(m_imageResource.Url, value.Url)))
					ReleaseImageResource();

				if (value != null) {
                    CreateImageResourceFrom(value);
				}
			}
		}

        public string MediaRootDir { protected get; set; }

		public static Guid sKind = new Guid("e6e4591b-7bd4-461f-b727-4c1d10fd7092");
		public Guid Kind { get { return sKind; } }

        private DeviceTrack m_deviceTrack;
		public void SetParent(DeviceTrack parent) {
			m_deviceTrack = parent;
		}
        
		private const string IMAGERESOURCE_DATA_ELEMENT_NAME = "imr";
		private const string IMAGERESOURCE_ID_ATTRIBUTE_NAME = "imrid";

		public void WriteXml(XmlWriter writer) 
		{
			writer.WriteStartElement(IMAGERESOURCE_DATA_ELEMENT_NAME);
			// This expects an image resource to be set, whether by ReadXml or by the setter.
			writer.WriteAttributeString(IMAGERESOURCE_ID_ATTRIBUTE_NAME, m_imageResource.Id);
			writer.WriteFullEndElement();
		}

		public void ReadXml(XmlReader reader) {
			string id = null;
			// Without an "imr" element the reader is not advanced, and the resource gets a null
			// id.
			if (reader.IsStartElement(IMAGERESOURCE_DATA_ELEMENT_NAME)) {
				id = reader.GetAttribute(IMAGERESOURCE_ID_ATTRIBUTE_NAME);
				reader.ReadStartElement();
				reader.ReadEndElement();
			}
			m_imageResource = new ImageResource(id);
		}

		public void DeepCopyTo(IDeviceTrackExtension target) {
			if (target == null || !(target is ImageResourceWrapper))
				throw new NotImplementedException();
			// Reading through the property, not the field, fills in the URL before the clone is
			// made.
			var clone = ImageResource.Clone() as ImageResource;
			(target as ImageResourceWrapper).m_imageResource = clone;
		}

		private void CreateImageResourceFrom(IImageResource imageResource) {
			string extension;
			if (imageResource is IMemoryImageResource)
				extension = ".png";
			else
				extension = Path.GetExtension(imageResource.Url);
			// For example, a file resource with id "abc" and URL "C:\pics\x.jpg" becomes "abc.jpg"
			// in MediaRootDir, while an in-memory image with id "abc" becomes "abc.png".
			string filename = imageResource.Id.ToString() + extension;
			string imageResourcePath = Path.Combine(MediaRootDir, filename);

			if (imageResource is IMemoryImageResource) {
				// The PNG is written from a clone, so the caller's in-memory image is not touched.
				var memImageResource = imageResource.Clone() as IMemoryImageResource;
				memImageResource.PushToPNGFile(imageResourcePath);

                m_imageResource = new ImageResource(imageResourcePath, imageResource.Id);
			}
			else {
				// cannot move!
				if (!IsSameFile(imageResource.Url, imageResourcePath)) {
					// File.Copy without overwrite fails on an existing file, so any older file
					// with this name is removed first.
					if (File.Exists(imageResourcePath))
						File.Delete(imageResourcePath);
					File.Copy(imageResource.Url, imageResourcePath);
				}

                m_imageResource = new ImageResource(imageResourcePath, imageResource.Id);
			}

			string relativePath = m_mediaManager.GetRelativePath(imageResourcePath);
			m_deviceTrack.MediaList[0].Media.LocalURL = relativePath;
			m_deviceTrack.MediaList[0].Media.PreviewPDURL = relativePath;
        }

        private Session.IMediaManager m_mediaManager;

		private static bool IsSameFile(string first, string second) {
			if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second))
				return false;
			// Both paths are made absolute and compared ignoring case, so relative and absolute
			// forms of the same path match; an empty or null path never matches.
			return string.Equals(Path.GetFullPath(first), Path.GetFullPath(second), StringComparison.OrdinalIgnoreCase);
		}

		protected void ReleaseImageResource() {
			if (m_imageResource == null)
				return;

			// Only the file at the current URL is removed; a resource whose URL was never filled
			// leaves the disk untouched.
			if( File.Exists(m_imageResource.Url))
				File.Delete(m_imageResource.Url);

			m_imageResource = null;
		}
	}
}
