/*
 * Attaches an image to a device track by keeping a copy of the image file in the media folder,
 * named after the image id, and recording its path on the track's first media entry. The track XML
 * holds only the id: ReadXml rebuilds a resource from it, and the ImageResource getter fills in
 * its URL from the stored media path on first access. Assigning an image deletes the old copy
 * unless it is the same file, then copies a file image or saves an in-memory image as PNG.
 * SetParent and MediaRootDir must be set before an image is assigned.
 */
using System;
using Renmevik.Model.Drawing;
using System.IO;
using System.Xml;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Session;


namespace Renmevik.Model.LocalPresenter
{
    public class ImageResourceWrapper : IDeviceTrackExtension
    {
        #region Constants and fields

        public static Guid sKind = new Guid("e6e4591b-7bd4-461f-b727-4c1d10fd7092");

        const string IMAGERESOURCE_DATA_ELEMENT_NAME = "imr";
        const string IMAGERESOURCE_ID_ATTRIBUTE_NAME = "imrid";

        /// <summary>
        /// Holds the copy in the media folder, not the image the caller assigned.
        /// </summary>
        Renmevik.Model.Drawing.ImageResource m_imageResource;
        DeviceTrack m_deviceTrack;

        String m_resourceId;

        IMediaManager m_mediaManager;
        #endregion Constants and fields

        #region Constructors

        public ImageResourceWrapper(IMediaManager mediaManager)
        {
            m_mediaManager = Guard.ArgumentNull("mediaManager", mediaManager);
        }
        #endregion Constructors


        #region Public interface


        public IImageResource ImageResource
        {
            get
            {
                // The URL is resolved only while it is empty, so a resource rebuilt by ReadXml
                // gets its full path once a parent track with a stored path is set.
                if (String.IsNullOrEmpty(m_imageResource.Url) && (null != m_deviceTrack) && (!String.IsNullOrEmpty(m_deviceTrack.MediaList[0].Media.LocalURL)))
                {
                    String relativePath = m_deviceTrack.MediaList[0].Media.LocalURL;
                    String fullPath = m_mediaManager.GetFullPath(relativePath);
                    m_imageResource.Url = fullPath;
                }
                return m_imageResource;
            }
            set
            {
                // Replacing the image deletes the previous file from disk before the new copy is
                // made, unless the new image is that same file.
                bool sameFile = value != null && !String.IsNullOrEmpty(value.Url) && m_imageResource != null
                    && String.Equals(m_imageResource.Url, value.Url, StringComparison.OrdinalIgnoreCase);
                if (m_imageResource != null && !sameFile)
                    ReleaseImageResource();
                // Assigning null only releases the image, deleting the old file and leaving no
                // image.
                if (value != null)
                    CreateImageResourceFrom(value);
            }
        }

        string m_mediaRootDir;
        public string MediaRootDir { protected get => m_mediaRootDir; set => m_mediaRootDir = value; }

        public Guid Kind { get { return sKind; } }

        public void SetParent(DeviceTrack parent)
        {
            m_deviceTrack = parent;
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement(IMAGERESOURCE_DATA_ELEMENT_NAME);
            // Only the id is saved; the file location comes from the track's media entry.
            writer.WriteAttributeString(IMAGERESOURCE_ID_ATTRIBUTE_NAME, m_imageResource.Id);
            writer.WriteFullEndElement();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            String resourceId = null;
            // If the reader is not on an "imr" element, nothing is consumed and the resource gets
            // a null id.
            if (reader.IsStartElement(IMAGERESOURCE_DATA_ELEMENT_NAME))
            {
                resourceId = reader.GetAttribute(IMAGERESOURCE_ID_ATTRIBUTE_NAME);
                // Consumes the element as WriteXml writes it, with a separate end tag.
                reader.ReadStartElement();
                reader.ReadEndElement();
            }

            m_imageResource = new Renmevik.Model.Drawing.ImageResource(resourceId);
        }

        public void DeepCopyTo(IDeviceTrackExtension target)
        {
            if (target == null || !(target is ImageResourceWrapper))
                throw new NotImplementedException();
            // Goes through the getter, so the URL is resolved before cloning.
            Renmevik.Model.Drawing.ImageResource theCopy = ImageResource.Clone() as Renmevik.Model.Drawing.ImageResource;
            (target as ImageResourceWrapper).m_imageResource = theCopy;
        }
        #endregion

        #region Private members
        void CreateImageResourceFrom(IImageResource imageResource)
        {
            String ext;
            // In-memory images have no source file and are saved as PNG; file images keep their
            // extension, e.g. id 7 and URL "a/b.jpg" give "7.jpg".
            if (imageResource is IMemoryImageResource)
            {
                ext = ".png";
            }
            else
            {
                ext = Path.GetExtension(imageResource.Url);
            }

            String fileName = imageResource.Id.ToString() + ext;
            String fullPath = Path.Combine(MediaRootDir, fileName);

            if (imageResource is IMemoryImageResource)
            {
                // A clone of the caller's image is what gets written to the PNG file.
                IMemoryImageResource memoryImageResource = imageResource.Clone() as IMemoryImageResource;
                memoryImageResource.PushToPNGFile(fullPath);
                m_imageResource = new Renmevik.Model.Drawing.ImageResource(fullPath, imageResource.Id);
            }
            else
            {
                // Full paths are compared case-insensitively, so an image already at the target
                // path is not deleted and then copied onto itself.
                if (!String.Equals(Path.GetFullPath(imageResource.Url), Path.GetFullPath(fullPath), StringComparison.OrdinalIgnoreCase))
                {
                    // File.Copy without overwrite throws when the target exists, so a stale copy
                    // is removed first.
                    if (File.Exists(fullPath))
                        File.Delete(fullPath);
                    File.Copy(imageResource.Url, fullPath);
                }
                m_imageResource = new Renmevik.Model.Drawing.ImageResource(fullPath, imageResource.Id);
            }

            // Both the local and the preview URL get the path relative to the media manager, which
            // the getter later resolves back to a full path.
            String relativePath = m_mediaManager.GetRelativePath(fullPath);
            m_deviceTrack.MediaList[0].Media.LocalURL = relativePath;
            m_deviceTrack.MediaList[0].Media.PreviewPDURL = relativePath;
        }

        protected void ReleaseImageResource()
        {
            if (m_imageResource == null)
                return;

            // Deletes the copy in the media folder, which is why the setter skips this when the
            // new image is the same file.
            if (File.Exists(m_imageResource.Url))
                File.Delete(m_imageResource.Url);
            m_imageResource = null;
        }

        #endregion  Private members
    }
}
