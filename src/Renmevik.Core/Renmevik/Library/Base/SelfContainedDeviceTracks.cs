/*
 * Bundles a media list and a device-track list so both travel together as one XML fragment, and
 * converts that fragment to and from UTF-8 bytes. Both lists come from the element factory given
 * at construction and are parented to this object. Each read clears them instead of replacing
 * them, so references to the lists stay valid. LocateMediaByIndex and FindIndexOfMedia expose
 * positions in the media list, so the media order written and read here fixes those indexes. The
 * object reports no parent and acts as a root.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Renmevik.Library.Base
{
    public class SelfContainedDeviceTracks : IParentHood, IMediaLocatorIndexer
    {
        #region File format constants
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
        private const string TOP_ELEMENT_NAME = "scdt";
        private const string DEVICETRACK_LIST_ELEMENT_NAME = "dt";
        private const string MEDIAS_PROP_ELEM_NAME = "me";
        #endregion

        public SelfContainedDeviceTracks()
            : this( DefaultFactory.Instance )
        {
        }

        public DeviceTrackList DeviceTracks
        {
            get
            {
                return m_deviceTracks;
            }
        }

        public MediaList Medias
        {
            get
            {
                return m_mediaList;
            }
        }

        #region Serialization pattern 1 [for now Xml only]
        /// <summary>
        /// Writes a fragment without an XML declaration, and UTF8Encoding(false) leaves out the
        /// byte-order mark, so the bytes start directly with the top element. The writer is
        /// disposed, which flushes it, before ToArray is called, which is why ToArray sits outside
        /// the using block.
        /// </summary>
        public byte[] SerializeToUTF8()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.Encoding = new UTF8Encoding( false );

            MemoryStream stream = new MemoryStream();
            using ( XmlWriter writer = XmlWriter.Create( stream, settings ) )
            {
                WriteXml( writer );
            }

            return stream.ToArray();
        }

        /// <summary>
        /// The inverse of SerializeToUTF8. The bytes must begin with the top element, otherwise
        /// ReadXml throws XmlException.
        /// </summary>
        public void DeserializeFromUTF8( byte[] data )
        {
            if ( data == null )
            {
                throw new ArgumentNullException( "data" );
            }

            using ( MemoryStream stream = new MemoryStream( data ) )
            {
                using ( StreamReader reader = new StreamReader( stream, Encoding.UTF8 ) )
                {
                    using ( XmlReader xmlReader = XmlReader.Create( reader ) )
                    {
                        ReadXml( xmlReader );
                    }
                }
            }
        }

        #endregion

        public IParentHood Parent
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// An out-of-range index returns null instead of throwing. With three medias, index 3 or -1
        /// gives null.
        /// </summary>
        public Media LocateMediaByIndex( int index )
        {
            if ( index < 0 ||
                index >= Medias.Count )
            {
                return null;
            }
            return Medias[ index ];
        }

        public int FindIndexOfMedia( Media instance )
        {
            return Medias.IndexOf( instance );
        }

        public void WriteXml( XmlWriter writer )
        {
            writer.WriteStartElement( TOP_ELEMENT_NAME );

            WriteXmlAsEmbedded( writer );

            writer.WriteEndElement();
        }

        public void ReadXml( XmlReader xmlReader )
        {
            if ( !xmlReader.IsStartElement( TOP_ELEMENT_NAME ) )
            {
                throw new XmlException( string.Format( "Expected element missing: {0} element expected", TOP_ELEMENT_NAME ) );
            }
            xmlReader.ReadStartElement( TOP_ELEMENT_NAME );

            ReadXmlAsEmbedded( xmlReader );
            
            xmlReader.ReadEndElement();
        }

        /// <summary>
        /// Medias are written first and with the extended flag, so any derived media data is
        /// included.
        /// </summary>
        private void WriteXmlAsEmbedded( XmlWriter writer )
        {
            // 1. write medias 
            writer.WriteStartElement( MEDIAS_PROP_ELEM_NAME );
            m_mediaList.ExtendedWriteXmlAsEmbedded( writer, true );
            writer.WriteEndElement();

            // 2. write devicetrack pool
            writer.WriteStartElement( DEVICETRACK_LIST_ELEMENT_NAME );
            m_deviceTracks.WriteXmlAsEmbedded( writer );
            // A full end tag is forced even when the track list writes nothing. The reader pairs
            // ReadStartElement with ReadEndElement on "dt", and that pairing needs both tags to be
            // present.
            writer.WriteFullEndElement();
        }

        private void ReadXmlAsEmbedded( XmlReader xmlReader )
        {
            // Clears both lists so the result holds only what this XML contains.
            InitializeMembers();

            // 1. read medias             
            if ( xmlReader.IsStartElement( MEDIAS_PROP_ELEM_NAME ) )
            {
                // Emptiness must be checked before ReadStartElement moves the reader. An empty
                // "me" element has no end tag to consume, and reading its content would run into
                // the next element.
                bool emptyElement = xmlReader.IsEmptyElement;
                xmlReader.ReadStartElement( MEDIAS_PROP_ELEM_NAME );

                if ( !emptyElement )
                {
                    m_mediaList.ExtendedReadXmlAsEmbedded( xmlReader, true );
                    xmlReader.ReadEndElement();
                }
            }
           
            // 2. read devicetrack pool
            while ( true )
            {
                // Each "dt" element is handed to the same device-track list. Other elements are
                // skipped, and the parent's end tag stops the loop.
                if ( xmlReader.IsStartElement( DEVICETRACK_LIST_ELEMENT_NAME ) )
                {
                    xmlReader.ReadStartElement();
                    m_deviceTracks.ReadXmlAsEmbedded( xmlReader );
                    xmlReader.ReadEndElement();
                }
                else
                {
                    if ( xmlReader.IsStartElement() )
                    {
                        xmlReader.Skip();                    
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A factory is required because both lists are created from it.
        /// </summary>
        protected internal SelfContainedDeviceTracks( IElementFactory factory )
        {
            if ( factory == null )
            {
                throw new ArgumentNullException();
            }

            m_factory = factory;
            InitializeMembers();
        }

        protected IElementFactory ElementFactory
        {
            get
            {

                return m_factory;
            }
        }

        /// <summary>
        /// The first call creates and parents both lists; later calls only clear them, so the list
        /// instances live as long as this object does.
        /// </summary>
        private void InitializeMembers()
        {
            if ( m_factory == null )
            {
                throw new LibraryCoreBaseException( LibraryCoreBaseException.ErrorCodes.ERR_FACTORY_NOT_SET );
            }

            if ( m_deviceTracks == null )
            {
                m_deviceTracks = m_factory.CreateDeviceTrackList();
                m_deviceTracks.SetParent( this );
            }
            else
            {
                m_deviceTracks.Clear();
            }

            if ( m_mediaList == null )
            {
                m_mediaList = m_factory.CreateMediaList();
                m_mediaList.SetParent( this );
            }
            else
            {
                m_mediaList.Clear();
            }
        }

        private DeviceTrackList m_deviceTracks;
        private MediaList m_mediaList;
        private IElementFactory m_factory;
    }
}
