using System.Xml;
using System.Xml.Serialization;
using System;
using System.Xml.Schema;

namespace Renmevik.Library.Base
{
	/// <summary>
	/// This element describes the properties of the device tracks of a port.
	/// </summary>
	/// <remarks>
	/// <key status='coded' />
	/// </remarks>
	[Serializable]
	public class DeviceTrackProperties : ListWithOwnership<DeviceTrackProperty>, IParentHood, ILocalVisitable
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public DeviceTrackProperties()
			: this(DefaultFactory.Instance)
		{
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
		/// <exception cref="ArgumentNullException">Raised if <paramref name="target"/> is NULL.</exception>
		public void DeepCopyTo(DeviceTrackProperties target)
		{
			// Unlike the track list copy, this copy rejects a null target with an explicit
			// exception.
			if (target == null) { throw new ArgumentNullException(); }

			// Clear target
			target.Clear();

			foreach (DeviceTrackProperty source in this)
			{
				// Created through the target's factory, so derived property types survive the
				// copy.
				DeviceTrackProperty destination = target.m_factory.CreateDeviceTrackProperty();
				target.Add(destination);
				source.DeepCopyTo(destination);
			}
		}

		/// <summary>
		/// Gets the <see cref="DeviceTrackProperty"/> that is track index 
		/// <paramref name="deviceTrackIndex"/>.
		/// </summary>
		/// <param name="deviceTrackIndex">The device track index to search for. This is not
		/// zero-based but the index defined through <c>DeviceTrackIndex</c>.</param>
		/// <returns>The (first) <see cref="DeviceTrackProperty"/> with index 
		/// <paramref name="deviceTrackIndex"/> and <c>null</c> if none was found.
		/// </returns>
		public DeviceTrackProperty FindTrackIndex(int deviceTrackIndex)
		{
			// Negative indexes and empty lists return null at once; the default index of -1 can
			// therefore never be found.
			if (deviceTrackIndex < 0 || this.Count == 0) { return null; }

			for (int i = 0; i < this.Count; i++)
			{
				// The match is on DeviceTrackIndex, not on position in the list; if two items
				// share an index, the first one wins.
				if (this[i].DeviceTrackIndex == deviceTrackIndex)
				{
					return this[i];
				}
			}

			// Found no match
			return null;
		}

		/// <summary>
		/// Finds the position in this list of the first non-primary device track property, starting at <paramref name="startIndex"/>.
		/// </summary>
		/// <param name="startIndex">The start index</param>
		/// <returns>The first non-primary track or -1 if there are no non-primary tracks</returns>
		public int FindIndexOfFirstNonPrimary(int startIndex)
		{
			// A start outside 0..Count-1 returns -1 instead of throwing.
			if (startIndex < 0 || startIndex >= this.Count)
			{
				return -1;
			}
			for (int i = startIndex; i < this.Count; i++)
			{
				// Non-primary means any DeviceTrackIndex other than the legacy index 0, including
				// the default -1.
				if (this[i].DeviceTrackIndex != DeviceTrackList.LEGACY_DEVICE_TRACK_INDEX)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns the existing item for trackIndex, or appends a new one carrying that index, so
		/// the index is never duplicated through this call.
		/// </summary>
		public DeviceTrackProperty FindOrCreateItem(int trackIndex)
		{
			DeviceTrackProperty trackPropertyOptions = this.FindTrackIndex(trackIndex);
			if (trackPropertyOptions == null)
			{
				trackPropertyOptions = m_factory.CreateDeviceTrackProperty();
				trackPropertyOptions.DeviceTrackIndex = trackIndex;
				this.Add(trackPropertyOptions);
			}
			return trackPropertyOptions;
		}


		#region XML Serialization
		/// <summary>
		/// Override the XML Schema using the following manual XML.
		/// </summary>
		/// <param name="writer"></param>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement("dtp");
			this.WriteXmlAsEmbedded(writer);
			writer.WriteEndElement();
		}

		internal void WriteXmlAsEmbedded(XmlWriter writer)
		{
			// The plain write path passes false, so data belonging to derived classes is not
			// written.
			this.ExtendedWriteXmlAsEmbedded(writer, false);
		}

		internal void ExtendedWriteXmlAsEmbedded(XmlWriter writer, bool fullSave)
		{
			foreach (DeviceTrackProperty deviceTrackProperty in this)
			{
				writer.WriteStartElement("i");
				deviceTrackProperty.ExtendedWriteXmlAsEmbedded(writer, fullSave); // composite
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Override the deserialize mechanism using the following XML.
		/// </summary>
		/// <remarks>
		/// Ex: 
		/// <![CDATA[
		/// <dtp>
		///		<i>
		///			<dtp>
		///				<t>Thumbnail</t>
		///				<i>0</i>
		///				<d>
		///					<lsd>
		///						<d ts="00:00:03:05">
		///							<l ts="00:00:04:03">
		///								<i ts="00:00:05:00">
		///									<a ts="0">
		///										<s ts="00:00:07:13" te="00:00:08:11">
		///											<o ts="0:3a0:0">
		///												<c>#00ff00ff</c>
		///												<r r="7.320387e-002">
		///													<p>
		///														<d>
		///															<w>WORLD</w>
		///														</d>
		///													</p>
		///												</r>
		///											</o>
		///										</s>
		///									</a>
		///								</i>
		///							</l>
		///						</d>
		///					</lsd>
		///					<rc>
		///						<rt>guid</rt>
		///						<ro>0</ro>
		///					</rc>
		///				</d>
		///			</dtp>
		///		</i>
		///	</dtp>
		/// }]]>
		/// </remarks>
		/// <param name="xmlReader"></param>
		public void ReadXml(XmlReader xmlReader)
		{
			if (!xmlReader.IsStartElement("dtp"))
			{
				throw new XmlException(String.Format("Expected element missing: {0} element expected", "dtp"));
			}
			bool isEmpty = xmlReader.IsEmptyElement;
			xmlReader.ReadStartElement("dtp");
			if (isEmpty)
			{
				this.Clear();
				return;
			}
			this.ReadXmlAsEmbedded(xmlReader);
			xmlReader.ReadEndElement();
		}

		public void ReadXmlAsEmbedded(XmlReader xmlReader)
		{
			this.ExtendedReadXmlAsEmbedded(xmlReader, false);
		}

		internal void ExtendedReadXmlAsEmbedded(XmlReader xmlReader, bool fullRead)
		{
			// The list is rebuilt from the XML alone; earlier contents are discarded.
			this.Clear();
			while (xmlReader.IsStartElement("i"))
			{
				xmlReader.ReadStartElement(); // <i>
				DeviceTrackProperty deviceTrackProperty = this.m_factory.CreateDeviceTrackProperty();
				// Each item is added before it reads its content, so it already has its owner
				// during the read.
				this.Add(deviceTrackProperty); // list owns the item
				deviceTrackProperty.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
				xmlReader.ReadEndElement(); // </i>
			}
		}
		#endregion // XML Serialization

		#region Visitor Pattern 
		public void Accept(ILocalVisitor localToAssemblyVisitor)
		{
			foreach (Object item in this)
			{
				(item as DeviceTrackProperty).Accept(localToAssemblyVisitor);
			}
		}
		#endregion // Visitor Pattern 

		#region Private Methods
		internal DeviceTrackProperty FindOrCreateLegacyItem()
		{
            // The legacy item is the one with DeviceTrackIndex 0, created on demand if it is
            // missing.
            return FindOrCreateItem(DeviceTrackList.LEGACY_DEVICE_TRACK_INDEX);
        }
		#endregion // Private Methods

		#region Data
		internal const string TOP_ELEMENT_NAME = "dtp";
		private const string ITEM_ELEMENT_NAME = "i";
        internal const string XSD_TYPE_NAME = "dtp";

		/// <summary>
		/// Device track properties list element factory.
		/// </summary>
		private IElementFactory m_factory;
		#endregion // Data
		#region Constructor
		/// <summary>
		/// Protected constructor required for the descendents.
		/// </summary>
		protected internal DeviceTrackProperties(IElementFactory factory)
		{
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
	} // DeviceTrackProperties
} // Renmevik.Library.Base
