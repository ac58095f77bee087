/*
 * Fills an IVideoAudioEncodingProfile from encoding profile XML by walking a fixed nesting:
 * Profile, ENCODER_SETTINGS, INTERNAL_SETTINGS, an inner Profile, StreamConfig and then Property.
 * Each level runs the same loop. It enters the wanted element with ReadStartElement, hands off to
 * the next level's reader and closes the element with ReadEndElement. It skips any other element.
 * It stops at the first node that is not a start element and leaves the parent's end tag for the
 * caller. All methods share the one XmlReader and profile given to the constructor, and only Read
 * is public.
 */
using System;
using System.Xml;
using System.Windows;

namespace Renmevik.Component.Media
{
    public class XMLEncodingProfileDeserializer
    {
        /// <summary>
        /// Neither argument is checked; a null reader or profile fails inside Read and is reported
        /// as false.
        /// </summary>
        public XMLEncodingProfileDeserializer(XmlReader reader, IVideoAudioEncodingProfile encodingProfile)
        {
            m_reader = reader;
            m_encodingProfile = encodingProfile;
        }

        /// <summary>
        /// reads the encoding profile xml
        /// </summary>
        public bool Read()
        {
            // Any exception, such as a malformed document or a missing end tag, is logged and
            // turned into false; values already written to the profile are kept.
            try
            {
                while (true)
                {
                    // Each top-level Profile sets Id again, so with several profiles the last one
                    // wins for Id and for every setting it carries.
                    if (m_reader.IsStartElement(PROFILE_TAG))
                    {
                        m_encodingProfile.Id = m_reader.GetAttribute(PROFILE_ID_ATTR);

                        // ProgId is only logged and is not stored in the profile.
                        string progId = m_reader.GetAttribute(PROFILE_PROGID_ATTR);
                        Logger.Log("XMLEncodingProfileDeserializer: progId=" + progId);

                        m_reader.ReadStartElement();
                        ReadOuterProfile();
                        m_reader.ReadEndElement();
                    }
                    else if (m_reader.IsStartElement())
                    {
                        m_reader.Skip();
                    }
                    else
                    {
                        // Reached at the parent's end tag or at the end of input; both count as
                        // success.
                        break;
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.LogError("XMLEncodingProfileDeserializer.Read exception:" + e.ToString());
                return false;
            }
        }


        private void ReadOuterProfile()
        {
            while (true)
            {
                if (m_reader.IsStartElement(ENCODERSETTINGS_TAG))
                {
                    m_reader.ReadStartElement();
                    ReadEncoderSettings();
                    m_reader.ReadEndElement();
                }
                else if (m_reader.IsStartElement())
                {
                    m_reader.Skip();
                }
                else
                {
                    break;
                }
            }

        }
        /// <summary>
        /// Because each level only looks for its own tag, ENCODER_SETTINGS is matched only directly
        /// inside a top-level Profile and is skipped, with its subtree, anywhere else.
        /// </summary>
        private void ReadEncoderSettings()
        {
            while (true)
            {
                if (m_reader.IsStartElement(INTERNALSETTINGS_TAG))
                {
                    m_reader.ReadStartElement();
                    ReadInternalSettings();
                    m_reader.ReadEndElement();
                }
                else if (m_reader.IsStartElement())
                {
                    m_reader.Skip();
                }
                else
                {
                    break;
                }
            }
            return;
        }

        /// <summary>
        /// The inner Profile shares its tag with the top-level one but is only looked for at this
        /// depth, and its attributes are not read.
        /// </summary>
        private void ReadInternalSettings()
        {
            while (true)
            {
                if (m_reader.IsStartElement(PROFILE_TAG))
                {
                    m_reader.ReadStartElement();
                    ReadInnerProfile();
                    m_reader.ReadEndElement();
                }
                else if (m_reader.IsStartElement())
                {
                    m_reader.Skip();
                }
                else
                {
                    break;
                }
            }
            return;
        }

        private void ReadInnerProfile()
        {
            while (true)
            {
                if (m_reader.IsStartElement(DS_STREAMCONFIG_TAG) && !m_reader.IsEmptyElement)
                {
                    // Only H.264 and AAC stream configs are parsed; the match is exact and
                    // case-sensitive. Other codecs still need ReadStartElement and ReadEndElement
                    // to keep the reader balanced. A self-closing one holds nothing and is skipped
                    // below like any other element.
                    string codecName = m_reader.GetAttribute(DS_STREAMCONFIG_CODEC_NAME_ATTR);

                    m_reader.ReadStartElement();
                    if (codecName == DS_STREAMCONFIG_CODEC_NAME_VAL_H264)
                    {
                        ReadVideoStreamConfig();                    
                    }
                    else if (codecName == DS_STREAMCONFIG_CODEC_NAME_VAL_AAC)
                    {
                        ReadAudioStreamConfig();
                    }
                    m_reader.ReadEndElement();
                }
                else if (m_reader.IsStartElement())
                {
                    m_reader.Skip();
                }
                else
                {
                    break;
                }
            }
            return;
        }
        /// <summary>
        /// Each Property is read from its Name and Value attributes alone. A value that fails to
        /// parse leaves the matching profile field as it was.
        /// </summary>
        private void ReadVideoStreamConfig()
        {
            while (true)
            {
                if (m_reader.IsStartElement(PROPERTY_TAG))
                {
                    string propName = m_reader.GetAttribute(PROPERTY_NAME_ATTR);
                    string propValue = m_reader.GetAttribute(PROPERTY_VALUE_ATTR);
                    if (propName == PROPERTY_BITRATE)
                    {
                        int iVal = 0;
                        if (int.TryParse(propValue, out iVal))
                        {
                            // Integer division truncates: a Bitrate of 2048000 gives 2000, and
                            // 1500 gives 1.
                            m_encodingProfile.VideoKbps = iVal / 1024; // bits per second to kbps
                        }
                    }
                    else if (propName == PROPERTY_MAXWIDTH)
                    {
                        double dVal = 0;
                        if (double.TryParse(propValue, out dVal))
                        {
                            // Width and height come from separate properties, so each keeps the
                            // other dimension already in VideoSize; MaxWidth 1280 alone gives
                            // width 1280 with the earlier height.
                            m_encodingProfile.VideoSize = new Size(dVal, m_encodingProfile.VideoSize.Height);
                        }
                    }
                    else if (propName == PROPERTY_MAXHEIGHT)
                    {
                        double dVal = 0;
                        if (double.TryParse(propValue, out dVal))
                        {
                            m_encodingProfile.VideoSize = new Size(m_encodingProfile.VideoSize.Width, dVal);
                        }
                    }

                    else if (propName == PROPERTY_IFRAMEINTERVAL)
                    {
                        int iVal = 0;
                        if (int.TryParse(propValue, out iVal))
                        {
                            m_encodingProfile.KeyFrameInterval = iVal;
                        }
                    }

                    // Skip moves past the whole element, including any children and its end tag,
                    // so the loop continues with the next sibling.
                    m_reader.Skip();
                }
                else if (m_reader.IsStartElement())
                {
                    m_reader.Skip();
                }
                else
                {
                    break;
                }
            }
            return;
        }
        /// <summary>
        /// Audio configs read only Bitrate, converted the same way as for video; every other
        /// property is skipped.
        /// </summary>
        private void ReadAudioStreamConfig()
        {
            while (true)
            {
                if (m_reader.IsStartElement(PROPERTY_TAG))
                {
                    string propName = m_reader.GetAttribute(PROPERTY_NAME_ATTR);
                    string propValue = m_reader.GetAttribute(PROPERTY_VALUE_ATTR);
                    if (propName == PROPERTY_BITRATE)
                    {
                        int iVal = 0;
                        if (int.TryParse(propValue, out iVal))
                        {
                            m_encodingProfile.AudioKbps = iVal / 1024; // bits per second to kbps
                        }
                    }
                    m_reader.Skip();
                }
                else if (m_reader.IsStartElement())
                {
                    m_reader.Skip();
                }
                else
                {
                    break;
                }
            }
        }

        private const string PROFILE_TAG = "Profile";
        private const string PROFILE_ID_ATTR = "Id";
        private const string PROFILE_PROGID_ATTR = "ProgId";
        private const string ENCODERSETTINGS_TAG = "ENCODER_SETTINGS";
        private const string INTERNALSETTINGS_TAG = "INTERNAL_SETTINGS";
        private const string DS_STREAMCONFIG_TAG = "StreamConfig";
        private const string DS_STREAMCONFIG_CODEC_NAME_ATTR = "CodecName";
        private const string DS_STREAMCONFIG_CODEC_NAME_VAL_H264 = "H.264";
        private const string DS_STREAMCONFIG_CODEC_NAME_VAL_AAC = "AAC";
        private const string PROPERTY_TAG = "Property";
        private const string PROPERTY_NAME_ATTR = "Name";
        private const string PROPERTY_VALUE_ATTR = "Value";
        private const string PROPERTY_BITRATE = "Bitrate";
        private const string PROPERTY_MAXWIDTH = "MaxWidth";
        private const string PROPERTY_MAXHEIGHT = "MaxHeight";
        private const string PROPERTY_IFRAMEINTERVAL = "IFrameInterval";

        XmlReader m_reader = null;
        IVideoAudioEncodingProfile m_encodingProfile = null;
    }
}
