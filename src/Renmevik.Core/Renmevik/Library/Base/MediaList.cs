using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.IO;

namespace Renmevik.Library.Base
{
	/// <summary>
	///   Represents a list of media.
	/// </summary>
	public class MediaList : ListWithOwnership<Media>, IParentHood, ILocalVisitable
	{
		#region Standard Lifetime
		/// <summary>
		///   Builds an object with a <see cref="DefaultFactory"/> instance.
		/// </summary>
		public MediaList()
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
		protected internal MediaList(IElementFactory factory)
		{
			if (factory == null) {
				throw new ArgumentNullException();
			}

			this.m_factory = factory;
		}
		#endregion

		#region Public members

		/// <summary>
		///  Copies media list
		/// </summary>
		/// <param name="target">target list</param>
		/// <returns>media mapper</returns>
		/// <remarks>
		///   If target is a parent of children, the children's parent are set accordingly.</remarks>
		public MediaMapper DeepCopyTo(MediaList target)
		{
			MediaMapper map = new MediaMapper();
			// The target is cleared before copying. Clearing can throw if ListWithOwnership
			// detaches items through Media.SetParent(null) and a scene of the target's document
			// still uses one of them.
			target.Clear();

			foreach (Media mediaOrign in this)
			{
				Media mediaDest = target.m_factory.CreateMedia();
				// Each new media is added before the deep copy, so its parent is already the
				// target list during the copy.
				target.Add(mediaDest);

				mediaOrign.DeepCopyTo(mediaDest);

				// The mapper pairs each source media with its copy. Callers use it to redirect
				// references, for example from scenes, to the copied media.
				map.Add(mediaOrign, mediaDest);
			}

			DerivedDeepCopyTo(target); 

			return map;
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
			// Every media is visited before the list's own extension, but the list itself is never
			// passed to the visitor.
			foreach (Media media in this) {
				media.Accept(localToAssemblyVisitor);
			}

			DerivedAccept(localToAssemblyVisitor);
		}

		#endregion

		#region Implementation of IXmlSerializable
		private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
		internal const string TOP_ELEMENT_NAME = "ml";	// access level used by ReadTxmlDocument.cs
		internal const string XSD_TYPE_NAME = "ml";
		private const string ITEM_ELEMENT_NAME = "m";
		internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='ml'><xs:sequence><xs:element minOccurs='0' maxOccurs='unbounded' name='m' nillable='true' type='tns:m' /></xs:sequence></xs:complexType>";
		private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='ml'><xs:sequence><xs:element minOccurs='0' maxOccurs='unbounded' name='m' nillable='true' type='tns:m' /></xs:sequence></xs:complexType><xs:element name='ml' nillable='true' type='tns:ml' /></xs:schema>";
		/// <summary>
		/// Add the schema for MediaList and all referenced complex types to XmlSchemaSet.
		/// </summary>
		/// <param name="schemaSet">schemaSet</param>
		/// <returns>Qualified name of the MediaList type representing its element</returns>
		public static XmlQualifiedName GetSchema(XmlSchemaSet schemaSet)
		{
			XmlSchema xsMediaList = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);

			schemaSet.XmlResolver = new XmlUrlResolver();
			schemaSet.Add(xsMediaList);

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
			if (!xmlReader.IsStartElement(XSD_TYPE_NAME)) {
				throw new XmlException(
					String.Format("Expected element missing: {0} element expected", XSD_TYPE_NAME));
			}
			bool isEmpty = xmlReader.IsEmptyElement;
			xmlReader.ReadStartElement(XSD_TYPE_NAME);
			if (isEmpty) {
				this.Clear();
				return;
			}

			ReadXmlAsEmbedded(xmlReader);

			xmlReader.ReadEndElement();
		}

		internal void WriteXmlAsEmbedded(XmlWriter writer)
		{
			ExtendedWriteXmlAsEmbedded(writer, false);
		}

		/// <summary>
		/// Items are written in list order, and each 'm' carries the fullSave flag. Derived list
		/// content follows the last item.
		/// </summary>
		internal void ExtendedWriteXmlAsEmbedded(XmlWriter writer, bool fullSave)
		{
			foreach (Media item in this) {
				writer.WriteStartElement(ITEM_ELEMENT_NAME);

				item.ExtendedWriteXmlAsEmbedded(writer, fullSave);

				writer.WriteEndElement();
			}
			if (fullSave) {
				DerivedWriteXmlAsEmbedded(writer);
			}
		}

		internal void ReadXmlAsEmbedded(XmlReader xmlReader)
		{
			ExtendedReadXmlAsEmbedded(xmlReader, false);
		}

		internal void ExtendedReadXmlAsEmbedded(XmlReader xmlReader, bool fullRead)
		{
			// Clearing first makes reading replace the whole list, and it can throw for the same
			// reason as a clear in DeepCopyTo.
			this.Clear();

			// Reading stops at the first element that is not 'm', so any list-level derived
			// content must come after all items.
			while (xmlReader.IsStartElement(ITEM_ELEMENT_NAME)) {
				// m
				xmlReader.ReadStartElement(ITEM_ELEMENT_NAME);

				Media media = m_factory.CreateMedia();

				media.ExtendedReadXmlAsEmbedded(xmlReader, fullRead);

				xmlReader.ReadEndElement();

				// The media is added only after it is fully read, so an exception while reading
				// leaves it out of the list.
				this.Add(media);
			}
			if (fullRead) {
				DerivedReadXmlAsEmbedded(xmlReader);
			}
		}
		#endregion

		#region Extending Copy Support
		/// <summary>
		/// Derived classes can override DerivedDeepCopyTo to perform the derived part of the deep copy
		/// </summary>
		/// <param name="target"></param>
		protected virtual void DerivedDeepCopyTo(MediaList target)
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


		private IElementFactory m_factory;
	}
}
