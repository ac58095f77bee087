using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Renmevik.Library.Base
{
	/// <summary>
	/// DeviceTrackList object describes an ordered list of DeviceTrack. It follows the 
	/// composite pattern where DeviceTrack can be composed of Timeline. Timeline can then 
	/// be composed of itself.
	/// </summary>
	[Serializable]
	public class DeviceTrackList : ListWithOwnership<DeviceTrack>
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public DeviceTrackList()
			: this(DefaultFactory.Instance)
		{
		}

		/// <summary>
		/// Find the first DeviceTrack that contains the <paramref name="media"/>.
		/// </summary>
		/// <param name="media">The media to find the device track from.</param>
		/// <returns>
		/// Returns null if <param name="media"/> is null or if none of the DeviceTrack 
		/// contains the media.
		/// </returns>
		public DeviceTrack FindFirstUsing(Media media)
		{
			// A null media returns null at once, so the search below never has to treat a null key
			// as a match.
			if (media == null) { return null; }

			foreach (DeviceTrack deviceTrack in this)
			{
				foreach (TrimmedMedia trimmedMedia in deviceTrack.MediaList)
				{
					// Identity comparison, not equality: only the very same Media instance counts,
					// and null entries in a media list are skipped.
					if (trimmedMedia != null && object.ReferenceEquals(trimmedMedia.Media, media))
					{
						return deviceTrack;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Perform a deep copy of the current instance to the given target. This method is designed
		/// to operate on an intialised target as opposed to a NULL reference and the <c>References</c> 
		/// of the current instance will be copied to the <c>target</c>. Note that the content of the 
		/// target will be <b>destroyed</b>, so make sure that you're using this method on a 
		/// freshly-allocated instance or on an instance that does not hold any valuable data (e.g. a 
		/// variable that has been cleared).
		/// </summary>
		/// <param name="target">The target to deep copy to.</param>
		/// <param name="mediaMapper">The Media Mapper to use when copying the Media Element within the TrimmedMedia</param>
		public void DeepCopyTo(DeviceTrackList target, MediaMapper mediaMapper)
		{
			// Existing tracks in the target are discarded first, so the copy never appends to old
			// content.
			target.Clear(); // Clear target
			foreach (DeviceTrack deviceTrack in this)
			{
				// The new track comes from the target's factory, so a target built with a derived
				// factory receives its own track type.
				DeviceTrack targetDeviceTrack = target.m_factory.CreateDeviceTrack();
				// The track is added before it is filled, so it already has its owner while its
				// contents are copied into it.
				target.Add(targetDeviceTrack); // Ensure deep copies are children. 
				deviceTrack.DeepCopyTo(targetDeviceTrack, mediaMapper);
			}
		}

		/// <summary>
		/// Sets the media on the "legacy" track.
		/// </summary>
		/// <param name="media">The media</param>
		public void SetMediaToLegacyTrack(Media media)
		{
			DeviceTrack legacyTrack = this.GetOrCreateLegacyTrack();
			// An empty legacy track gets one trimmed media slot first, so the indexer below never
			// runs past the end.
			if (legacyTrack.MediaList.Count == 0)
			{
				legacyTrack.MediaList.Add(this.m_factory.CreateTrimmedMedia());
			}
			// Only the first slot is replaced; any other trimmed media on the legacy track are
			// left as they are.
			legacyTrack.MediaList[0].Media = media;
		}

		/// <summary>
		/// Gets the "legacy" track and creates a new one if this list is empty.
		/// </summary>
		/// <returns>The track at index 0</returns>
		public DeviceTrack GetOrCreateLegacyTrack()
		{
			// An empty list gets one track here, so index 0 always exists by the time it is read
			// below.
			if (this.Count == 0)
			{
				// Always have one default track minimum
				this.Add(this.m_factory.CreateDeviceTrack());
			}
			return this[0];
		}


		#region Visitor Pattern 
		public void Accept(ILocalVisitor localToAssemblyVisitor)
		{
			// Tracks are visited in list order; each entry is cast back to DeviceTrack before its
			// Accept is called.
			foreach (Object item in this)
			{
				(item as DeviceTrack).Accept(localToAssemblyVisitor);
			}
		}
		#endregion // Visitor Pattern 

		/// <summary>
		/// Deserialize the device track list from XML.
		/// </summary>
		/// <param name="xmlReader"></param>
		/// <remarks>
		/// Ex: 
		/// <![CDATA[
		/// <tl>
		/// 	<i>
		/// 		<tm>
		/// 			<timeline>
		/// 				<i>a040c5-1-0</i>
		/// 			</timeline>
		/// 		</tm>
		/// 	</i>
		/// </tl>
		/// ]]>
		/// </remarks>
		public void ReadXml(XmlReader xmlReader)
		{
			// Fails fast with an XmlException when the reader is not on the "tl" wrapper, rather
			// than reading unrelated content.
			if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
			{
				throw new XmlException(String.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
			}
			bool isEmpty = xmlReader.IsEmptyElement;
			xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
			if (isEmpty)
			{
				this.Clear();
				return;
			}
			// The wrapper's children are read by the embedded reader, which stops at the first
			// element that is not "i".
			this.ReadXmlAsEmbedded(xmlReader);
			xmlReader.ReadEndElement();
		}

		/// <summary>
		/// Serialize the device track list to XML.
		/// </summary>
		/// <param name="writer"></param>
		/// <remarks>
		/// Ex: 
		/// <![CDATA[
		/// <tl>
		/// 	<i>
		/// 		<tm>
		/// 			<timeline>
		/// 				<i>a040c5-1-0</i>
		/// 			</timeline>
		/// 		</tm>
		/// 	</i>
		/// </tl>
		/// ]]>
		/// </remarks>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("tl");
			this.WriteXmlAsEmbedded(writer);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes only the "i" items with no wrapper, so an enclosing element can embed the list
		/// directly.
		/// </summary>
		internal void WriteXmlAsEmbedded(XmlWriter writer)
		{
			foreach (DeviceTrack deviceTrack in this)
			{
				writer.WriteStartElement("i");
				deviceTrack.WriteXmlAsEmbedded(writer); // composite
				writer.WriteEndElement();
			}
		}

		public void ReadXmlAsEmbedded(XmlReader xmlReader)
		{
			// The list is rebuilt from the XML alone; tracks already in it do not survive a read.
			this.Clear();
			// Reading stops at the first sibling that is not "i", which leaves the reader on the
			// end tag or on the next element for the caller.
			while( xmlReader.IsStartElement("i") )
			{
				xmlReader.ReadStartElement(); // <i>
				DeviceTrack deviceTrack = this.m_factory.CreateDeviceTrack();
				// Each track is added before it reads its content, so it is already owned while
				// its children are read.
				this.Add(deviceTrack); // list will own the item
				deviceTrack.ReadXmlAsEmbedded(xmlReader);
				xmlReader.ReadEndElement(); // </i>
			}
		}

		#region Data
		/// <summary>
		/// Index of the legacy (primary) device track.
		/// </summary>
		public const int LEGACY_DEVICE_TRACK_INDEX = 0;

		internal const string TOP_ELEMENT_NAME = "tl";
        internal const string XSD_TYPE_NAME = "tl";
		private const string ITEM_ELEMENT_NAME = "i";

		internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='tl'><xs:sequence><xs:element name='i' type='tns:dt' /></xs:sequence></xs:complexType>";

		private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
		private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='tl'><xs:sequence><xs:element name='i' type='tns:dt' /></xs:sequence></xs:complexType><xs:element name='tl' nillable='true' type='tns:tl' /></xs:schema>";

		private IElementFactory m_factory;
		#endregion // Data

		#region Protected Methods
		/// <summary>
		/// Protected constructor required for the descendents.
		/// </summary>
		protected internal DeviceTrackList(IElementFactory factory)
		{
			// A factory is required because every track created later, by copy or by read, comes
			// from it.
			if (factory == null) {
				throw new ArgumentNullException();
			}

			this.m_factory = factory;
		}
		/// <summary>
		/// Gets the element factory in use.
		/// </summary>
		protected IElementFactory ElementFactory
		{
			get
			{
				return this.m_factory;
			}
		}

		#endregion
		#region Internal Methods
		/// <summary>
		/// Propagate generation of ChangeReferences all the way down
		/// </summary>
		/// <param name="idGenerator">generates ChangeReference Id's</param>
		/// <remarks>for xml</remarks>
		internal void PropagateChangeReferenceIds(IReferenceIdGenerator idGenerator)
		{
			foreach (DeviceTrack mediaList in this)
			{
				mediaList.PropagateChangeReferenceIds(idGenerator);
			}
		}

		/// <summary>
		/// Verifies whether or not each DeviceTrack of this list is consistent
		/// with the given document.
		/// </summary>
		/// <param name="rootDocument">The current collection of ChangeShots</param>
		/// <returns></returns>
		internal bool CheckConsistency(Document rootDocument)
		{
			// Stops at the first inconsistent track and returns false; an empty list counts as
			// consistent.
			foreach (DeviceTrack mediaList in this)
			{
				if (!mediaList.CheckConsistency(rootDocument))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Reconciles reference id's for Document Completion
		/// The TrimmedMedia and DeviceTrack Reference Ids used by the Media.ChangeReferences
		/// were used by (and provided by) the Report and used or generate reference ids
		/// </summary>
		/// <param name="input">integer reference ids to use</param>
		/// <param name="generate">whether or not to generate (after input, if an input queue is provided)</param>
		internal void ReconcileReferenceIdsForDC(ref Queue<int> input, bool generate)
		{
			// The same queue is passed to every track in list order, so ids are consumed in track
			// order.
			foreach (DeviceTrack mediaList in this)
			{
				mediaList.ReconcileReferenceIdsForDC(ref input, generate);
			}
		}
		#endregion
	} // class
} // namespace
