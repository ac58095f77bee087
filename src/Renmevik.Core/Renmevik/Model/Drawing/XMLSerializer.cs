/*
 * Converts a drawing document to and from XML, and also a drawing document bundled with its data
 * sources. The static XMLReader and XMLWriter classes create the XmlReader or XmlWriter and handle
 * the outer root element, then pass the body to XMLDeserializer or XMLSerializer. XMLSerializer
 * writes each model object as a chain of nested elements, one level per base interface, with short
 * tag names taken from XMLClassNames and XMLPropertyNames. Temporary, session-only properties are
 * written only when the serializer is built with writeTemporaryProperties set. Child node types
 * that cannot be written either raise an exception or are dropped without output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;

using System.Xml.Serialization;

#region Model.Drawing

namespace Renmevik.Model.Drawing
{
	#region XMLReader + XMLWriter

	/// <summary>
	/// Each entry point reads one outer element whose name matches the expected root tag. If the
	/// first element has any other name, nothing is deserialized, and no exception is thrown for
	/// that case.
	/// </summary>
	public static class XMLReader
	{
		/// <summary>
		/// Fills an existing document in place. When the file's root element is not a
		/// DrawingDocument element, the document is left unchanged.
		/// </summary>
		public static void ReadFromFile(this IDocument drawingDocument, string path)
		{
			using (XmlReader reader = XmlReader.Create(path))
			{
				// IsStartElement first skips the XML declaration and whitespace, so this test
				// looks at the first real element.
				if (reader.IsStartElement(XMLClassNames.DrawingDocument))
				{
					XMLDeserializer deserializer = new XMLDeserializer(reader);
					// ReadStartElement consumes the outer tag, so the deserializer starts on the
					// first child element inside it.
					reader.ReadStartElement();
					deserializer.Read(drawingDocument);
					// ReadEndElement requires the deserializer to stop exactly at the closing root
					// tag; if it reads too far or not far enough, the reader throws here.
					reader.ReadEndElement();
				}
				reader.Close();
			}
		}

		/// <summary>
		/// String counterpart of ReadFromFile. It accepts the fragment that WriteToString produces,
		/// because that fragment has a single root element.
		/// </summary>
		public static void ReadFromString(this IDocument drawingDocument, string xmlString)
		{
			using (TextReader textReader = new StringReader(xmlString))
			{
				using (XmlReader reader = XmlReader.Create(textReader))
				{
					if (reader.IsStartElement(XMLClassNames.DrawingDocument))
					{
						XMLDeserializer deserializer = new XMLDeserializer(reader);
						reader.ReadStartElement();
						deserializer.Read(drawingDocument);
						reader.ReadEndElement();
					}
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Unlike ReadFromString, this builds a new Document and returns null when the string's
		/// root element is not DrawingDocument.
		/// </summary>
		public static IDocument ReadDrawingDocumentFromString(string xmlString)
		{
			IDocument drawingDocument = null;

			using (TextReader textReader = new StringReader(xmlString))
			{
				using (XmlReader reader = XmlReader.Create(textReader))
				{
					if (reader.IsStartElement(XMLClassNames.DrawingDocument))
					{
						// The document is created only after the root check passes, so a caller
						// can use a null result to spot input in the wrong format.
						drawingDocument = new Document();
						XMLDeserializer deserializer = new XMLDeserializer(reader);
						reader.ReadStartElement();
						deserializer.Read(drawingDocument);
						reader.ReadEndElement();
					}
					reader.Close();
				}
			}

			return drawingDocument;
		}

		/// <summary>
		/// Reads the combined format written by
		/// XMLWriter.WriteToString(DrawingDocumentWithDataSourceList). It returns null when the
		/// root element does not match that format.
		/// </summary>
		public static DrawingDocumentWithDataSourceList ReadDrawingDocumentWithDataSourceListFromString(string xmlString)
		{
			DrawingDocumentWithDataSourceList ddwdsl = null;

			using (TextReader textReader = new StringReader(xmlString))
			{
				using (XmlReader reader = XmlReader.Create(textReader))
				{
					if (reader.IsStartElement(XMLClassNames.DrawingDocumentWithDataSourceList))
					{
						ddwdsl = new DrawingDocumentWithDataSourceList();
						XMLDeserializer deserializer = new XMLDeserializer(reader);
						reader.ReadStartElement();
						deserializer.Read(ddwdsl);
						reader.ReadEndElement();
					}
					reader.Close();
				}
			}

			return ddwdsl;
		}
	}

	/// <summary>
	/// Every writer opens the outer root element, lets XMLSerializer fill it, and then closes it.
	/// The output shapes differ only in their XmlWriterSettings.
	/// </summary>
	public static class XMLWriter
	{
		public static void WriteToFile(this IDocument drawingDocument, string path)
		{
			// Output for files and streams is indented with two spaces and keeps the XML
			// declaration.
			XmlWriterSettings settings = new XmlWriterSettings
			{
				Indent = true,
				IndentChars = "  ",
				NewLineOnAttributes = true
			};

			using (XmlWriter writer = XmlWriter.Create(path, settings))
			{
				WriteToXmlWriter(drawingDocument, writer);
				writer.Close();
			}
		}

		public static void WriteToStream(this IDocument drawingDocument, Stream stream)
		{
			XmlWriterSettings settings = new XmlWriterSettings
			{
				Indent = true,
				IndentChars = "  ",
				NewLineOnAttributes = true
			};

			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				WriteToXmlWriter(drawingDocument, writer);
				writer.Close();
			}
		}

		/// <summary>
		/// Produces a compact fragment with no indentation and no XML declaration, so the string
		/// can be embedded or passed to ReadFromString.
		/// </summary>
		public static string WriteToString(this IDocument drawingDocument)
		{
			XmlWriterSettings settings = new XmlWriterSettings
			{
				ConformanceLevel = ConformanceLevel.Fragment,
				OmitXmlDeclaration = true
			};

			StringBuilder builder = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(builder, settings))
			{
				WriteToXmlWriter(drawingDocument, writer);
				writer.Close();
			}

			return builder.ToString();
		}

		/// <summary>
		/// Writes the same wrapper element that the readers check for. The document body goes
		/// inside it as a group element followed by the view box.
		/// </summary>
		public static void WriteToXmlWriter(this IDocument drawingDocument, XmlWriter writer)
		{
			writer.WriteStartElement(XMLClassNames.DrawingDocument);
			XMLSerializer serializer = new XMLSerializer(writer);
			serializer.Write(drawingDocument);
			// WriteFullEndElement always writes an explicit closing tag, even when no content was
			// written, so the element never collapses to a self-closing tag.
			writer.WriteFullEndElement();
		}

		/// <summary>
		/// Writes the bundled format. The drawing document and the data sources become separate
		/// child elements of one root, and unlike the other string writer this output is indented.
		/// </summary>
		public static string WriteToString(DrawingDocumentWithDataSourceList ddwdsl)
		{
			XmlWriterSettings settings = new XmlWriterSettings
			{
				ConformanceLevel = ConformanceLevel.Fragment,
				OmitXmlDeclaration = true,
				Indent = true,
				IndentChars = "  ",
				NewLineOnAttributes = true,
			};

			StringBuilder builder = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(builder, settings))
			{
				writer.WriteStartElement(XMLClassNames.DrawingDocumentWithDataSourceList);
				XMLSerializer serializer = new XMLSerializer(writer);
				serializer.Write(ddwdsl);
				writer.WriteFullEndElement();
				writer.Close();
			}

			return builder.ToString();
		}
	}
	#endregion

	#region XML Class and Property Names

	/// <summary>
	/// Tag names for element types. They are used both for the wrapper around a child node and for
	/// the nested element that holds a base interface's part. Changing a value breaks reading of
	/// data that was already written.
	/// </summary>
	public class XMLClassNames
	{
		// Base classes
		public const string ObjectBase = "ob";
		public const string Node = "node";
		public const string Shape = "shape";
		// DrawingDocument
		public const string DrawingDocument = "DrawingDocument";
		public const string Document = "drwdoc";
		public const string Group = "group";
		public const string Frame = "frame";
		// Storyboard
		public const string SectionNode = "sectionnode";
		public const string TransformableGroup = "tsfgroup";
		public const string Storyboard = "storyboard";
		public const string StoryboardItem = "sbitem";
		public const string SectionGroup = "sectiongroup";
		public const string LibraryItemNode = "libitem"; // obsolete
		// Shapes
		public const string SectorNode = "sector";
		public const string Line = "line";
		public const string Measure = "measure";
		public const string Angle = "angle";
		public const string Rectangle = "rect";
		public const string Ellipse = "elps";
		public const string Polyline = "poly";
		public const string DataGraph = "datagraph";
		// Media
		public const string VideoNode = "vid";
		public const string VideoItemNode = "videoitem";
		public const string LiveVideoNode = "live"; // obsolete
		public const string TextNode = "text";
		public const string ImageNode = "img";
		public const string DescriptionNode = "dscr";
		public const string KeywordNode = "kw";
		// DrawingDocumentWithDataSourceList
		public const string DrawingDocumentWithDataSourceList = "DrawingDocumentWithDataSourceList";
		public const string DataSource = "DataSource";
		// Proxy nodes
		public const string ProxyNode = "pxy";
		// Solidcolorbrush
		public const string SolidColorBrush = "scb";
		// DataGraph stuff
		public const string DataGraphChannel = "dgchannel";
	}

	/// <summary>
	/// Tag names for single properties. Radius and R share the string "r", and Description matches
	/// the DescriptionNode class tag. They only ever appear under different parent elements, so a
	/// reader must tell them apart by context.
	/// </summary>
	public class XMLPropertyNames
	{
		public const string Id = "id";
		public const string Name = "nm";
		public const string TempName = "tn";
		public const string Start = "stt";
		public const string End = "end";
		public const string Flags = "flg";
		public const string Opacity = "opc";
		public const string IsVisible = "vis";
		public const string IsSelected = "sel";
		public const string IsEnabled = "enb";
		public const string TempFlags = "tmpflg";
		public const string Children = "children";
		public const string ViewBox = "vb";
		public const string Description = "dscr";
		public const string ViewPort = "vp";
		public const string ClipViewPort = "cp";
		public const string Translation = "tl";
		public const string Rotation = "rt";
		public const string Scale = "sc";
		public const string LineAttribute = "lat";
		public const string FillAttribute = "fat";
		public const string LineAttributeData = "latd";
		public const string FillAttributeData = "fatd";
		public const string ReferenceId = "rfid";
		public const string DeviceTrackReferenceId = "dtid";
		public const string P0 = "p0";
		public const string P1 = "p1";
		public const string BeginArrowAttribute = "begar";
		public const string EndArrowAttribute = "endar";
		public const string IsReference = "isref";
		public const string Length = "len";
		public const string Unit = "unit";
		public const string Text = "txt";
		public const string Position = "pos";
		public const string TextBoxsize = "txbxsz";
		public const string Orientation = "or";
		public const string TextAttribute = "tat";
		public const string TextAttributeData = "tatd";
		public const string ResourceId = "rsrcid";
		public const string DescriptionId = "dscrid";
		public const string KeywordString = "kwstr";
		public const string P2 = "p2";
		public const string AngleType = "atyp";
		public const string RelativeArcRadius = "rar";
		public const string MaxArcRadius = "mar";
		public const string AngleTextPlacement = "atp";
		public const string Center = "c";
		public const string Radius = "r";
		public const string Points = "pts";
		public const string Channels = "channels";
		public const string Channel = "channel";
		public const string PastDuration = "pdur";
		public const string FutureDuration = "fdur";
		public const string Data = "data";
		public const string ChannelMinData = "min";
		public const string ChannelMaxData = "max";

		public const string SourceRect = "srcrct";
		public const string DestRect = "dstrct";
		public const string IsMedialess = "iml";
		public const string MediaPath = "mp";
		public const string PreviewPath = "pp";
		public const string PDPreviewPath = "pd";
		public const string CueIn = "ci";
		public const string CueOut = "co";
		public const string FrameRateNumerator = "frn";
		public const string FrameRateDenominator = "frd";
		public const string FrameType = "ftyp";
		public const string PixelAspectRatio = "par";
		public const string VideoOrientation = "vo";
		public const string Stroke = "strk";
		public const string StrokeThickness = "sthk";
		public const string FillBrush = "flbr";
		public const string ArrowType = "artp";
		public const string ArrowSize = "arsz";
		public const string ArrowRelativeHeadPosition = "arrhp";
		public const string FontFamily = "fam";
		public const string FontWeight = "wt";
		public const string Italic = "it";
		public const string Underline = "ul";
		public const string Size = "sz";
		public const string HorizontalAlignment = "ha";
		public const string VerticalAlignment = "va";
		public const string Color = "clr";
		public const string R = "r";
		public const string G = "g";
		public const string B = "b";
		public const string A = "a";

		// ddwdsl
		public const string DrawingDocument = "DrawingDocument";
		public const string DataSources = "DataSources";
		public const string DataSourceInfo = "DataSourceInfo";
		public const string DataSourceData = "DataSourceData";
	}
	#endregion

	#region XMLSerializer

	/// <summary>
	/// Adds model-specific overloads on top of the data-layer serializer. That base class provides
	/// m_writer, the two option flags, and the Write overloads for primitive values used here.
	/// </summary>
	public class XMLSerializer : Renmevik.Model.Data.XMLSerializer
	{
		/// <summary>
		/// The default configuration leaves out temporary properties and throws on unknown child
		/// node types, which suits persisted files.
		/// </summary>
		public XMLSerializer(XmlWriter writer)
			: base(writer, false, true) { }
		public XMLSerializer(XmlWriter writer, bool writeTemporaryProperties, bool throwExceptionForUnknownTypes)
			: base(writer, writeTemporaryProperties, throwExceptionForUnknownTypes) { }

		/// <summary>
		/// Id and Name are always written. TempName is written only in temporary mode, so a file
		/// read back does not restore it.
		/// </summary>
		public void Write(IObjectBase objectBase)
		{
			Write(XMLPropertyNames.Id, objectBase.Id);
			Write(XMLPropertyNames.Name, objectBase.Name);
			if (m_writeTemporaryProperties) // This should only resp. not to be written to files but other streams.
			{
				Write(XMLPropertyNames.TempName, objectBase.TempName);
			}
		}

		/// <summary>
		/// The IObjectBase part is nested under an "ob" element ahead of the node's own fields.
		/// Every derived Write uses this same pattern, so the element order must match what the
		/// deserializer expects.
		/// </summary>
		public void Write(INode node)
		{
			m_writer.WriteStartElement(XMLClassNames.ObjectBase);
			Write(node as IObjectBase);
			m_writer.WriteFullEndElement();

			Write(XMLPropertyNames.Start, node.Start);
			Write(XMLPropertyNames.End, node.End);
			// Enum values are written as their integer value, so renumbering NodeFlags would
			// change the meaning of existing files.
			Write(XMLPropertyNames.Flags, (int)node.Flags);

			// Opacity goes inside its own element, so the base overload writes its content without
			// taking a property name.
			m_writer.WriteStartElement(XMLPropertyNames.Opacity);
			Write(node.Opacity);
			m_writer.WriteFullEndElement();

			// These are runtime UI states. In the default mode they are never written, so a
			// reloaded node gets whatever defaults its type gives it.
			if (m_writeTemporaryProperties) // This should only resp. not to be written to files but other streams.
			{
				Write(XMLPropertyNames.IsVisible, node.IsVisible);
				Write(XMLPropertyNames.IsSelected, node.IsSelected);
				Write(XMLPropertyNames.IsEnabled, node.IsEnabled);
				Write(XMLPropertyNames.TempFlags, (int)node.TempFlags);
			}
		}

		/// <summary>
		/// The four attribute blocks are optional, and each one is written only when it is not
		/// null. A reader must treat a missing element as null and must not expect an empty one.
		/// </summary>
		public void Write(IShape shape)
		{
			m_writer.WriteStartElement(XMLClassNames.Node);
			Write(shape as INode);
			m_writer.WriteFullEndElement();

			if (shape.LineAttribute != null)
			{
				m_writer.WriteStartElement(XMLPropertyNames.LineAttribute);
				Write(shape.LineAttribute);
				m_writer.WriteFullEndElement();
			}

			if (shape.FillAttribute != null)
			{
				m_writer.WriteStartElement(XMLPropertyNames.FillAttribute);
				Write(shape.FillAttribute);
				m_writer.WriteFullEndElement();
			}

			if (shape.LineAttributeData != null)
			{
				m_writer.WriteStartElement(XMLPropertyNames.LineAttributeData);
				WriteIData(shape.LineAttributeData);
				m_writer.WriteFullEndElement();
			}

			if (shape.FillAttributeData != null)
			{
				m_writer.WriteStartElement(XMLPropertyNames.FillAttributeData);
				WriteIData(shape.FillAttributeData);
				m_writer.WriteFullEndElement();
			}
		}

		/// <summary>
		/// A document is written as a group plus its view box. Whether it appears at the root or as
		/// a child, the group element comes first.
		/// </summary>
		public void Write(IDocument document)
		{
			m_writer.WriteStartElement(XMLClassNames.Group);
			Write(document as IGroup);
			m_writer.WriteFullEndElement();
			// This overload takes the value first and the name second, the reverse of the (name,
			// value) overloads used elsewhere.
			Write(document.ViewBox, XMLPropertyNames.ViewBox);
		}

		/// <summary>
		/// The frame's group part comes first, then the view port, the view box and the clip view
		/// port. Each is wrapped in its own property element in that fixed order.
		/// </summary>
		public void Write(IFrame frame)
		{
			m_writer.WriteStartElement(XMLClassNames.Group);
			Write(frame as IGroup);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.ViewPort);
			Write(frame.ViewPort);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.ViewBox);
			Write(frame.ViewBox);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.ClipViewPort);
			Write(frame.ClipViewPort);
			m_writer.WriteFullEndElement();
		}

		/// <summary>
		/// Translation, rotation and scale each get a wrapper element and are written after the
		/// group contents, children included.
		/// </summary>
		public void Write(ITransformableGroup transformableGroup)
		{
			m_writer.WriteStartElement(XMLClassNames.Group);
			Write(transformableGroup as IGroup);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.Translation);
			Write(transformableGroup.Translation);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.Rotation);
			Write(transformableGroup.Rotation);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.Scale);
			Write(transformableGroup.Scale);
			m_writer.WriteFullEndElement();
		}

		/// <summary>
		/// A storyboard adds nothing of its own; its content is its section-group part under a
		/// "sectiongroup" element.
		/// </summary>
		public void Write(IStoryboard storyboard)
		{
			m_writer.WriteStartElement(XMLClassNames.SectionGroup);
			Write(storyboard as ISectionGroup);
			m_writer.WriteFullEndElement();
		}

		/// <summary>
		/// A section node is a frame plus a Description value. A storyboard item below nests this
		/// again under "sectionnode".
		/// </summary>
		public void Write(ISectionNode sectionNode)
		{
			m_writer.WriteStartElement(XMLClassNames.Frame);
			Write(sectionNode as IFrame);
			m_writer.WriteFullEndElement();

			Write(XMLPropertyNames.Description, sectionNode.Description);
		}

		public void Write(IStoryboardItem storyboardItem)
		{
			m_writer.WriteStartElement(XMLClassNames.SectionNode);
			Write(storyboardItem as ISectionNode);
			m_writer.WriteFullEndElement();
		}

		public void Write(ISectionGroup sectionGroup)
		{
			m_writer.WriteStartElement(XMLClassNames.Group);
			Write(sectionGroup as IGroup);
			m_writer.WriteFullEndElement();
		}

		/// <summary>
		/// Writes the node part, then a "children" element that holds one tagged element per child,
		/// in the group's child order. Each nested group recurses through this same method.
		/// </summary>
		public void Write(IGroup group)
		{
			m_writer.WriteStartElement(XMLClassNames.Node);
			Write(group as INode);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.Children);
			for (int i = 0; i < group.ChildCount; i++)
			{
				INode node = group.Children[i];

				// We do officially not support non persisting nodes. Even though this has to be caught before.
				if ((node.TempFlags & TempNodeFlags.Temporary) != 0)
				{
					// Children marked Temporary are skipped without any output, so their siblings
					// are still written.
					continue;
				}

				// A node is written under the first branch it matches. For example,
				// Write(IMeasure) nests its ILine part, so a node that is both an IMeasure and an
				// ILine must reach this IMeasure test before the ILine test. Otherwise it would be
				// tagged "line" and lose its measure fields. New types must go above any type
				// their Write nests.
				if (node is IStoryboardItem)
				{
					m_writer.WriteStartElement(XMLClassNames.StoryboardItem);
					Write(node as IStoryboardItem);
					m_writer.WriteFullEndElement();
				}
				else if (node is ISectionNode)
				{
					m_writer.WriteStartElement(XMLClassNames.SectionNode);
					Write(node as ISectionNode);
					m_writer.WriteFullEndElement();
				}
				else if (node is IVideoItemNode)
				{
					m_writer.WriteStartElement(XMLClassNames.VideoItemNode);
					Write(node as IVideoItemNode);
					m_writer.WriteFullEndElement();
				}
				else if (node is IFrame)
				{
					m_writer.WriteStartElement(XMLClassNames.Frame);
					Write(node as IFrame);
					m_writer.WriteFullEndElement();
				}
				else if (node is ITransformableGroup)
				{
					m_writer.WriteStartElement(XMLClassNames.TransformableGroup);
					Write(node as ITransformableGroup);
					m_writer.WriteFullEndElement();
				}
				else if (node is IStoryboard)
				{
					m_writer.WriteStartElement(XMLClassNames.Storyboard);
					Write(node as IStoryboard);
					m_writer.WriteFullEndElement();
				}
				else if (node is ISectionGroup)
				{
					m_writer.WriteStartElement(XMLClassNames.SectionGroup);
					Write(node as ISectionGroup);
					m_writer.WriteFullEndElement();
				}
				else if (node is IDocument)
				{
					m_writer.WriteStartElement(XMLClassNames.Document);
					Write(node as IDocument);
					m_writer.WriteFullEndElement();
				}
				else if (node is IGroup)
				{
					m_writer.WriteStartElement(XMLClassNames.Group);
					Write(node as IGroup);
					m_writer.WriteFullEndElement();
				}
				else if (node is ISectorNode)
				{
					m_writer.WriteStartElement(XMLClassNames.SectorNode);
					Write(node as ISectorNode);
					m_writer.WriteFullEndElement();
				}
				else if (node is IMeasure)
				{
					m_writer.WriteStartElement(XMLClassNames.Measure);
					Write(node as IMeasure);
					m_writer.WriteFullEndElement();
				}
				else if (node is ILine)
				{
					m_writer.WriteStartElement(XMLClassNames.Line);
					Write(node as ILine);
					m_writer.WriteFullEndElement();
				}
				else if (node is IAngle)
				{
					m_writer.WriteStartElement(XMLClassNames.Angle);
					Write(node as IAngle);
					m_writer.WriteFullEndElement();
				}
				else if (node is IRectangle)
				{
					m_writer.WriteStartElement(XMLClassNames.Rectangle);
					Write(node as IRectangle);
					m_writer.WriteFullEndElement();
				}
				else if (node is IEllipse)
				{
					m_writer.WriteStartElement(XMLClassNames.Ellipse);
					Write(node as IEllipse);
					m_writer.WriteFullEndElement();
				}
				else if (node is IPolyline)
				{
					m_writer.WriteStartElement(XMLClassNames.Polyline);
					Write(node as IPolyline);
					m_writer.WriteFullEndElement();
				}
				else if (node is IDataGraph)
				{
					m_writer.WriteStartElement(XMLClassNames.DataGraph);
					Write(node as IDataGraph);
					m_writer.WriteFullEndElement();
				}
				else if (node is IImageNode)
				{
					m_writer.WriteStartElement(XMLClassNames.ImageNode);
					Write(node as IImageNode);
					m_writer.WriteFullEndElement();
				}
				else if (node is IVideoNode)
				{
					m_writer.WriteStartElement(XMLClassNames.VideoNode);
					Write(node as IVideoNode);
					m_writer.WriteFullEndElement();
				}
				else if (node is ILiveVideoNode) // Obsolete.
				{
					m_writer.WriteStartElement(XMLClassNames.LiveVideoNode);
					Write(node as ILiveVideoNode);
					m_writer.WriteFullEndElement();
				}
				else if (node is IKeywordNode)
				{
					m_writer.WriteStartElement(XMLClassNames.KeywordNode);
					Write(node as IKeywordNode);
					m_writer.WriteFullEndElement();
				}
				else if (node is IDescriptionNode)
				{
					m_writer.WriteStartElement(XMLClassNames.DescriptionNode);
					Write(node as IDescriptionNode);
					m_writer.WriteFullEndElement();
				}
				else if (node is ITextNode)
				{
					m_writer.WriteStartElement(XMLClassNames.TextNode);
					Write(node as ITextNode);
					m_writer.WriteFullEndElement();
				}
				else if ((node is IProxyNode) && m_writeTemporaryProperties)
				{
					// Write(IProxyNode) writes its own pxy element.
					Write(node as IProxyNode);
				}
				else if (node is INonSupportedNode)
				{
					// The text kept for an unsupported node is copied into the output unchanged,
					// so it must itself be well-formed XML.
					m_writer.WriteRaw(((INonSupportedNode)node).SerializedData);
				}

				// All other nodes will not be written.
				else if (m_throwExceptionForUnknownTypes)
				{
					// This is reached for an unmatched type, and also for a proxy node in
					// non-temporary mode. With the flag off, that child is left out of the output.
					throw new DrawingException("XMLSerializer.Write: node type not implemented.");
				}
			}
			// Closes the "children" element. It is written even when there are no children or all
			// of them were skipped.
			m_writer.WriteFullEndElement();
		}

		/// <summary>
		/// A sector node stores only its node part and a reference id.
		/// </summary>
		public void Write(ISectorNode sectorNode)
		{
			m_writer.WriteStartElement(XMLClassNames.Node);
			Write(sectorNode as INode);
			m_writer.WriteFullEndElement();

			Write(XMLPropertyNames.ReferenceId, sectorNode.ReferenceId);
		}

		public void Write(ILine line)
		{
			m_writer.WriteStartElement(XMLClassNames.Shape);
			Write(line as IShape);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.P0);
			Write(line.P0);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.P1);
			Write(line.P1);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.BeginArrowAttribute);
			Write(line.BeginArrowAttribute);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.EndArrowAttribute);
			Write(line.EndArrowAttribute);
			m_writer.WriteFullEndElement();
		}

		/// <summary>
		/// The measure's line part, including its points and arrows, comes first. Then come the
		/// reference flag, the length, the unit as an integer and the text attribute.
		/// </summary>
		public void Write(IMeasure measure)
		{
			m_writer.WriteStartElement(XMLClassNames.Line);
			Write(measure as ILine);
			m_writer.WriteFullEndElement();

			Write(XMLPropertyNames.IsReference, measure.IsReference);
			Write(XMLPropertyNames.Length, measure.Length);
			Write(XMLPropertyNames.Unit, (int)measure.Unit);

			m_writer.WriteStartElement(XMLPropertyNames.TextAttribute);
			Write(measure.TextAttribute);
			m_writer.WriteFullEndElement();
		}

		/// <summary>
		/// The three points are written in order: p0, p1, p2. Then come the enum fields as
		/// integers, the arc radii and the text attribute, with text placement last.
		/// </summary>
		public void Write(IAngle angle)
		{
			m_writer.WriteStartElement(XMLClassNames.Shape);
			Write(angle as IShape);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.P0);
			Write(angle.P0);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.P1);
			Write(angle.P1);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.P2);
			Write(angle.P2);
			m_writer.WriteFullEndElement();

			Write(XMLPropertyNames.AngleType, (int)angle.AngleType);
			Write(XMLPropertyNames.RelativeArcRadius, angle.RelativeArcRadius);
			Write(XMLPropertyNames.MaxArcRadius, angle.MaxArcRadius);

			m_writer.WriteStartElement(XMLPropertyNames.TextAttribute);
			Write(angle.TextAttribute);
			m_writer.WriteFullEndElement();

			Write(XMLPropertyNames.AngleTextPlacement, (int)angle.AngleTextPlacement);
		}

		public void Write(IRectangle rectangle)
		{
			m_writer.WriteStartElement(XMLClassNames.Shape);
			Write(rectangle as IShape);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.P0);
			Write(rectangle.P0);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.P1);
			Write(rectangle.P1);
			m_writer.WriteFullEndElement();
		}

		public void Write(IEllipse ellipse)
		{
			m_writer.WriteStartElement(XMLClassNames.Shape);
			Write(ellipse as IShape);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.Center);
			Write(ellipse.Center);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.Radius);
			Write(ellipse.Radius);
			m_writer.WriteFullEndElement();
		}

		public void Write(IPolyline polyline)
		{
			m_writer.WriteStartElement(XMLClassNames.Shape);
			Write(polyline as IShape);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.Points);
			Write(polyline.Points);
			m_writer.WriteFullEndElement();
		}

		/// <summary>
		/// The text attribute is optional here, unlike for measures and angles. Each channel is
		/// written in index order from 0 to ChannelCount minus 1, inside "channels".
		/// </summary>
		public void Write(IDataGraph dataGraph)
		{
			m_writer.WriteStartElement(XMLClassNames.Shape);
			Write(dataGraph as IShape);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.P0);
			Write(dataGraph.P0);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.P1);
			Write(dataGraph.P1);
			m_writer.WriteFullEndElement();

			if (dataGraph.TextAttribute != null)
			{
				m_writer.WriteStartElement(XMLPropertyNames.TextAttribute);
				Write(dataGraph.TextAttribute);
				m_writer.WriteFullEndElement();
			}

			Write(XMLPropertyNames.PastDuration, dataGraph.PastDuration);
			Write(XMLPropertyNames.FutureDuration, dataGraph.FutureDuration);

			m_writer.WriteStartElement(XMLPropertyNames.Channels);
			for (int i = 0; i < dataGraph.ChannelCount; ++i)
			{
				m_writer.WriteStartElement(XMLClassNames.DataGraphChannel);
				DataGraphChannel channel = dataGraph.Channels[i];
				Write(channel);
				m_writer.WriteFullEndElement();
			}
			m_writer.WriteFullEndElement();
		}

		/// <summary>
		/// A channel's line, fill and text attributes are written only when not null. Data, flags,
		/// min and max are always written.
		/// </summary>
		private void Write(DataGraphChannel channel)
		{
			m_writer.WriteStartElement(XMLPropertyNames.Data);
			Write(channel.Data);
			m_writer.WriteFullEndElement();

			if (channel.LineAttribute != null)
			{
				m_writer.WriteStartElement(XMLPropertyNames.LineAttribute);
				Write(channel.LineAttribute);
				m_writer.WriteFullEndElement();
			}

			if (channel.FillAttribute != null)
			{
				m_writer.WriteStartElement(XMLPropertyNames.FillAttribute);
				Write(channel.FillAttribute);
				m_writer.WriteFullEndElement();
			}

			if (channel.TextAttribute != null)
			{
				m_writer.WriteStartElement(XMLPropertyNames.TextAttribute);
				Write(channel.TextAttribute);
				m_writer.WriteFullEndElement();
			}

			Write(XMLPropertyNames.Flags, (int)channel.Flags);
			Write(XMLPropertyNames.ChannelMinData, channel.MinData);
			Write(XMLPropertyNames.ChannelMaxData, channel.MaxData);
		}

		/// <summary>
		/// A video item is a frame plus two reference ids. Both ids are written even when they hold
		/// default values.
		/// </summary>
		public void Write(IVideoItemNode videoItemNode)
		{
			m_writer.WriteStartElement(XMLClassNames.Frame);
			Write(videoItemNode as IFrame);
			m_writer.WriteFullEndElement();

			Write(XMLPropertyNames.ReferenceId, videoItemNode.ReferenceId);
			Write(XMLPropertyNames.DeviceTrackReferenceId, videoItemNode.DeviceTrackReferenceId);
		}

		public void Write(IImageNode imageNode)
		{
			// This check runs only in debug builds. Release builds write the node whatever its
			// TempFlags are.
			Debug.Assert(imageNode.TempFlags == TempNodeFlags.None);
			m_writer.WriteStartElement(XMLClassNames.Node);
			Write(imageNode as INode);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.SourceRect);
			Write(imageNode.SourceRect);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.DestRect);
			Write(imageNode.DestRect);
			m_writer.WriteFullEndElement();

			Write(XMLPropertyNames.ResourceId, imageNode.ResourceId);
		}

		/// <summary>
		/// Fields are written in a fixed order that the reader must follow. Orientation is cast to
		/// an integer, while FrameType goes through whatever base overload matches its type.
		/// </summary>
		public void Write(IVideoNode videoNode)
		{
			Debug.Assert(videoNode.TempFlags == TempNodeFlags.None);
			m_writer.WriteStartElement(XMLClassNames.Node);
			Write(videoNode as INode);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.SourceRect);
			Write(videoNode.SourceRect);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.DestRect);
			Write(videoNode.DestRect);
			m_writer.WriteFullEndElement();

			Write(XMLPropertyNames.IsMedialess, videoNode.IsMedialess);
			Write(XMLPropertyNames.MediaPath, videoNode.MediaPath);
			Write(XMLPropertyNames.PreviewPath, videoNode.PreviewPath);
			Write(XMLPropertyNames.PDPreviewPath, videoNode.PDPreviewPath);
			Write(XMLPropertyNames.CueIn, videoNode.CueIn);
			Write(XMLPropertyNames.CueOut, videoNode.CueOut);
			Write(XMLPropertyNames.FrameRateNumerator, videoNode.FrameRateNumerator);
			Write(XMLPropertyNames.FrameRateDenominator, videoNode.FrameRateDenominator);
			Write(XMLPropertyNames.FrameType, videoNode.FrameType);
			Write(XMLPropertyNames.PixelAspectRatio, videoNode.PixelAspectRatio);
			Write(XMLPropertyNames.VideoOrientation, (int)videoNode.VideoOrientation);
		}

		/// <summary>
		/// The group loop still writes an empty "live" element for such nodes, so the element name
		/// survives with no content.
		/// </summary>
		public void Write(ILiveVideoNode liveVideoNode)
		{
			// Nothing to do here, live video nodes are obsolete.
		}

		/// <summary>
		/// TextAttribute is written even when null, while TextAttributeData is written only when
		/// present.
		/// </summary>
		public void Write(ITextNode textNode)
		{
			Debug.Assert(textNode.TempFlags == TempNodeFlags.None);
			m_writer.WriteStartElement(XMLClassNames.Shape);
			Write(textNode as IShape);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.Text);
			Write(textNode.Text);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.Position);
			Write(textNode.Position);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.TextBoxsize);
			Write(textNode.TextBoxSize);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.Orientation);
			Write(textNode.Orientation);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.TextAttribute);
			Write(textNode.TextAttribute);
			m_writer.WriteFullEndElement();

			if (textNode.TextAttributeData != null)
			{
				m_writer.WriteStartElement(XMLPropertyNames.TextAttributeData);
				WriteIData(textNode.TextAttributeData);
				m_writer.WriteFullEndElement();
			}
		}

		/// <summary>
		/// A keyword node is a text node plus its keyword string.
		/// </summary>
		public void Write(IKeywordNode keywordNode)
		{
			m_writer.WriteStartElement(XMLClassNames.TextNode);
			Write(keywordNode as ITextNode);
			m_writer.WriteFullEndElement();

			Write(XMLPropertyNames.KeywordString, keywordNode.KeywordString);
		}

		public void Write(IDescriptionNode descriptionNode)
		{
			m_writer.WriteStartElement(XMLClassNames.TextNode);
			Write(descriptionNode as ITextNode);
			m_writer.WriteFullEndElement();

			Write(XMLPropertyNames.DescriptionId, descriptionNode.DescriptionId);
		}

		/// <summary>
		/// Proxy nodes may only appear in temporary output. The group loop sends them here only in
		/// that mode, so calling this directly in default mode throws.
		/// </summary>
		public void Write(IProxyNode proxyNode)
		{
			if (!m_writeTemporaryProperties)
			{
				throw new DrawingException("ProxyNodes must not be serialized");
			}

			m_writer.WriteStartElement(XMLClassNames.ProxyNode);

			// A proxy that wraps a document writes that document inside "pxy". A proxy with a null
			// Node produces an empty "pxy" element.
			if (proxyNode.Node is IDocument)
			{
				Write(proxyNode.Node as IDocument);
			}
			else if (proxyNode.Node != null)
			{
				// Any other node type behind a proxy is rejected, and the error leaves the "pxy"
				// element open.
				throw new DrawingException("ProxyNode.Node should either be null or an IDocument");
			}

			m_writer.WriteFullEndElement();
		}

		/// <summary>
		/// The stroke brush is optional, but the thickness is always written.
		/// </summary>
		public void Write(LineAttribute lineAttribute)
		{
			if (lineAttribute.Stroke != null)
			{
				m_writer.WriteStartElement(XMLPropertyNames.Stroke);
				Write(lineAttribute.Stroke);
				m_writer.WriteFullEndElement();
			}
			Write(XMLPropertyNames.StrokeThickness, lineAttribute.StrokeThickness);
		}

		public void Write(FillAttribute fillAttribute)
		{
			if (fillAttribute.FillBrush != null)
			{
				m_writer.WriteStartElement(XMLPropertyNames.FillBrush);
				Write(fillAttribute.FillBrush);
				m_writer.WriteFullEndElement();
			}
		}

		public void Write(ArrowAttribute arrowAttribute)
		{
			Write(XMLPropertyNames.ArrowType, (int)arrowAttribute.ArrowType);
			// The size uses the (value, name) overload; the type and head position use (name,
			// value).
			Write(arrowAttribute.Size, XMLPropertyNames.ArrowSize);
			Write(XMLPropertyNames.ArrowRelativeHeadPosition, arrowAttribute.RelativeHeadPosition);
		}

		/// <summary>
		/// Font fields come first, then the stroke, then the two alignments as integers.
		/// </summary>
		public void Write(TextAttribute textAttribute)
		{
			Write(XMLPropertyNames.FontFamily, textAttribute.FontFamily);
			Write(XMLPropertyNames.FontWeight, (int)textAttribute.FontWeight);
			Write(XMLPropertyNames.Italic, textAttribute.Italic);
			Write(XMLPropertyNames.Underline, textAttribute.Underline);
			Write(XMLPropertyNames.Size, textAttribute.Size);

			// The stroke element is always opened. If Stroke is null, Write(IBrush) writes
			// nothing, so an empty "strk" element results.
			m_writer.WriteStartElement(XMLPropertyNames.Stroke);
			Write(textAttribute.Stroke);
			m_writer.WriteFullEndElement();

			Write(XMLPropertyNames.HorizontalAlignment, (int)textAttribute.HorizontalAlignment);
			Write(XMLPropertyNames.VerticalAlignment, (int)textAttribute.VerticalAlignment);
		}

		/// <summary>
		/// Only SolidColorBrush is written. Any other brush type, or null, produces no content
		/// inside the caller's property element.
		/// </summary>
		public void Write(IBrush brush)
		{
			if (brush is SolidColorBrush)
			{
				SolidColorBrush solidColorBrush = brush as SolidColorBrush;
				m_writer.WriteStartElement(XMLClassNames.SolidColorBrush);
				Write(solidColorBrush);
				m_writer.WriteFullEndElement();
			}
		}

		/// <summary>
		/// A solid brush is written as just its color, wrapped in "clr".
		/// </summary>
		public void Write(SolidColorBrush solidColorBrush)
		{
			m_writer.WriteStartElement(XMLPropertyNames.Color);
			Write(solidColorBrush.Color);
			m_writer.WriteFullEndElement();
		}

		/// <summary>
		/// The channels are written in the order R, G, B, A, each in its own element. For example,
		/// opaque red becomes r=255, g=0, b=0, a=255.
		/// </summary>
		public void Write(Color color)
		{
			m_writer.WriteStartElement(XMLPropertyNames.R);
			Write(color.R);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.G);
			Write(color.G);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.B);
			Write(color.B);
			m_writer.WriteFullEndElement();

			m_writer.WriteStartElement(XMLPropertyNames.A);
			Write(color.A);
			m_writer.WriteFullEndElement();
		}

		/// <summary>
		/// Points are written in list order. No element is opened here for each point, so any
		/// per-point wrapping comes from the base overload.
		/// </summary>
		public void Write(PointList points)
		{
			for (int i = 0; i < points.Count; ++i)
			{
				Renmevik.Model.Data.IData<Renmevik.Math.Vector2> p = points[i];
				Write(p);
			}
		}

		/// <summary>
		/// The drawing document and the data-source list are both optional; whichever is null is
		/// left out entirely.
		/// </summary>
		public void Write(DrawingDocumentWithDataSourceList d)
		{
			if (d.DrawingDocument != null)
			{
				m_writer.WriteStartElement(XMLPropertyNames.DrawingDocument);
				Write(d.DrawingDocument);
				m_writer.WriteFullEndElement();
			}

			if (d.DataSources != null)
			{
				m_writer.WriteStartElement(XMLPropertyNames.DataSources);
				// Each source becomes a DataSource element with an Info child and then a Data
				// child. The source writes its own content into each one through the shared
				// writer.
				foreach (Renmevik.Model.Data.IDataSource ds in d.DataSources)
				{
					m_writer.WriteStartElement(XMLClassNames.DataSource);
					m_writer.WriteStartElement(XMLPropertyNames.DataSourceInfo);
					ds.WriteInfo(m_writer);
					m_writer.WriteFullEndElement();

					m_writer.WriteStartElement(XMLPropertyNames.DataSourceData);
					ds.WriteData(m_writer);
					m_writer.WriteFullEndElement();
					m_writer.WriteFullEndElement();
				}
				m_writer.WriteFullEndElement();
			}
		}
	}
	#endregion

	#region StoryboardItemList + ReadOnlyStoryboardItemList
	/// <summary>
	/// A named list type for storyboard items that adds no members.
	/// </summary>
	public class StoryboardItemList : List<IStoryboardItem>
	{
	}

	/// <summary>
	/// A read-only wrapper over the list passed in. It does not copy the list, so later changes to
	/// that list show through.
	/// </summary>
	public class ReadOnlyStoryboardItemList : ReadOnlyCollection<IStoryboardItem>
	{
		public ReadOnlyStoryboardItemList(IList<IStoryboardItem> nodeList)
			: base(nodeList)
		{
		}
	}
	#endregion

}
#endregion
