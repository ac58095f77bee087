using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;

namespace Renmevik.Library.Base
{
	/// <summary>
	///   Represents media (inherits all members from MediaInfo plus adding the rest)
	/// </summary>
	public class Media : MediaInfo, ILocalVisitable, IOwnership, IParentHood
	{
		#region Constants


		/// <summary>
		/// If <see cref="StartRecTimestampUTC"/> is not defined this is the default timestamp value applied
		/// </summary>
		public static readonly DateTime UNDEFINED_START_REC_TIMESTAMP = DateTime.MinValue;
		#endregion

		#region Public members
		/// <summary>
		/// start rec timestamp UTC
		/// </summary>
		public DateTime StartRecTimestampUTC { get; set; }

		/// <summary>
		/// Creates a deep copy of this object.
		/// </summary>
		/// <param name="target">The target object that will be filled with the copy of this object.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="target"/> is 
		///   <see langword="null"/>.</exception>
		/// <remarks>
		///   If target is a parent of children, the children's parent are set accordingly.</remarks>
		public void DeepCopyTo(Media target)
		{
			// A null target throws before anything is copied, so a failed call leaves the target
			// unchanged.
			if (target == null) {
				throw new ArgumentNullException();
			}

			// copy all stuff which is above in the inheritance hierarchy
			base.DeepCopyTo(target);

			// actually copy our own members
			target.StartRecTimestampUTC = this.StartRecTimestampUTC;

			// A null keyword list on the source clears the target's list. The old list is detached
			// from the target through the Keywords setter.
			if (this.Keywords == null) {
				target.Keywords = null; 
			} else {
				if (target.Keywords == null) {
					// The list is built with the target's own factory and attached through the
					// setter, so it is owned by the target and the copy below fills that list.
					target.Keywords = target.m_factory.CreateKeywordList();
				}
				// The keyword list is copied item by item, so the target never shares a list
				// instance with this media.
				this.m_keywords.DeepCopyTo(target.m_keywords);
			}
	   
			// The video properties follow the same rule as the keywords: null clears them, and
			// otherwise a list owned by the target is reused or created and then filled.
			if (this.VideoProperties == null) {
				target.VideoProperties = null;
			} else {
				if (target.VideoProperties == null) {
						target.VideoProperties = target.m_factory.CreateMediaProperties();
				}
				this.VideoProperties.DeepCopyTo(target.VideoProperties);
			}

			// end - copy our members 

			DerivedDeepCopyTo(target);
		}

		#endregion

		
		#region Media object model
		/// <summary>
		///    Keywords (inside a media) 
		/// </summary>
		/// <exception cref="LibraryCoreBaseException"/>
		/// <remarks>
		///   <see cref="Keywords"/> can be set to <see langword="null"/>.
		/// </remarks>
		public KeywordList Keywords
		{
			get
			{
				return this.m_keywords;
			}
			set
			{
				// The new value is checked and attached before the old one is detached. A value
				// owned elsewhere throws, and the current keywords then stay untouched.
				if (value != null) {
					if (value.Parent != null) {
						throw new LibraryCoreBaseException( LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
					}
					value.SetParent(this);
				}

				// Detaching the old list leaves it free to be assigned to another media. Assigning
				// the same instance twice throws, because its parent is already this media.
				if (this.m_keywords != null) {
						this.m_keywords.SetParent(null);
				}

				this.m_keywords = value;
			}
		}
		
		/// <summary>
		///   Media properties for a media.
		/// </summary>
		/// <exception cref="LibraryCoreBaseException">If you attempt to set an instance of another object as the Media properties</exception>
		/// <remarks>
		///   <see cref="VideoProperties"/> can be set to <see langword="null"/> as they are optional</remarks>
		public MediaProperties VideoProperties
		{
			get
			{
				return this.m_mediaProperties;
			}
			set
			{
				// This uses the same ownership rule as Keywords. An instance with any parent is
				// refused, including one already owned by this media.
				if (value != null) {
					if (value.Parent != null) {
						throw new LibraryCoreBaseException( LibraryCoreBaseException.ErrorCodes.ERR_INSTANCE_ALREADY_OWNED);
					}
					value.SetParent(this);
				}

				if (this.m_mediaProperties != null) {
						this.m_mediaProperties.SetParent(null);
				}

				this.m_mediaProperties = value;
			}
		}
		#endregion



		#region Implementation of IParentHood

		///<summary>
		/// Find the first DeviceTrack using this media
		///</summary>
		///<returns>The DeviceTrack</returns>
		public DeviceTrack FindFirstDeviceTrackUsing()
		{
			// This returns null for a media that is not in a list, or whose list has no document.
			// Such a media cannot be used by any scene.
			if (this.Parent == null || !(this.Parent is MediaList))
				return null;

			MediaList ml = this.Parent as MediaList;

			if (ml.Parent == null )
				return null;
		
			// The cast assumes that the parent of a media list is always a Document. A list with
			// any other parent throws InvalidCastException here.
			return ((Document) ml.Parent).Scenes.FindFirstDeviceTrackUsing(this);
		}

		/// <summary>
		///   Set a explicit parent to this object. This method needs not be called tor normal user code as the method
		///   <see cref="MediaList.Add"/> sets the owner / parent property on its items.
		/// </summary>
		/// <param name="parent">The new parent.</param>
		public void SetParent(IParentHood parent)
		{
			// Only detaching is guarded. Setting a non-null parent always succeeds, even when the
			// media already has a parent.
			if (parent == null) {
				if (this.m_parent != null) {
					// The document owning the media list, if any
					Document document = this.m_parent.Parent as Document;

					// the media may only be removed when no scene of the document uses it
					if ((document != null) && (document.Scenes.LocateFirstMediaUse(this) != null)) {
						// The parent stays unchanged when this throws, so a media used by a scene
						// of its document remains in its list.
						throw new LibraryCoreBaseException( LibraryCoreBaseException.ErrorCodes.ERR_MEDIA_IS_REFERENCED);
					}
				}
			}

			this.m_parent = parent;
		}

		/// <summary>
		/// Returns a reference to the parent or a null reference.
		/// </summary>
		public IParentHood Parent
		{
			get
			{
				return this.m_parent;
			}
		}
		#endregion

		#region Implementation of ILocalVisitable
		/// <summary>
		///   Part of the internal interface: This interface is used to give a class full access to the internals.
		///   This method simply lets the visitor do its job - which is in this case the <see cref="Visit"/> 
		///   function.
		/// </summary>
		/// <param name="localToAssemblyVisitor"></param>
		/// <remarks>
		///   These methods are called the <b>Accept-</b> methods.
		///   <para>
		///     To be more specific, this method calls the <see cref="Visit"/> method of the given visitor with 
		///     <see langword="this"/> as parameter.
		///   </para>
		///   <para>
		///     See the base for documentation about the visitor framework.
		///   </para>
		/// </remarks>
		public void Accept(ILocalVisitor localToAssemblyVisitor)
		{
			// The media itself is visited first, then the derived extension. Its keywords and
			// properties are not visited from here.
			localToAssemblyVisitor.VisitMedia(this);
			DerivedAccept(localToAssemblyVisitor);
		}
		#endregion

		#region Implementation of IXmlSerializable
		private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
		internal const string TOP_ELEMENT_NAME = "m";	// access level used by ReadTxmlDocument.cs
		internal const string XSD_TYPE_NAME = "m";
		private const string KEYWORDS_ELEMENT_NAME = "k";
		private const string MEDIAPROPERTIES_ELEMENT_NAME = "mp";
		private const string STARTRECTSUTC_ELEMENT_NAME = "rt";

		/// <summary>
		/// The schema core omits the 'rt' timestamp element that WriteXml emits. A document with a
		/// timestamp therefore does not validate against this schema.
		/// </summary>
		internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='m'><xs:complexContent mixed='false'><xs:extension base='tns:mi'><xs:sequence><xs:element minOccurs='0' name='k' nillable='true' type='tns:kl'/><xs:element minOccurs='0' name='mp' nillable='true' type='tns:mp'/></xs:sequence></xs:extension></xs:complexContent></xs:complexType>";
		private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='mi'><xs:sequence><xs:element minOccurs='0' name='ur' nillable='true' type='xs:string' /><xs:element name='th' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='pr' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='pd' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='of' nillable='true' type='xs:string' /><xs:element minOccurs='0' name='lo' nillable='true' type='xs:string' /></xs:sequence></xs:complexType><xs:complexType name='m'><xs:complexContent mixed='false'><xs:extension base='tns:mi'><xs:sequence><xs:element minOccurs='0' name='k' nillable='true' type='tns:kl'/><xs:element minOccurs='0' name='mp' nillable='true' type='tns:mp'/></xs:sequence></xs:extension></xs:complexContent></xs:complexType><xs:element name='m' nillable='true' type='tns:m' /></xs:schema>";
		/// <summary>
		/// Add the schema for Media and all referenced complex types to XmlSchemaSet.
		/// </summary>
		/// <param name="schemaSet">schemaSet</param>
		/// <returns>Qualified name of the Media type representing its element</returns>
		public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
		{
			// The schema is parsed again on every call. Adding it to a set that already holds this
			// target namespace can raise duplicate type errors.
			XmlSchema xsMedia = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);

			schemaSet.XmlResolver = new XmlUrlResolver();
			schemaSet.Add(xsMedia);

			return new XmlQualifiedName(XSD_TYPE_NAME, NAMESPACE);
		}
 
		/// <summary>
		/// IXmlSerializable write xml method
		/// </summary>
		/// <param name="writer">writer</param>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(XSD_TYPE_NAME);

			this.WriteXmlAsEmbedded(writer);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Method from IXmlSerializable interface - intentionally not implemented here (see GetSchema instead)
		/// </summary>
		public XmlSchema GetSchema()
		{
			throw new System.NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
		}

		/// <summary>
		/// IXmlSerializable read xml method
		/// </summary>
		/// <param name="xmlReader">xml reader</param>
		public void ReadXml(XmlReader xmlReader)
		{
			// The element name check ignores namespaces, so 'm' in any namespace is accepted.
			if (!xmlReader.IsStartElement(XSD_TYPE_NAME)) {
				throw new XmlException(
					String.Format("Expected element missing: {0} element expected", XSD_TYPE_NAME));
			}
			xmlReader.ReadStartElement(XSD_TYPE_NAME);

			ReadXmlAsEmbedded(xmlReader);

			xmlReader.ReadEndElement();
		}
  
		internal void WriteXmlAsEmbedded(XmlWriter writer)
		{
			ExtendedWriteXmlAsEmbedded(writer, false);
		}

		internal void ExtendedWriteXmlAsEmbedded(XmlWriter writer, bool fullSave)
		{
			base.WriteXmlAsEmbedded(writer);

			// A timestamp equal to DateTime.MinValue is treated as unset and is not written.
			// Reading a file without 'rt' gives MinValue again.
			if (StartRecTimestampUTC != UNDEFINED_START_REC_TIMESTAMP)
			{
				writer.WriteStartElement(STARTRECTSUTC_ELEMENT_NAME);
				writer.WriteValue(StartRecTimestampUTC);
				writer.WriteEndElement();
			}

			if (this.m_keywords != null) {
				writer.WriteStartElement(KEYWORDS_ELEMENT_NAME);

				this.m_keywords.WriteXmlAsEmbedded(writer);

				writer.WriteEndElement();
			}
	  
			if (this.m_mediaProperties != null) {
				writer.WriteStartElement(MEDIAPROPERTIES_ELEMENT_NAME);

				this.VideoProperties.WriteXmlAsEmbedded(writer);

				writer.WriteEndElement();
			}

			// Derived content is written only on a full save. A plain WriteXml always omits it.
			if (fullSave){
				DerivedWriteXmlAsEmbedded(writer);
			}
		}

		internal void ReadXmlAsEmbedded(XmlReader xmlReader)
		{
			ExtendedReadXmlAsEmbedded(xmlReader, false);
		}

		internal void ExtendedReadXmlAsEmbedded(XmlReader xmlReader, bool fullRead)
		{
			// Reading resets all members first, so elements absent from the XML leave defaults
			// rather than earlier values.
			this.InitializeMembers();

			base.ReadXmlAsEmbedded(xmlReader);

			// The child elements are accepted in any order and any number of times, and the last
			// occurrence wins. An empty 'k' or 'mp' leaves the member null.
			while (true){
				if (xmlReader.IsStartElement(KEYWORDS_ELEMENT_NAME)) {
					bool isEmpty = xmlReader.IsEmptyElement;

					xmlReader.ReadStartElement(KEYWORDS_ELEMENT_NAME);

					if (!isEmpty) {   // empty has no keywords to read
						// The keyword list is assigned straight to the field, not through the
						// setter. The previous list was already dropped by InitializeMembers and
						// is not detached again.
						this.m_keywords = m_factory.CreateKeywordList();
						this.m_keywords.SetParent(this);
						this.m_keywords.ReadXmlAsEmbedded(xmlReader);

						xmlReader.ReadEndElement();
					}
				} else if (xmlReader.IsStartElement(MEDIAPROPERTIES_ELEMENT_NAME)) {
					bool isEmpty = xmlReader.IsEmptyElement;

					xmlReader.ReadStartElement(MEDIAPROPERTIES_ELEMENT_NAME);

					if (!isEmpty) {
						this.m_mediaProperties = m_factory.CreateMediaProperties();
						this.m_mediaProperties.SetParent(this);
						this.m_mediaProperties.ReadXmlAsEmbedded(xmlReader);

						xmlReader.ReadEndElement();
					}
				}
				else if (xmlReader.IsStartElement(STARTRECTSUTC_ELEMENT_NAME))
				{
					xmlReader.ReadStartElement(STARTRECTSUTC_ELEMENT_NAME);
					// The timestamp is read as xs:dateTime. Malformed text throws a
					// FormatException from the reader.
					this.StartRecTimestampUTC = xmlReader.ReadContentAsDateTime();
					xmlReader.ReadEndElement();
				} else {
					// On a full read, derived classes get the first chance at any unknown element.
					// Unclaimed elements are skipped, and the loop ends at the first end tag.
					if (fullRead){
						if (!DerivedReadXmlAsEmbedded(xmlReader)){
							if (xmlReader.IsStartElement()){
								xmlReader.Skip();
							} else {
								break;
							}
						}
					} else {
						if (xmlReader.IsStartElement()){
							xmlReader.Skip();
						} else {
							break;
						}
					}
				}
			}
		}
		#endregion
 

		#region Standard Lifetime
		/// <summary>
		///   Builds an object with a <see cref="DefaultFactory"/> instance.
		/// </summary>
		public Media()
			: this(DefaultFactory.Instance)
		{
		}
		#endregion

		#region Parameterized Lifetime
		/// <summary>
		///   Builds an object with a specified factory.
		/// </summary>
		/// <param name="factory">the factory used to build this object.</param>
		/// <exception cref="ArgumentNullException">If <paramref name="factory"/> is 
		///   <see langword="null"/>.</exception>
		protected internal Media(IElementFactory factory)
		{
			// The factory is required because the later reads and deep copies create child objects
			// through it.
			if (factory == null) {
				throw new ArgumentNullException();
			}

			this.m_factory = factory;
			InitializeMembers();
		}
		#endregion

		#region Internal methods
		#region Extending Copy Support
		/// <summary>
		/// Derived classes can override DerivedDeepCopyTo to perform the derived part of the deep copy
		/// </summary>
		/// <param name="target"></param>
		protected virtual void DerivedDeepCopyTo(Media target) 
		{
		}
		#endregion

		#region Extending Serialization Support
		/// <summary>
		/// Derived classes can override DerivedWriteXmlAsEmbedded to perform the derived part of serialization
		/// </summary>
		/// <param name="writer"></param>
		protected virtual void DerivedWriteXmlAsEmbedded(XmlWriter writer)
		{
		}

		/// <summary>
		/// Derived classes can override DerivedReadXmlAsEmbedded to perform the derived part of serialization
		/// Return true if an element was read by the derived classes
		/// </summary>
		/// <param name="xmlReader"></param>
		/// <returns>Return true if derived reader has read an element handled by it</returns>
		protected virtual bool DerivedReadXmlAsEmbedded(XmlReader xmlReader)
		{
			// The default returns false so that the caller skips unknown elements.
			return false;
		}
		#endregion

		#region Extending Vistor Support
		/// <summary>
		/// Derived classes can override DerivedAccept to extend the visitor
		/// </summary>
		/// <param name="localToAssemblyVisitor"></param>
		protected virtual void DerivedAccept(ILocalVisitor localToAssemblyVisitor)
		{
		}
		#endregion
		#endregion


		#region Initialization
		private void InitializeMembers()
		{
			// This guards against running before the factory is set. The base reset runs first so
			// that all levels are reset together.
			if (m_factory == null) {
				throw new ArgumentNullException();
			}
			base.InitializeMembers();
			
			this.m_keywords = null;
			this.m_mediaProperties = null;
			// The reset value is the sentinel that suppresses writing the 'rt' element.
			this.StartRecTimestampUTC = UNDEFINED_START_REC_TIMESTAMP;
		}
		#endregion

		#region Data Members

		private KeywordList m_keywords = null; // Local metadata.
		private MediaProperties m_mediaProperties = null;
		private IElementFactory m_factory;

		private IParentHood m_parent = null;
		#endregion

	}
}
