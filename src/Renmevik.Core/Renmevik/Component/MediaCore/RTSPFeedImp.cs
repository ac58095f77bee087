/*
 * Holds a user-configured RTSP stream as a capture device and saves and loads it as XML. The
 * stream is identified by its absolute Address. Credentials are kept apart from the Address in the
 * account and password properties. Reading accepts child elements in any order and skips unknown
 * ones. Writing leaves out empty values, except the favorite flag, which is always written.
 */
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Component.ReporterLib;
using System;
using System.Linq;
using System.Xml;

namespace Renmevik.Component.MediaCore
{
    public class RTSPFeedImp : BindableObject, IRTSPFeed, IVideoAudioCaptureDevice
	{
		#region element names in xml

		private const string RTSPFEEDTOP_ELEMENT_NAME = "RTSPFeed";
		private const string ISFAVORITEFORCAPTURE_ELEMENT_NAME = "IsCaptureFav";
		private const string USERLABEL_ELEMENT_NAME = "UserLabel";
		private const string ACCESSACCOUNT_ELEMENT_NAME = "AccessAccount";
		private const string ACCESSPASSWORD_ELEMENT_NAME = "AccessKey";
		private const string ADDRESS_ELEMENT_NAME = "Address";
		private const string UNIQUEID_ELEMENT_NAME = "Uniqueid";

		#endregion

		#region constructors

		public RTSPFeedImp()
		{

		}

		/// <summary>
		/// UniqueId has a private setter, so this constructor and ReadXmlEmbedded are the only ways
		/// to set it.
		/// </summary>
		public RTSPFeedImp(string uniqueId)
		{
			this.UniqueId = uniqueId;
		}

		#endregion
		#region public properties
		public IPCaptureDeviceType IPDeviceType
		{
			get
			{
				return IPCaptureDeviceType.RTSP;
			}
		}

		public string UserLabel {get;set;}

		/// <summary>
		/// The Uniqueid as specified in XML file
		/// </summary>
		public string UniqueId { get; private set; }

		public string Name { get; private set; }

		public bool IsFavoriteForCapture { get; set; }

		public string AccessAccount { get; set; }

		public string AccessPassword { get; set; }

		/// <summary>
		/// Public Address of the Camera (LAN or otherwise). raw uri without any credential embedded
		/// </summary>
		public Uri Address { get; set; }

		#endregion

		public IComponentLogger ComponentLogger { get; set; }

		#region ICaptureDevice implementation

		public string Path
		{
			get
			{
				// Null while no Address is set.
				return Address?.AbsoluteUri;
			}
		}

		public bool HasVideo => true;

		public bool HasAudio => false;

		public bool IsFront => false;

		public bool RefersToSameCaptureDevice(ICaptureDevice captureDevice)
		{
			if (ReferenceEquals(this, captureDevice))
				return true;
			RTSPFeedImp other = captureDevice as RTSPFeedImp;
			if (other == null)
				return false;

			// Two feeds are the same device when their Uri values are equal, even if they are
			// different objects with different labels or credentials.
			return Address == other.Address;

		}

		public bool SupportsEncodingProfile(IEncodingProfile encodingProfile)
		{
			return true;
		}

		#endregion

		#region save and load functions

		/// <summary>
		/// UniqueId is not part of this test, so a feed with only an id and nothing else configured
		/// is not worth saving.
		/// </summary>
		public bool HasPersistableInfo()
		{
			// we don't save a device that wasn't configured apriori
			return !(!IsFavoriteForCapture &&
				string.IsNullOrEmpty(UserLabel) &&
				string.IsNullOrEmpty(AccessPassword) &&
				string.IsNullOrEmpty(AccessAccount) &&
				Address == null);
		}

		/// <summary>
		/// Properties are only assigned when their element is present, so values already on the
		/// object survive elements missing from the XML. With embedded true, the reader must
		/// already be inside the parent element, and the caller consumes the end tag.
		/// </summary>
		public void ReadXmlEmbedded(XmlReader reader, bool embedded = false)
		{
			if (!embedded)
			{
				// expectede element
				if (reader.IsStartElement(RTSPFEEDTOP_ELEMENT_NAME))
				{
					if (reader.IsEmptyElement)
					{
						reader.ReadStartElement();
						// An empty wrapper element has no end tag, so returning here keeps
						// ReadEndElement from being called on the next node.
						return;  // may not be possible in a canonical document
					}
					reader.ReadStartElement();
				}
				else
					throw new XmlException(string.Format("invalid format: unexpected node {0} in RTSPFeedImp.ReadXmlEmbedded", reader.Name));
			}
			{
				// we're now within the element(s) of RTSPFeedImp

				while (true)
				{
	
					if (reader.IsStartElement(ACCESSACCOUNT_ELEMENT_NAME))
						AccessAccount = reader.ReadElementContentAsString();

					else if (reader.IsStartElement(USERLABEL_ELEMENT_NAME))
						UserLabel = reader.ReadElementContentAsString();

					else if (reader.IsStartElement(ACCESSPASSWORD_ELEMENT_NAME))
						AccessPassword = reader.ReadElementContentAsString();

					else if (reader.IsStartElement(ISFAVORITEFORCAPTURE_ELEMENT_NAME))
						IsFavoriteForCapture = reader.ReadElementContentAsBoolean();

					else if (reader.IsStartElement(UNIQUEID_ELEMENT_NAME))
						UniqueId = reader.ReadElementContentAsString();

					else if (reader.IsStartElement(ADDRESS_ELEMENT_NAME))
					{
						Uri uri = null;
						// A malformed or relative address is consumed but ignored, so the previous
						// Address stays.
						if (Uri.TryCreate(reader.ReadElementContentAsString(), UriKind.Absolute, out uri))
							Address = uri;
					}
					else if (reader.IsStartElement())
						reader.Skip();
					else // not start element, nor end element...
						break;
				}
			}

			if (!embedded)
				reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer, bool embedded = false)
		{
			if (!embedded)
				writer.WriteStartElement(RTSPFEEDTOP_ELEMENT_NAME);

			if (!string.IsNullOrEmpty(UserLabel))
				writer.WriteElementString(USERLABEL_ELEMENT_NAME, UserLabel);

			if (!string.IsNullOrEmpty(AccessAccount))
				writer.WriteElementString(ACCESSACCOUNT_ELEMENT_NAME, AccessAccount);

			if (!string.IsNullOrEmpty(AccessPassword))
				writer.WriteElementString(ACCESSPASSWORD_ELEMENT_NAME, AccessPassword);

			if (!string.IsNullOrEmpty(UniqueId))
				writer.WriteElementString(UNIQUEID_ELEMENT_NAME, UniqueId);

			// Written with AbsoluteUri so that the absolute-URI parse in ReadXmlEmbedded reads it
			// back.
			if (Address != null)
				writer.WriteElementString(ADDRESS_ELEMENT_NAME, Address.AbsoluteUri);

			// Always written, even when false, so every saved feed has at least one child element.
			writer.WriteStartElement(ISFAVORITEFORCAPTURE_ELEMENT_NAME);
			writer.WriteValue(IsFavoriteForCapture);
			writer.WriteEndElement();

			if (!embedded)
				writer.WriteEndElement();
		}

		#endregion
	}
}
