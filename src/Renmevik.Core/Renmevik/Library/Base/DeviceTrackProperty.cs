using System;
using System.Xml.Serialization;
using System.Xml;

namespace Renmevik.Library.Base
{	
	/// <summary>
	/// This element describes the properties of the device tracks for one port.
	/// </summary>
	/// <remarks>
	/// <key status='coded' />
	/// </remarks>
	[Serializable]
	public class DeviceTrackProperty : IOwnership, IParentHood, ILocalVisitable
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public DeviceTrackProperty()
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
		public void DeepCopyTo(DeviceTrackProperty target)
		{
			if (target == null) { throw new ArgumentNullException(); }
			// Strings are immutable, so copying the reference is enough for the thumbnail.
			target.m_thumbnail = this.m_thumbnail;
			target.DeviceTrackIndex = this.DeviceTrackIndex;
			if (this.Drawing == null)
			{
				target.Drawing = null;
			}
			else
			{
				// An existing target drawing is reused and overwritten; one is only created when
				// the target has none.
				if (target.Drawing == null)
				{
					// A new drawing assigned through the property gets the target as its parent.
					target.Drawing = target.m_factory.CreateDrawing();
				}
				this.Drawing.DeepCopyTo(target.Drawing);
			}

			// Allow derived members to copy themselves
			DerivedDeepCopyTo(target);
		}

		/// <summary>
		/// Gets or sets the index of this device track property.
		/// </summary>
		/// <remarks>
		/// Index 0 is the legacy track.
		/// </remarks>
		public int DeviceTrackIndex { get; set; }

		/// <summary>
		/// Gets or sets the thumbnail.
		/// </summary>
		public string Thumbnail
		{
			get { return this.m_thumbnail; }
			set { this.m_thumbnail = value; }
		}

		/// <summary>
		/// Gets or sets the drawing.
		/// </summary>
		public Drawing Drawing
		{
			get
			{
				return this.m_drawing;
			}
			set
			{
				if (value != null)
				{
					// A drawing may have only one owner; passing one that already has a parent
					// throws instead of moving it.
					if (value.Parent != null)
					{
						throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
					}
					value.SetParent(this);
				}

				// The old drawing is detached so it no longer points back at this property.
				if (this.m_drawing != null)
				{
					this.m_drawing.SetParent(null);
				}
				this.m_drawing = value;
			}
		}

		/// <summary>
		/// Gets the parent.
		/// </summary>
		public IParentHood Parent
		{
			get
			{
				return this.m_parent;
			}
		}

		/// <summary>
		/// Sets the parent.
		/// </summary>
		/// <param name="parent">The parent</param>
		public void SetParent(IParentHood parent)
		{
			this.m_parent = parent;
		}

		#region XML Serialization

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(DeviceTrackProperty.TOP_ELEMENT_NAME);
			this.WriteXmlAsEmbedded(writer);
			writer.WriteEndElement();
		}

		internal void WriteXmlAsEmbedded(XmlWriter writer)
		{
			this.ExtendedWriteXmlAsEmbedded(writer, false);			
		}

		internal void ExtendedWriteXmlAsEmbedded(XmlWriter writer, bool fullSave)
		{
			writer.WriteStartElement("i");
			// The index element is always written, even when it still holds the default -1.
			writer.WriteValue(this.DeviceTrackIndex);
			writer.WriteEndElement();

			// A null thumbnail writes no "t" element at all, and reading it back then gives an
			// empty string.
			if (m_thumbnail != null) { writer.WriteElementString("t", m_thumbnail); }
			if (m_drawing != null)
			{
				writer.WriteStartElement("d");
				m_drawing.ExtendedWriteXmlAsEmbedded(writer, fullSave);
				writer.WriteEndElement();
			}

			if (fullSave)
			{
				// Allow derived members to write themselves
				DerivedWriteXmlAsEmbedded(writer);
			}
		}

		/// <summary>
		/// Deserialize the member from XML.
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
			// Consumes an extra outer element before the "dtp" wrapper, so this method expects one
			// more level of wrapping than WriteXml produces.
			xmlReader.ReadStartElement();
            if (!xmlReader.IsStartElement(DeviceTrackProperty.TOP_ELEMENT_NAME))
			{
				throw new XmlException(String.Format("Expected element missing: {0} element expected", DeviceTrackProperty.TOP_ELEMENT_NAME));
			}
			xmlReader.ReadStartElement(DeviceTrackProperty.TOP_ELEMENT_NAME);
			this.ReadXmlAsEmbedded(xmlReader);
			xmlReader.ReadEndElement();
            xmlReader.ReadEndElement();
		}

		internal void ReadXmlAsEmbedded(XmlReader xmlReader)
		{
			this.ExtendedReadXmlAsEmbedded(xmlReader, false);
		}

        internal void ExtendedReadXmlAsEmbedded(XmlReader xmlReader, bool fullRead)
        {
            // Resets the index to -1, the thumbnail to empty and the drawing to null, so fields
            // missing from the XML do not keep old values.
            this.InitializeMembers();
            // Child elements may come in any order; each branch continues the loop after consuming
            // exactly one element.
            while (true)
            {
                if (xmlReader.IsStartElement("t"))
                {
                    this.m_thumbnail = xmlReader.ReadElementContentAsString();
                    continue;
                }
                if (xmlReader.IsStartElement("i"))
                {
                    this.DeviceTrackIndex = xmlReader.ReadElementContentAsInt();
                    continue;
                }
                if (xmlReader.IsStartElement("d"))
                {
                    // IsEmptyElement must be read before ReadStartElement moves the reader; an
                    // empty "<d/>" has no end tag to read.
                    bool isEmpty = xmlReader.IsEmptyElement;
                    xmlReader.ReadStartElement("d");
                    if (!isEmpty)
                    {
                        this.m_drawing = this.m_factory.CreateDrawing();
                        // The drawing is assigned to the field directly, so its parent has to be
                        // set here by hand.
                        this.m_drawing.SetParent(this);
                        this.m_drawing.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);
                        xmlReader.ReadEndElement();
                    }
                    continue;
                }
                bool validElementType = false;
                if (fullRead)
                {
                    // Only a full read lets a derived class claim the element; it must return true
                    // only when it consumed something.
                    validElementType = this.DerivedReadXmlAsEmbedded(xmlReader);
                }
                if (!validElementType)
                {
                    // An unknown element is skipped; the loop ends at the first node that is not a
                    // start element, normally the parent's end tag.
                    if (!xmlReader.IsStartElement())
                    {
                        break;
                    }
                    xmlReader.Skip();
                }
            }
        }
        #endregion // XML Serialization

        #region Visitor Pattern 
        public void Accept(ILocalVisitor localToAssemblyVisitor)
		{
			// The property itself is visited before its drawing.
			localToAssemblyVisitor.VisitDeviceTrackProperty(this);
			if (m_drawing != null)
			{
				m_drawing.Accept(localToAssemblyVisitor);
			}
		}
		#endregion // Visitor Pattern 

		#region Serialized Attributes & Members 
		private const string TOP_ELEMENT_NAME = "dtp";
		private const string DRAWING_PROP_ELEMENT_NAME = "d";
		private const string THUMBNAIL_ELEM_NAME = "t";
		private const string DEVICETRACK_INDEX_ELEM_NAME = "i";

		#region Data
		private Drawing m_drawing = null;
		private string m_thumbnail;
		#endregion // Data
		#endregion // Serialized Attributes & Members

		#region Dependency Attributes & Members
		/// <summary>
		/// Device track property element factory.
		/// </summary>
		private IElementFactory m_factory = null;
		#endregion // Dependency Attributes & Members

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		protected internal DeviceTrackProperty(IElementFactory factory)
		{
			if (factory == null) { throw new ArgumentNullException(); }
			this.m_factory = factory;
			// Every instance starts with index -1 and an empty thumbnail, the same state a read
			// begins from.
			InitializeMembers();
		}
		#endregion // Constructor

		#region Protected 
		/// <summary>
		/// Gets the element factory.
		/// </summary>
		protected IElementFactory ElementFactory
		{
			get
			{
				return m_factory;
			}
		}

		/// <summary>
		/// Derived members must implement this method to copy their members to the target.
		/// </summary>
		/// <param name="target"></param>
		protected virtual void DerivedDeepCopyTo(DeviceTrackProperty target) { }

		protected virtual bool DerivedReadXmlAsEmbedded(XmlReader xmlReader) { return false; }
		protected virtual void DerivedWriteXmlAsEmbedded(XmlWriter writer) { }
		#endregion // Protected

		#region Implementation

		#region Member data 
		private IParentHood m_parent = null;
		#endregion // Member data

		private void InitializeMembers()
		{
			if (m_factory == null)
			{
				// Reached only if InitializeMembers runs before the factory is set; the
				// constructor always sets it first.
				throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_FACTORY_NOT_SET);
			}
			this.m_drawing = null;
			this.DeviceTrackIndex = -1;
			this.m_thumbnail = String.Empty;
		}
		#endregion // Implementation
	} // DeviceTrackProperty
} // Renmevik.Library.Base
