/*
 * Reads device tracks whose extension element is chosen by the kind GUID in the et element's k
 * attribute. It checks that each kind gets its wrapper and writes back identical XML text. It also
 * checks that the image wrapper copies its file into the media folder under the image id and keeps
 * the track's media list in step, that the drawing wrapper round-trips and deep-copies its
 * document, and that data source wrappers return the source they were built on. xUnit creates one
 * instance per test, so each test gets a fresh temporary media folder from the field initializer,
 * and Dispose deletes that folder afterwards.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;
using Renmevik.Model.LibraryExtension;
using Renmevik.Model.Session;
using Xunit;

namespace Renmevik.Tests
{
    public class ModelLibraryExtensionTests : IDisposable
    {
        /// <summary>Media folder rooted in a temporary directory.</summary>
        class MediaFolder : IMediaManager
        {
            /// <summary>
            /// The N format gives 32 hex digits without dashes, so every instance gets a distinct
            /// folder name.
            /// </summary>
            public readonly string Root = Path.Combine(Path.GetTempPath(), "rmv-" + Guid.NewGuid().ToString("N"));
            public MediaFolder() { Directory.CreateDirectory(Root); }
            public string GetFullPath(string relativePath) { return Path.Combine(Root, relativePath); }
            /// <summary>
            /// Expects a path under Root and cuts Root's length plus one separator, so Root joined
            /// with img and 7.jpg becomes the relative path img joined with 7.jpg.
            /// </summary>
            public string GetRelativePath(string fullPath) { return fullPath.Substring(Root.Length + 1); }
            public string DocumentDirBasePath { get { return Root; } }
            public string CachedMediaDirBasePath { get { return Root; } }
            public string MediaRootDirBasePath { get { return Root; } }
            public string DataCaptureTemplateDirPath { get { return Root; } }
            /// <summary>
            /// The remaining members throw, so a test that reached one of them would fail with
            /// NotImplementedException.
            /// </summary>
            public bool IsRelativeToMediaRootDirBasePath(string path) { throw new NotImplementedException(); }
            public bool IsRelativeToMediaRootDirBasePath(Uri uri) { throw new NotImplementedException(); }
            public string GetFullDocumentPath(string relativePath) { throw new NotImplementedException(); }
            public Uri GetAbsoluteUri(Uri relativeUri) { throw new NotImplementedException(); }
            public Uri GetRelativeUri(Uri absoluteUri) { throw new NotImplementedException(); }
            public IMediaInfo CreateMediaInfo(Uri mediaURL) { throw new NotImplementedException(); }
            public long GetFileSizeInBytes(Uri mediaURL) { throw new NotImplementedException(); }
            public string GetSafeFileName(string filename) { throw new NotImplementedException(); }
            public string GetPathWithSafeFileName(string filepath) { throw new NotImplementedException(); }
            public string[] UnsupportedExtensions { get; set; }
        }

        readonly MediaFolder m_media = new MediaFolder();

        public void Dispose()
        {
            // The recursive delete also removes the files the image test copies in.
            Directory.Delete(m_media.Root, true);
        }

        static string Write(Action<XmlWriter> write)
        {
            var text = new StringBuilder();
            // Fragment conformance lets the callee write a bare element, and omitting the
            // declaration keeps the output comparable to the input strings.
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment }))
                write(writer);
            return text.ToString();
        }

        DeviceTrack ReadTrack(string xml)
        {
            // Built through the deserializer factory bound to the media folder; ReadStartElement
            // consumes the dt start tag, so ReadXmlAsEmbedded begins at the first child.
            DeviceTrack track = new DocumentDeserializerFactory(m_media).CreateDeviceTrack();
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                reader.ReadStartElement("dt");
                track.ReadXmlAsEmbedded(reader);
            }
            return track;
        }

        [Theory]
        [InlineData("e6e4591b7bd4461fb7274c1d10fd7092", "<imr imrid=\"42\"></imr>", typeof(ImageResourceWrapper))]
        [InlineData("edbfa04c2b9a48148db6c4995d2a8edd", "<dsrci dsrctg=\"gps\"></dsrci>", typeof(DataSourceWrapper))]
        [InlineData("0123456789abcdef0123456789abcdef", "<x a=\"1\"><y>kept as is</y></x>", typeof(DeviceTrackExtensionDefaultWrapper))]
        public void TrackExtensionIsReadByItsWrapperAndWrittenBack(string kind, string extension, Type wrapper)
        {
            // The third kind matches no wrapper type and falls to the default wrapper, which must
            // still write its unknown XML back unchanged.
            string xml = "<dt><la>cam</la><ri>0</ri><ti>3</ti><ml></ml><et k=\"" + kind + "\">" + extension + "</et></dt>";
            DeviceTrack track = ReadTrack(xml);
            Assert.IsType(wrapper, track.Extension);
            Assert.Equal(new Guid(kind), track.Kind);
            Assert.Equal(xml, Write(track.WriteXml));
        }

        [Fact]
        public void ImageIsKeptInTheMediaFolderUnderItsId()
        {
            // ToString("N") renders the wrapper's kind in the same dash-free form the theory
            // passes in k.
            DeviceTrack track = ReadTrack("<dt><ml></ml><et k=\"" + ImageResourceWrapper.sKind.ToString("N") + "\"><imr imrid=\"42\"></imr></et></dt>");
            track.MediaList.Add(new TrimmedMedia { Media = new Media { LocalURL = "42.png" } });
            var wrapper = (ImageResourceWrapper)track.Extension;
            // Image id 42 resolves through the media entry 42.png to a full path in the media
            // folder.
            Assert.Equal(m_media.GetFullPath("42.png"), wrapper.ImageResource.Url);

            string source = Path.Combine(m_media.Root, "source.jpg");
            File.WriteAllText(source, "jpeg");
            string folder = Path.Combine(m_media.Root, "img");
            Directory.CreateDirectory(folder);
            // With MediaRootDir set, assigning an image copies the source into that folder as the
            // id plus the source extension, 7.jpg here, and rewrites the first media entry to the
            // path relative to the media root.
            wrapper.MediaRootDir = folder;
            wrapper.ImageResource = new ImageResource(source, "7");
            Assert.Equal(Path.Combine("img", "7.jpg"), track.MediaList[0].Media.LocalURL);
            Assert.Equal("jpeg", File.ReadAllText(m_media.GetFullPath(track.MediaList[0].Media.LocalURL)));

            // A new image replaces the old file; a copy shares the image, not the wrapper.
            wrapper.ImageResource = new ImageResource(source, "8");
            Assert.False(File.Exists(Path.Combine(folder, "7.jpg")));
            // Setting the image it already holds keeps its file.
            wrapper.ImageResource = wrapper.ImageResource;
            Assert.Equal("jpeg", File.ReadAllText(Path.Combine(folder, "8.jpg")));
            var copy = new ImageResourceWrapper(m_media);
            wrapper.DeepCopyTo(copy);
            Assert.Equal("8", copy.ImageResource.Id);
            Assert.NotSame(wrapper.ImageResource, copy.ImageResource);
            // Copying into a wrapper of a different type is not supported.
            Assert.Throws<NotImplementedException>(() => wrapper.DeepCopyTo(new DeviceTrackExtensionDefaultWrapper(Guid.NewGuid())));
        }

        [Fact]
        public void DrawingIsWrittenInItsElementAndReadBack()
        {
            var factory = new DocumentDeserializerFactory(m_media);
            // The factory-built wrapper's document is a Group, so a child can be added to it
            // directly.
            var drawing = (DrawingDocumentWrapper)factory.CreateDrawingDocument();
            ((Group)drawing.DrawingDocument).AddChild(new Ellipse());
            string xml = Write(drawing.WriteXml);
            Assert.StartsWith("<w>", xml);

            var back = new DrawingDocumentWrapper();
            using (var reader = XmlReader.Create(new StringReader(xml)))
            {
                reader.MoveToContent();
                // MoveToContent puts the reader on the w element before ReadXml.
                back.ReadXml(reader);
            }
            Assert.IsType<Ellipse>(((Group)back.DrawingDocument).Children[0]);
            Assert.Equal(xml, Write(back.WriteXml));

            var copy = new DrawingDocumentWrapper();
            back.DeepCopyTo(copy);
            // The deep copy owns a separate document but keeps the same children.
            Assert.NotSame(back.DrawingDocument, copy.DrawingDocument);
            Assert.IsType<Ellipse>(((Group)copy.DrawingDocument).Children[0]);
        }

        [Fact]
        public void NoKindGivesNoExtension()
        {
            // An empty kind gives no extension at all, unlike the unknown kind in the theory,
            // which gets the default wrapper.
            Assert.Null(new DeviceTrackExtensionFactory(m_media).CreateDeviceTrackExtension(Guid.Empty));
        }

        [Fact]
        public void AWrapperBuiltOnADataSourceGivesItBackWithoutAFile()
        {
            var source = Renmevik.Model.Data.DataSource.CreateDataSource();
            // Both the model's and the local presenter's DataSourceWrapper hand back the same
            // instance they were constructed with.
            Assert.Same(source, new DataSourceWrapper(source).DataSource);
            Assert.Same(source, new Renmevik.Model.LocalPresenter.DataSourceWrapper(source).DataSource);
        }
    }
}
