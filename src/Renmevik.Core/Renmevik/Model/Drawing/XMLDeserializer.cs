/*
 * Rebuilds a drawing model (documents, groups, frames, shapes, media and text nodes, their
 * attributes, brushes and colors) from XML by walking an XmlReader forward. Each Read overload
 * fills an object that already exists: it loops over the child elements at the reader's current
 * position, handles the names it knows, skips the rest, and returns when the next node is not a
 * start element, normally the parent's end tag, which the caller then consumes. Overloads for
 * derived interfaces read their base part from a wrapper element such as "shape", "node", "frame"
 * or "group" by casting the object to the base interface and calling that overload, so one object
 * is filled by a chain of calls. Read(IGroup) creates concrete child classes by element name and
 * hands unknown elements to ReadExtension. All methods share one reader position, so every branch
 * must leave the reader past the element it matched.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// XMLDeserializer sub class for a DataLib
	/// </summary>
	public partial class XMLDeserializer : Data.XMLDeserializer
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Renmevik.Model.Drawing.XMLDeserializer"/> class.
		/// </summary>
		/// <param name="reader">XmlReader object.</param>
		public XMLDeserializer(XmlReader reader)
			: base(reader)
		{
		}

		/// <summary>
		/// Drawings hold attribute data too, so this library's factory, which also creates the data
		/// library's classes, becomes the default for read operations.
		/// </summary>
		static XMLDeserializer()
		{
			StaticXMLDataFactory = new XMLDataFactory();
		}

		/// <summary>
		/// Reads the IObjectBase interface
		/// </summary>
		/// <param name="objectBase">Object creating that needs to implement the IObjectBase interface.</param>
		public void Read(IObjectBase objectBase)
		{
			// Elements may come in any order and none is required; a name that appears twice is
			// read twice and the later value wins, and fields with no element keep the value the
			// object already had.
			while (true)
			{
				// The cast requires the object to be an ObjectBase; for any other IObjectBase
				// implementation it gives null and setting Id throws a NullReferenceException,
				// while Name below is set through the interface.
				if (m_reader.IsStartElement("id"))
				{
					(objectBase as ObjectBase).Id = ReadString();
				}
				else if (m_reader.IsStartElement("nm"))
				{
					// ReadString is called with the reader still on the start tag, so it has to
					// move past the whole element itself; if it left the reader there, this loop
					// would match the same element again forever.
					objectBase.Name = ReadString();
				}
				else if (m_reader.IsStartElement())
				{
					// Elements this method does not know are skipped whole, children included, so
					// extra content does not stop the read.
					m_reader.Skip();
				}
				else
				{
					// Reached when the current node is not a start element: usually the end tag of
					// the enclosing element, which the caller consumes with ReadEndElement, or the
					// end of the input.
					break;
				}
			}
		}

		/// <summary>
		/// Reads an INode.
		/// </summary>
		/// <param name="node">Node to read.</param>
		public void Read(INode node)
		{
			// Nothing is reset before the loop, so a node read from XML without "stt", "end" or
			// "flg" keeps its previous Start, End and Flags.
			while (true)
			{
				if (m_reader.IsStartElement("ob"))
				{
					// ReadStartElement moves onto the wrapper's first child, so the inner overload
					// sees only the wrapper's content and stops at its end tag. A wrapper written
					// as an empty tag such as <ob/> produces no end node, and the ReadEndElement
					// below would then throw; wrappers need separate start and end tags throughout
					// this class.
					m_reader.ReadStartElement();
					// The cast makes the compiler choose the IObjectBase overload; passing node
					// unchanged would call this same method again.
					Read(node as IObjectBase);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("stt"))
				{
					node.Start = ReadLong();
				}
				else if (m_reader.IsStartElement("end"))
				{
					node.End = ReadLong();
				}
				else if (m_reader.IsStartElement("flg"))
				{
					// The stored integer is cast straight to NodeFlags, so any bit combination is
					// taken as stored.
					node.Flags = (NodeFlags)ReadInt();
				}
				else if (m_reader.IsStartElement("opc"))
				{
					m_reader.ReadStartElement();
					// Opacity is an IData value, not a plain double, so it is read from the
					// content of the "opc" wrapper rather than from the element itself.
					node.Opacity = ReadIDataDouble();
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
		/// Reads an IShape.
		/// </summary>
		/// <param name="shape">Shape to read.</param>
		public void Read(IShape shape)
		{
			// Both attributes are cleared first, so a shape whose XML has no "lat" or "fat"
			// element ends up with none, whatever it held before this call.
			shape.LineAttribute = null;
			shape.FillAttribute = null;

			while (true)
			{
				if (m_reader.IsStartElement("node"))
				{
					m_reader.ReadStartElement();
					Read(shape as INode);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("lat"))
				{
					m_reader.ReadStartElement();
					// A fresh LineAttribute is created for each "lat" element and filled in place,
					// so nothing from an earlier attribute carries over.
					shape.LineAttribute = new LineAttribute();
					Read(shape.LineAttribute);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("fat"))
				{
					m_reader.ReadStartElement();
					shape.FillAttribute = new FillAttribute();
					Read(shape.FillAttribute);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("latd"))
				{
					m_reader.ReadStartElement();
					bool isVoidData = false;
					// ReadIData returns a general data object; only a result that is an
					// IData<LineAttribute> replaces LineAttributeData, so null or another data
					// type leaves the shape's current value. The isVoidData result is not used
					// here.
					var latd = ReadIData(out isVoidData) as IData<LineAttribute>;
					if (latd != null)
					{
						shape.LineAttributeData = latd;
					}
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("fatd"))
				{
					m_reader.ReadStartElement();
					bool isVoidData = false;
					// Same rule as for "latd": only an IData<FillAttribute> result is assigned,
					// anything else keeps the current FillAttributeData.
					var fatd = ReadIData(out isVoidData) as IData<FillAttribute>;
					if (fatd != null)
					{
						shape.FillAttributeData = fatd;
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
		}

		/// <summary>
		/// Reads the IDocument interface.
		/// </summary>
		/// <param name="document">Document being created. Needs to implement the IDocument interface.</param>
		public void Read(IDocument document)
		{
			// Any exception thrown while reading the document body is passed on to the caller.
			while (true) {
				// A document's group part sits in a "group" wrapper, and the cast below routes it
				// to Read(IGroup), which reads the node data and the child list.
				if (m_reader.IsStartElement ("group")) {
					m_reader.ReadStartElement ("group");
					Read (document as IGroup);
					m_reader.ReadEndElement ();
				} else if (m_reader.IsStartElement ("vb")) {
					// The view box is read directly from the "vb" element without opening it, so
					// ReadRect2 has to consume the element; it yields a plain rectangle, while
					// Read(IFrame) reads its view box as IData from inside a wrapper.
					document.ViewBox = ReadRect2 ();
				} else if (m_reader.IsStartElement ()) {
					m_reader.Skip ();
				} else {
					break;
				}
			}
		}

		/// <summary>
		/// Reads the IFrame interface.
		/// </summary>
		/// <param name="frame">Frame being created; needs to implement the IFrame interface.</param>
		public void Read(IFrame frame)
		{
			while (true)
			{
				// A frame is a group plus three rectangles: view port, view box and clip view
				// port, each an IData value read from the content of its own wrapper.
				if (m_reader.IsStartElement("group"))
				{
					m_reader.ReadStartElement("group");
					Read(frame as IGroup);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("vp"))
				{
					m_reader.ReadStartElement();
					frame.ViewPort = ReadIDataRect2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("vb"))
				{
					m_reader.ReadStartElement();
					frame.ViewBox = ReadIDataRect2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("cp"))
				{
					m_reader.ReadStartElement();
					frame.ClipViewPort = ReadIDataRect2();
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
		/// Reads the ITransformableGroup interface.
		/// </summary>
		/// <param name="transformableGroup">Transformable Group being created. Needs to implement the ITransformableGroup interface.</param>
		public void Read(ITransformableGroup transformableGroup)
		{
			while (true)
			{
				// Translation, rotation and scale are each IData values and so are read from
				// inside their wrappers; rotation is a single double while translation and scale
				// are vectors.
				if (m_reader.IsStartElement("group"))
				{
					m_reader.ReadStartElement("group");
					Read(transformableGroup as IGroup);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("tl"))
				{
					m_reader.ReadStartElement();
					transformableGroup.Translation = ReadIDataVector2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("rt"))
				{
					m_reader.ReadStartElement();
					transformableGroup.Rotation = ReadIDataDouble();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("sc"))
				{
					m_reader.ReadStartElement();
					transformableGroup.Scale = ReadIDataVector2();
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
		/// Reads the IStoryboard interface.
		/// </summary>
		/// <param name="storyboard">Storyboard object being created. Needs to implement the IStoryboard interface.</param>
		public void Read(IStoryboard storyboard)
		{
			while (true)
			{
				// A storyboard is read through a chain of wrappers: "sectiongroup" here, then
				// "group" in Read(ISectionGroup), then "node" and "children" in Read(IGroup).
				if (m_reader.IsStartElement("sectiongroup"))
				{
					m_reader.ReadStartElement();
					Read(storyboard as ISectionGroup);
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
		/// Reads the ISectionNode interface.
		/// </summary>
		/// <param name="sectionNode">Section node being created. Needs to implement the ISectionNode interface.</param>
		public void Read(ISectionNode sectionNode)
		{
			while (true)
			{
				// The frame part comes from the "frame" wrapper through Read(IFrame), whose own
				// "group" wrapper leads on to Read(IGroup).
				if (m_reader.IsStartElement("frame"))
				{
					m_reader.ReadStartElement();
					Read(sectionNode as IFrame);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("dscr"))
				{
					// Description is a plain string read from the element itself, not an IData
					// value.
					sectionNode.Description = ReadString();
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
		/// Reads the IStoryboardItem interface.
		/// </summary>
		/// <param name="storyboardItem">Storyboard item being created. Needs to implement the IStoryboardItem interface.</param>
		public void Read(IStoryboardItem storyboardItem)
		{
			while (true)
			{
				// A storyboard item adds nothing of its own here; all of its content comes from
				// the "sectionnode" wrapper through Read(ISectionNode).
				if (m_reader.IsStartElement("sectionnode"))
				{
					m_reader.ReadStartElement();
					Read(storyboardItem as ISectionNode);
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
		/// Reads the ISectionGroup interface.
		/// </summary>
		/// <param name="sectionGroup">Section group being created. Needs to implement the ISetionGroup interface.</param>
		public void Read(ISectionGroup sectionGroup)
		{

			while (true)
			{
				// IsStartElement has already matched the name, so ReadStartElement is called
				// without one.
				if (m_reader.IsStartElement("group"))
				{
					m_reader.ReadStartElement();
					Read(sectionGroup as IGroup);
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
		/// Reads the IGroup interface.
		/// </summary>
		/// <param name="group">Group being created. Needs to implement the Igroup interface.</param>
		public void Read(IGroup group)
		{
			while (true)
			{
				// Node data such as id, name, times, flags and opacity comes from the "node"
				// wrapper through Read(INode).
				if (m_reader.IsStartElement("node"))
				{
					m_reader.ReadStartElement();
					Read(group as INode);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("children"))
				{
					// Children are read in document order. Each recognised element name picks the
					// concrete class to create, the new object is filled by its Read overload, and
					// it is then added to the group; because a child may itself be a group, frame,
					// storyboard or document, the read recurses as deep as the XML is nested.
					m_reader.ReadStartElement("children");
					while (true)
					{
						// Reset for every element so that a null from ReadExtension adds nothing
						// and no earlier child is added twice.
						INode childNode = null;
						if (m_reader.IsStartElement("sbitem"))
						{
							// Each branch creates the object before reading into it, because the
							// Read overloads only fill existing objects.
							var item = new StoryboardItem();
							m_reader.ReadStartElement("sbitem");
							Read(item);
							m_reader.ReadEndElement();
							childNode = item;
						}
						else if (m_reader.IsStartElement("sectionnode"))
						{
							var sectionNode = new SectionNode();
							m_reader.ReadStartElement("sectionnode");
							Read(sectionNode);
							m_reader.ReadEndElement();
							childNode = sectionNode;
						}
						else if (m_reader.IsStartElement("videoitem"))
						{
							var videoItemNode = new VideoItemNode();
							m_reader.ReadStartElement("videoitem");
							Read(videoItemNode);
							m_reader.ReadEndElement();
							childNode = videoItemNode;
						}
						else if (m_reader.IsStartElement("frame"))
						{
							var frame = new Frame();
							m_reader.ReadStartElement("frame");
							Read(frame);
							m_reader.ReadEndElement();
							childNode = frame;
						}
						else if (m_reader.IsStartElement("tsfgroup"))
						{
							var tsfgroup = new TransformableGroup();
							m_reader.ReadStartElement("tsfgroup");
							Read(tsfgroup);
							m_reader.ReadEndElement();
							childNode = tsfgroup;
						}
						else if (m_reader.IsStartElement("storyboard"))
						{
							var storyboard = new Storyboard();
							m_reader.ReadStartElement("storyboard");
							Read(storyboard);
							m_reader.ReadEndElement();
							childNode = storyboard;
						}
						else if (m_reader.IsStartElement("sectiongroup"))
						{
							var sectionGroup = new SectionGroup();
							m_reader.ReadStartElement("sectiongroup");
							Read(sectionGroup);
							m_reader.ReadEndElement();
							childNode = sectionGroup;
						}
						else if (m_reader.IsStartElement("drwdoc"))
						{
							var document = new Document();
							m_reader.ReadStartElement("drwdoc");
							Read(document);
							m_reader.ReadEndElement();
							childNode = document;
						}
						else if (m_reader.IsStartElement("group"))
						{
							// Inside "children", "group" means a child Group; the same name
							// elsewhere marks the group part of a document, frame, transformable
							// group or section group.
							var group2 = new Group();
							m_reader.ReadStartElement("group");
							Read(group2);
							m_reader.ReadEndElement();
							childNode = group2;
						}
						else if (m_reader.IsStartElement("sector"))
						{
							var sectorNode = new SectorNode();
							m_reader.ReadStartElement("sector");
							Read(sectorNode);
							m_reader.ReadEndElement();
							childNode = sectorNode;
						}
						else if (m_reader.IsStartElement("measure"))
						{
							var measure = new Measure();
							m_reader.ReadStartElement("measure");
							Read(measure);
							m_reader.ReadEndElement();
							childNode = measure;
						}
						else if (m_reader.IsStartElement("line"))
						{
							var line = new Line();
							m_reader.ReadStartElement("line");
							Read(line);
							m_reader.ReadEndElement();
							childNode = line;
						}
						else if (m_reader.IsStartElement("angle"))
						{
							var angle = new Angle();
							m_reader.ReadStartElement("angle");
							Read(angle);
							m_reader.ReadEndElement();
							childNode = angle;
						}
						else if (m_reader.IsStartElement("rect"))
						{
							var rectangle = new Rectangle();
							m_reader.ReadStartElement("rect");
							Read(rectangle);
							m_reader.ReadEndElement();
							childNode = rectangle;
						}
						else if (m_reader.IsStartElement("elps"))
						{
							var ellipse = new Ellipse();
							m_reader.ReadStartElement("elps");
							Read(ellipse);
							m_reader.ReadEndElement();
							childNode = ellipse;
						}
						else if (m_reader.IsStartElement("poly"))
						{
							var polyline = new Polyline();
							m_reader.ReadStartElement("poly");
							Read(polyline);
							m_reader.ReadEndElement();
							childNode = polyline;
						}
						else if (m_reader.IsStartElement("datagraph"))
						{
							var dataGraph = new DataGraph();
							m_reader.ReadStartElement("datagraph");
							Read(dataGraph);
							m_reader.ReadEndElement();
							childNode = dataGraph;
						}
						else if (m_reader.IsStartElement("vid"))
						{
							var videoNode = new VideoNode();
							m_reader.ReadStartElement("vid");
							Read(videoNode);
							m_reader.ReadEndElement();
							childNode = videoNode;
						}
						else if (m_reader.IsStartElement("img"))
						{
							var image = new ImageNode();
							m_reader.ReadStartElement("img");
							Read(image);
							m_reader.ReadEndElement();
							childNode = image;
						}
						else if (m_reader.IsStartElement("live"))
						{
							var live = new LiveVideoNode();
							m_reader.ReadStartElement("live");
							Read(live);
							m_reader.ReadEndElement();
							childNode = live;
						}
						else if (m_reader.IsStartElement("kw"))
						{
							var keyword = new KeywordNode();
							m_reader.ReadStartElement("kw");
							Read(keyword);
							m_reader.ReadEndElement();
							childNode = keyword;
						}
						else if (m_reader.IsStartElement("dscr"))
						{
							var description = new DescriptionNode();
							m_reader.ReadStartElement("dscr");
							Read(description);
							m_reader.ReadEndElement();
							childNode = description;
						}
						else if (m_reader.IsStartElement("text"))
						{
							var text = new TextNode();
							m_reader.ReadStartElement("text");
							Read(text);
							m_reader.ReadEndElement();
							childNode = text;
						}
						else if (m_reader.IsStartElement())
						{
							// Any other element becomes whatever ReadExtension returns. An
							// override that returns null must still move the reader past the
							// element, or this loop would see the same start tag again.
							childNode = ReadExtension();
						}
						else
						{
							break;
						}

						// Null results are dropped; every other node is added in the order read.
						if (childNode != null)
						{
							group.AddChild(childNode);
						}
					}
					// Closes "children"; the inner loop stopped at its end tag.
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
		/// Reads extension.
		/// </summary>
		/// <returns>NonSupportedNode.</returns>
		protected virtual INode ReadExtension()
		{
			// ReadOuterXml returns the element with all of its markup and leaves the reader after
			// the element's end, which lets the children loop go on to the next sibling; the
			// markup is kept in SerializedData.
			var node = new NonSupportedNode { SerializedData = m_reader.ReadOuterXml() };
			return node;
		}

		/// <summary>
		/// Reads the ISectorNode interface.
		/// </summary>
		/// <param name="sectorNode">Sector node being created. Needs to implement the ISectorNode interface.</param>
		public void Read(ISectorNode sectorNode)
		{
			while (true)
			{
				if (m_reader.IsStartElement("node"))
				{
					m_reader.ReadStartElement();
					Read(sectorNode as INode);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("rfid"))
				{
					// ReferenceId is a plain integer; this method only stores it and does not look
					// up what it refers to.
					sectorNode.ReferenceId = ReadInt();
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
		/// Reads a ILine interface.
		/// </summary>
		/// <param name="line">Line to be created.</param>
		public void Read(ILine line)
		{
			while (true)
			{
				// The shape part comes from the "shape" wrapper through Read(IShape), which in
				// turn reads "node" through Read(INode), so a line's id and name sit three
				// wrappers deep.
				if (m_reader.IsStartElement("shape"))
				{
					m_reader.ReadStartElement();
					Read(line as IShape);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("p0"))
				{
					m_reader.ReadStartElement();
					line.P0 = ReadIDataVector2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("p1"))
				{
					m_reader.ReadStartElement();
					line.P1 = ReadIDataVector2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("begar"))
				{
					// The arrow attributes are filled in place, so the line must already hold
					// ArrowAttribute objects when these elements have content; none are created
					// here, and values absent from the XML keep what the objects had.
					m_reader.ReadStartElement();
					Read(line.BeginArrowAttribute);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("endar"))
				{
					m_reader.ReadStartElement();
					Read(line.EndArrowAttribute);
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
		/// Reads a IMeasure interface.
		/// </summary>
		/// <param name="measure">Measure to be created.</param>
		public void Read(IMeasure measure)
		{
			while (true)
			{
				// A measure's line part sits in a "line" wrapper and goes through Read(ILine),
				// which itself expects a "shape" wrapper, so the full nesting for a measure's id
				// is measure, line, shape, node, ob.
				if (m_reader.IsStartElement("line"))
				{
					m_reader.ReadStartElement();
					Read(measure as ILine);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("isref"))
				{
					measure.IsReference = ReadBoolean();
				}
				else if (m_reader.IsStartElement("len"))
				{
					measure.Length = ReadDouble();
				}
				else if (m_reader.IsStartElement("unit"))
				{
					// The stored integer is cast to LengthUnit without a range check, so any value
					// is accepted.
					measure.Unit = (LengthUnit)ReadInt();
				}
				else if (m_reader.IsStartElement("tat"))
				{
					m_reader.ReadStartElement();
					// TextAttribute is filled in place, unlike Read(IDataGraph), which creates a
					// new TextAttribute for each "tat" element.
					Read(measure.TextAttribute);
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
		/// Reads the IAngle interface.
		/// </summary>
		/// <param name="angle">Angle being created. Needs to implement the IAngle interface.</param>
		public void Read(IAngle angle)
		{
			while (true)
			{
				// The three points are IData vectors read from inside wrappers; the angle type,
				// the two arc radii and the text placement are plain values read from the elements
				// themselves.
				if (m_reader.IsStartElement("shape"))
				{
					m_reader.ReadStartElement();
					Read(angle as IShape);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("p0"))
				{
					m_reader.ReadStartElement();
					angle.P0 = ReadIDataVector2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("p1"))
				{
					m_reader.ReadStartElement();
					angle.P1 = ReadIDataVector2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("p2"))
				{
					m_reader.ReadStartElement();
					angle.P2 = ReadIDataVector2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("atyp"))
				{
					angle.AngleType = (AngleTypeEnum)ReadInt();
				}
				else if (m_reader.IsStartElement("rar"))
				{
					angle.RelativeArcRadius = ReadDouble();
				}
				else if (m_reader.IsStartElement("mar"))
				{
					angle.MaxArcRadius = ReadDouble();
				}
				else if (m_reader.IsStartElement("tat"))
				{
					m_reader.ReadStartElement();
					Read(angle.TextAttribute);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("atp"))
				{
					angle.AngleTextPlacement = (AngleTextPlacementEnum)ReadInt();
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
		/// Reads the IRectangle interface.
		/// </summary>
		/// <param name="rectangle">Rectangle being created. Needs to implement the IRectangle interface.</param>
		public void Read(IRectangle rectangle)
		{
			while (true)
			{
				// The rectangle is given by two corner points, each an IData vector.
				if (m_reader.IsStartElement("shape"))
				{
					m_reader.ReadStartElement();
					Read(rectangle as IShape);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("p0"))
				{
					m_reader.ReadStartElement();
					rectangle.P0 = ReadIDataVector2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("p1"))
				{
					m_reader.ReadStartElement();
					rectangle.P1 = ReadIDataVector2();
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
		/// Reads the IEllipse interface.
		/// </summary>
		/// <param name="ellipse">Ellipse being created. Needs to implement the IEllipse interface.</param>
		public void Read(IEllipse ellipse)
		{
			while (true)
			{
				// Here "c" and "r" are the center and the radius; Radius is read as a vector, not
				// a single number. In ReadColor the same "r" name means a color channel, which
				// works because each overload only matches names among its own element's children.
				if (m_reader.IsStartElement("shape"))
				{
					m_reader.ReadStartElement();
					Read(ellipse as IShape);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("c"))
				{
					m_reader.ReadStartElement();
					ellipse.Center = ReadIDataVector2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("r"))
				{
					m_reader.ReadStartElement();
					ellipse.Radius = ReadIDataVector2();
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
		/// Reads the IPolyline interface.
		/// </summary>
		/// <param name="polyline">Polyline being created. Needs to implement the IPolyline interface.</param>
		public void Read(IPolyline polyline)
		{
			while (true)
			{
				if (m_reader.IsStartElement("shape"))
				{
					m_reader.ReadStartElement();
					Read(polyline as IShape);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("pts"))
				{
					// Read(PointList) clears the existing Points first, so the polyline ends with
					// exactly the points in the XML.
					m_reader.ReadStartElement();
					Read(polyline.Points);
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
		/// Reads the IDataGraph interface.
		/// </summary>
		/// <param name="dataGraph">Data graph being created. Needs to implement the IDataGraph interface.</param>
		public void Read(IDataGraph dataGraph)
		{
			while (true)
			{
				if (m_reader.IsStartElement("shape"))
				{
					m_reader.ReadStartElement();
					Read(dataGraph as IShape);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("p0"))
				{
					m_reader.ReadStartElement();
					dataGraph.P0 = ReadIDataVector2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("p1"))
				{
					m_reader.ReadStartElement();
					dataGraph.P1 = ReadIDataVector2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("tat"))
				{
					m_reader.ReadStartElement();
					// A new TextAttribute is created for each "tat" element, so a data graph
					// without "tat" keeps its previous one.
					dataGraph.TextAttribute = new TextAttribute();
					Read(dataGraph.TextAttribute);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("pdur"))
				{
					// PastDuration and FutureDuration are plain long values read from the elements
					// themselves.
					dataGraph.PastDuration = ReadLong();
				}
				else if (m_reader.IsStartElement("fdur"))
				{
					dataGraph.FutureDuration = ReadLong();
				}
				else if (m_reader.IsStartElement("channels"))
				{
					// Channels are added in document order, each only after it has been fully read
					// and its wrapper closed; other elements inside "channels" are skipped.
					m_reader.ReadStartElement();
					while (true)
					{
						if (m_reader.IsStartElement("dgchannel"))
						{
							m_reader.ReadStartElement();
							var dataGraphChannel = new DataGraphChannel();
							Read(dataGraphChannel);
							m_reader.ReadEndElement();
							dataGraph.AddChannel(dataGraphChannel);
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
		/// Only Read(IDataGraph) calls this, from the "channels" list. Line, fill and text
		/// attributes are new objects per element, and fields absent from the XML keep the
		/// channel's initial values.
		/// </summary>
		private void Read(DataGraphChannel channel)
		{
			while (true)
			{
				if (m_reader.IsStartElement("data"))
				{
					m_reader.ReadStartElement();
					channel.Data = ReadIDataDouble();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("lat"))
				{
					m_reader.ReadStartElement();
					channel.LineAttribute = new LineAttribute();
					Read(channel.LineAttribute);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("fat"))
				{
					m_reader.ReadStartElement();
					channel.FillAttribute = new FillAttribute();
					Read(channel.FillAttribute);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("tat"))
				{
					m_reader.ReadStartElement();
					channel.TextAttribute = new TextAttribute();
					Read(channel.TextAttribute);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("flg"))
				{
					// Flags are cast from the stored integer, as in Read(INode).
					channel.Flags = (DataGraphChannelFlags)ReadInt();
				}
				else if (m_reader.IsStartElement("min"))
				{
					// MinData and MaxData are plain doubles, while the channel's Data above is an
					// IData value read from a wrapper.
					channel.MinData = ReadDouble();
				}
				else if (m_reader.IsStartElement("max"))
				{
					channel.MaxData = ReadDouble();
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
		/// Reads a IVideoItemNode interface.
		/// </summary>
		/// <param name="videoItemNode">Video Item Node to be created.</param>
		public void Read(IVideoItemNode videoItemNode)
		{
			while (true)
			{
				// A video item is a frame plus two integer reference ids, which are stored as
				// read.
				if (m_reader.IsStartElement("frame"))
				{
					m_reader.ReadStartElement();
					Read(videoItemNode as IFrame);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("rfid"))
				{
					videoItemNode.ReferenceId = ReadInt();
				}
				else if (m_reader.IsStartElement("dtid"))
				{
					videoItemNode.DeviceTrackReferenceId = ReadInt();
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
		/// Reads a IImageNode interface.
		/// </summary>
		/// <param name="imageNode">Image node to be created.</param>
		public void Read(IImageNode imageNode)
		{
			while (true)
			{
				// Source and destination rectangles are IData values inside wrappers; ResourceId
				// is a plain string read from the element itself.
				if (m_reader.IsStartElement("node"))
				{
					m_reader.ReadStartElement();
					Read(imageNode as INode);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("srcrct"))
				{
					m_reader.ReadStartElement();
					imageNode.SourceRect = ReadIDataRect2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("dstrct"))
				{
					m_reader.ReadStartElement();
					imageNode.DestRect = ReadIDataRect2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("rsrcid"))
				{
					imageNode.ResourceId = ReadString();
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
		/// Reads a IVideoNode interface.
		/// </summary>
		/// <param name="videoNode">Video node to be created.</param>
		public void Read(IVideoNode videoNode)
		{
			while (true)
			{
				// The node part comes from "node"; every field after the two rectangles is a plain
				// value read directly from its element.
				if (m_reader.IsStartElement("node"))
				{
					m_reader.ReadStartElement();
					Read(videoNode as INode);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("srcrct"))
				{
					m_reader.ReadStartElement();
					videoNode.SourceRect = ReadIDataRect2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("dstrct"))
				{
					m_reader.ReadStartElement();
					videoNode.DestRect = ReadIDataRect2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("iml"))
				{
					videoNode.IsMedialess = ReadBoolean();
				}
				else if (m_reader.IsStartElement("mp"))
				{
					videoNode.MediaPath = ReadString();
				}
				else if (m_reader.IsStartElement("pp"))
				{
					videoNode.PreviewPath = ReadString();
				}
				else if (m_reader.IsStartElement("pd"))
				{
					videoNode.PDPreviewPath = ReadString();
				}
				else if (m_reader.IsStartElement("ci"))
				{
					videoNode.CueIn = ReadLong();
				}
				else if (m_reader.IsStartElement("co"))
				{
					videoNode.CueOut = ReadLong();
				}
				else if (m_reader.IsStartElement("frn"))
				{
					videoNode.FrameRateNumerator = ReadInt();
				}
				else if (m_reader.IsStartElement("frd"))
				{
					videoNode.FrameRateDenominator = ReadInt();
				}
				else if (m_reader.IsStartElement("ftyp"))
				{
					// FrameType stays an int, while VideoOrientation below is cast to its enum
					// without a range check.
					videoNode.FrameType = ReadInt();
				}
				else if (m_reader.IsStartElement("par"))
				{
					videoNode.PixelAspectRatio = ReadDouble();
				}
				else if (m_reader.IsStartElement("vo"))
				{
					videoNode.VideoOrientation = (VideoOrientationEnum)ReadInt();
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
		/// Reads the ITextNode interface.
		/// </summary>
		/// <param name="textNode">Node being created; Needs to implement the ITextNode interface.</param>
		public void Read(ITextNode textNode)
		{
			while (true)
			{
				// The shape part comes from the "shape" wrapper; text, position, box size and
				// orientation are IData values read from inside their wrappers.
				if (m_reader.IsStartElement("shape"))
				{
					m_reader.ReadStartElement();
					Read(textNode as IShape);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("txt"))
				{
					m_reader.ReadStartElement();
					textNode.Text = ReadIDataString();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("pos"))
				{
					m_reader.ReadStartElement();
					textNode.Position = ReadIDataVector2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("txbxsz"))
				{
					m_reader.ReadStartElement();
					textNode.TextBoxSize = ReadIDataVector2();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("or"))
				{
					m_reader.ReadStartElement();
					textNode.Orientation = ReadIDataDouble();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("tat"))
				{
					m_reader.ReadStartElement();
					// TextAttribute is filled in place, so the text node must already hold one
					// when "tat" has content.
					Read(textNode.TextAttribute);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("tatd"))
				{
					m_reader.ReadStartElement();
					bool isVoidData = false;
					// Only an IData<TextAttribute> result replaces TextAttributeData; null or
					// another data type leaves the current value, and isVoidData is not used.
					var tatd = ReadIData(out isVoidData) as IData<TextAttribute>;
					if (tatd != null)
					{
						textNode.TextAttributeData = tatd;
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
		}

		/// <summary>
		/// Reads the IKeywordNode interface.
		/// </summary>
		/// <param name="keywordNode">Node being created; Needs to implement the IKeywordNode interface.</param>
		public void Read(IKeywordNode keywordNode)
		{
			while (true)
			{
				// The text part comes from the "text" wrapper through Read(ITextNode), whose
				// "shape" wrapper leads on to Read(IShape) and Read(INode).
				if (m_reader.IsStartElement("text"))
				{
					m_reader.ReadStartElement();
					Read(keywordNode as ITextNode);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("kwstr"))
				{
					keywordNode.KeywordString = ReadString();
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
		/// Reads the IDescriptionNode interface.
		/// </summary>
		/// <param name="descriptionNode">Node being created; Needs to implement the IDescriptionNode interface.</param>
		public void Read(IDescriptionNode descriptionNode)
		{
			while (true)
			{
				// Same layout as a keyword node, with an integer description id in place of the
				// keyword string.
				if (m_reader.IsStartElement("text"))
				{
					m_reader.ReadStartElement();
					Read(descriptionNode as ITextNode);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("dscrid"))
				{
					descriptionNode.DescriptionId = ReadInt();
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
		/// Reads a LineAttribute Object.
		/// </summary>
		/// <param name="lineAttribute">Object being created; Needs to implement the ILinerAttribute interface.</param>
		public void Read(LineAttribute lineAttribute)
		{
			// Stroke is cleared before the loop, so a missing "strk" element, or one whose brush
			// ReadIBrush does not recognise, leaves the attribute with no stroke. StrokeThickness
			// is not reset and keeps its earlier value when absent.
			lineAttribute.Stroke = null;
			while (true)
			{
				if (m_reader.IsStartElement("strk"))
				{
					m_reader.ReadStartElement();
					lineAttribute.Stroke = ReadIBrush();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("sthk"))
				{
					lineAttribute.StrokeThickness = ReadDouble();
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
		/// Reads a FillAttribute object.
		/// </summary>
		/// <param name="fillAttribute">Object being created; object needs to implement the IFillAttribute interface.</param>
		public void Read(FillAttribute fillAttribute)
		{
			// FillBrush is cleared first, so a missing or unrecognised "flbr" brush leaves the
			// attribute with none.
			fillAttribute.FillBrush = null;

			while (true)
			{
				if (m_reader.IsStartElement("flbr"))
				{
					m_reader.ReadStartElement();
					fillAttribute.FillBrush = ReadIBrush();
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
		/// Reads a ArrowAttribute object.
		/// </summary>
		/// <param name="arrowAttribute">Object being created; object needs to implement the IArrowAttribute interface.</param>
		public void Read(ArrowAttribute arrowAttribute)
		{
			while (true)
			{
				if (m_reader.IsStartElement("artp"))
				{
					arrowAttribute.ArrowType = (ArrowTypeEnum)ReadInt();
				}
				else if (m_reader.IsStartElement("arsz"))
				{
					// Size is a plain vector read from the element itself, not an IData value.
					arrowAttribute.Size = ReadVector2();
				}
				else if (m_reader.IsStartElement("arrhp"))
				{
					arrowAttribute.RelativeHeadPosition = ReadDouble();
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
		/// Reads a TextAttribute object.
		/// </summary>
		/// <param name="textAttribute">Object being created.</param>
		public void Read(TextAttribute textAttribute)
		{
			// Unlike the line and fill attributes, nothing is reset here: a text attribute without
			// "strk" keeps its earlier stroke.
			while (true)
			{
				if (m_reader.IsStartElement("fam"))
				{
					textAttribute.FontFamily = ReadString();
				}
				else if (m_reader.IsStartElement("wt"))
				{
					// The weight and both alignments are cast from stored integers without a range
					// check.
					textAttribute.FontWeight = (FontWeight)ReadInt();
				}
				else if (m_reader.IsStartElement("it"))
				{
					textAttribute.Italic = ReadBoolean();
				}
				else if (m_reader.IsStartElement("ul"))
				{
					textAttribute.Underline = ReadBoolean();
				}
				else if (m_reader.IsStartElement("sz"))
				{
					textAttribute.Size = ReadDouble();
				}
				else if (m_reader.IsStartElement("strk"))
				{
					m_reader.ReadStartElement();
					textAttribute.Stroke = ReadIBrush();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("ha"))
				{
					textAttribute.HorizontalAlignment = (HorizontalAlignment)ReadInt();
				}
				else if (m_reader.IsStartElement("va"))
				{
					textAttribute.VerticalAlignment = (VerticalAlignment)ReadInt();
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
		/// Reads a IBrush interface.
		/// </summary>
		/// <returns>IBrush interface read from stream.</returns>
		public IBrush ReadIBrush()
		{
			// Reads at most one brush element and does not loop. Only "scb" is recognised; any
			// other element is skipped and null is returned, and if the reader is not on a start
			// element, as in an empty wrapper, null is returned without moving. Callers close
			// their wrapper right after, so a wrapper holding a second element would make their
			// ReadEndElement throw.
			IBrush IBrush = null;
			if (m_reader.IsStartElement("scb"))
			{
				var scb = new SolidColorBrush();
				m_reader.ReadStartElement();
				// The SolidColorBrush overload reads its "clr" child through ReadColor.
				Read(scb);
				m_reader.ReadEndElement();
				IBrush = scb;
			}
			else if (m_reader.IsStartElement())
			{
				m_reader.Skip();
			}
			return IBrush;
		}

		/// <summary>
		/// Reads a SolidColorBrush object.
		/// </summary>
		/// <param name="solidColorBrush">Object being created.</param>
		public void Read(SolidColorBrush solidColorBrush)
		{
			while (true)
			{
				if (m_reader.IsStartElement("clr"))
				{
					m_reader.ReadStartElement();
					solidColorBrush.Color = ReadColor();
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
		/// Reads a Color object.
		/// </summary>
		/// <returns>Color object read from stream.</returns>
		public Color ReadColor()
		{
			// Channels missing from the XML keep the values of a new Color; each channel present
			// is an IData double read from inside its wrapper.
			var c = new Color();
			while (true)
			{
				if (m_reader.IsStartElement("r"))
				{
					m_reader.ReadStartElement();
					c.R = ReadIDataDouble();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("g"))
				{
					m_reader.ReadStartElement();
					c.G = ReadIDataDouble();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("b"))
				{
					m_reader.ReadStartElement();
					c.B = ReadIDataDouble();
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("a"))
				{
					m_reader.ReadStartElement();
					c.A = ReadIDataDouble();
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
			return c;
		}

		/// <summary>
		/// Reads a PointList object from the stream.
		/// </summary>
		/// <param name="points">List of IData interfaces.</param>
		public void Read(PointList points)
		{
			// The list is cleared first, so reading replaces the points. ReadIDataVector2 is
			// called until it reports isVoidData as false, and each non-null point is appended in
			// order. For example, calls giving A with true, B with true, then null with false
			// leave [A, B]; a non-null point from the last call is still added, because the add
			// comes before the loop test.
			points.Clear();
			bool isVoidData;
			do
			{
				isVoidData = true;
				var point = ReadIDataVector2(out isVoidData);
				if (point != null)
				{
					points.Add(point);
				}
			} while (isVoidData);
		}

		/// <summary>
		/// Reads a DrawingDocumentWithDataSourceList object.
		/// </summary>
		/// <param name="d">Object being read.</param>
		public void Read(DrawingDocumentWithDataSourceList d)
		{
			// The document and the data source list are independent parts and may come in either
			// order.
			while (true)
			{
				if (m_reader.IsStartElement("DrawingDocument"))
				{
					m_reader.ReadStartElement();
					// A new Document replaces any earlier one. It is read through the IDocument
					// overload, which passes errors on.
					d.DrawingDocument = new Document();
					Read(d.DrawingDocument);
					m_reader.ReadEndElement();
				}
				else if (m_reader.IsStartElement("DataSources"))
				{
					m_reader.ReadStartElement();
					// A "DataSources" element replaces the list with a new one, so sources from
					// before the call are dropped; if the element is absent, DataSources is left
					// as it was.
					d.DataSources = new List<IDataSource>();
					while (true)
					{
						if (m_reader.IsStartElement("DataSource"))
						{
							m_reader.ReadStartElement();
							// Each source comes from DataSource.CreateDataSource and reads its own
							// info and data straight from the shared reader; ReadInfo and ReadData
							// must stop at the end tag of their wrappers, which are closed here.
							var ds = DataSource.CreateDataSource();
							while (true)
							{
								if (m_reader.IsStartElement("DataSourceInfo"))
								{
									m_reader.ReadStartElement();
									ds.ReadInfo(m_reader);
									m_reader.ReadEndElement();
								}
								else if (m_reader.IsStartElement("DataSourceData"))
								{
									m_reader.ReadStartElement();
									ds.ReadData(m_reader);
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
							m_reader.ReadEndElement();
							// A source is added only after its wrapper is closed, so if reading it
							// throws, it is not in the list.
							d.DataSources.Add(ds);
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
					// Closes "DataSources" after the last "DataSource".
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
	}
}
