/*
 * Holds a media item's duration, frame size, pixel aspect ratio, frame rate and frame type, and
 * moves them in three ways: DataContract serialization over the public properties, a compact XML
 * form with one short element per field, and DeepCopyTo into another instance. The constructor and
 * the XML reader both start from InitializeMembers, so fields they are not given end at the same
 * defaults. The parent reference is only a back-link set by the owner, and neither copying nor
 * either serialization carries it.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;

namespace Renmevik.Library.Base
{
	[DataContract]
	public class MediaProperties : IOwnership, IParentHood
	{
		/// <summary>
		/// The numeric values 0, 1 and 2 are what the XML 'ft' element and FrameTypeAsInt carry, so
		/// reordering the members changes the meaning of stored data.
		/// </summary>
		public enum FrameTypeKind
		{
			Unknown,
			Progressive,
			Interlaced
		}

		private long m_duration;

		private long m_averageTimePerFrame;

		private int m_width;

		private int m_height;

		private double m_pixelAspectRatio;

		private int m_frameRateNumerator;

		private int m_frameRateDenominator;

		private MediaProperties.FrameTypeKind m_frameType;

		private IParentHood m_parent;

		[DataMember]
		public long Duration
		{
			get
			{
				return this.m_duration;
			}
			set
			{
				this.m_duration = value;
			}
		}

		[DataMember]
		public long AverageTimePerFrame
		{
			get
			{
				return this.m_averageTimePerFrame;
			}
			set
			{
				this.m_averageTimePerFrame = value;
			}
		}

		[DataMember]
		public int Width
		{
			get
			{
				return this.m_width;
			}
			set
			{
				this.m_width = value;
			}
		}

		[DataMember]
		public int Height
		{
			get
			{
				return this.m_height;
			}
			set
			{
				this.m_height = value;
			}
		}

		[DataMember]
		public double PixelAspectRatio
		{
			get
			{
				return this.m_pixelAspectRatio;
			}
			set
			{
				this.m_pixelAspectRatio = value;
			}
		}

		[DataMember]
		public int FrameRateNumerator
		{
			get
			{
				return this.m_frameRateNumerator;
			}
			set
			{
				this.m_frameRateNumerator = value;
			}
		}

		[DataMember]
		public int FrameRateDenominator
		{
			get
			{
				return this.m_frameRateDenominator;
			}
			set
			{
				this.m_frameRateDenominator = value;
			}
		}

		/// <summary>
		/// Not a data member; its value is serialized through FrameTypeAsInt instead.
		/// </summary>
		public MediaProperties.FrameTypeKind FrameType
		{
			get
			{
				return this.m_frameType;
			}
			set
			{
				this.m_frameType = value;
			}
		}

		[DataMember]
		public int FrameTypeAsInt
		{
			get
			{
				return (int)this.m_frameType;
			}
			set
			{
				// The int is cast without a range check, so a stored 5 becomes FrameTypeKind value
				// 5, which matches no named member.
				this.m_frameType = (MediaProperties.FrameTypeKind)value;
			}
		}

		public MediaProperties() : this(DefaultFactory.Instance)
		{
		}

		/// <summary>
		/// The factory argument is not kept; only the defaults from InitializeMembers are applied.
		/// </summary>
		protected internal MediaProperties(IElementFactory factory)
		{
			this.InitializeMembers();
		}

		public void DeepCopyTo(MediaProperties target)
		{
			if (target == null)
			{
				throw new ArgumentNullException();
			}
			// Copies every value field but not m_parent, so the target stays attached to its own
			// parent; DerivedDeepCopyTo then lets subclasses copy their extra state.
			target.m_averageTimePerFrame = this.m_averageTimePerFrame;
			target.m_duration = this.m_duration;
			target.m_height = this.m_height;
			target.m_pixelAspectRatio = this.m_pixelAspectRatio;
			target.m_width = this.m_width;
			target.m_frameRateNumerator = this.m_frameRateNumerator;
			target.m_frameRateDenominator = this.m_frameRateDenominator;
			target.m_frameType = this.m_frameType;
			this.DerivedDeepCopyTo(target);
		}

		protected virtual void DerivedDeepCopyTo(MediaProperties target)
		{
		}

		/// <summary>
		/// Only stores the reference. The parent is not told about this child.
		/// </summary>
		/// <summary>
		/// Writes the 'mp' content in its schema order: d, w, h, f, r, fn, fd, ft.
		/// </summary>
		internal void WriteXmlAsEmbedded(XmlWriter writer)
		{
			writer.WriteStartElement("d");
			writer.WriteValue(this.m_duration);
			writer.WriteEndElement();
			writer.WriteStartElement("w");
			writer.WriteValue(this.m_width);
			writer.WriteEndElement();
			writer.WriteStartElement("h");
			writer.WriteValue(this.m_height);
			writer.WriteEndElement();
			writer.WriteStartElement("f");
			writer.WriteValue(this.m_averageTimePerFrame);
			writer.WriteEndElement();
			writer.WriteStartElement("r");
			writer.WriteValue(this.m_pixelAspectRatio);
			writer.WriteEndElement();
			writer.WriteStartElement("fn");
			writer.WriteValue(this.m_frameRateNumerator);
			writer.WriteEndElement();
			writer.WriteStartElement("fd");
			writer.WriteValue(this.m_frameRateDenominator);
			writer.WriteEndElement();
			writer.WriteStartElement("ft");
			writer.WriteValue((int)this.m_frameType);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads the 'mp' content; absent elements keep their defaults, unknown ones are skipped.
		/// </summary>
		internal void ReadXmlAsEmbedded(XmlReader xmlReader)
		{
			// Resetting first means an element missing from the input leaves its default: if r is
			// absent, the aspect ratio becomes 1.0 rather than keeping its previous value.
			this.InitializeMembers();
			while (true)
			{
				// IsStartElement moves past whitespace and comments before it tests, so elements
				// may come in any order, and a repeated element overwrites the earlier value.
				if (xmlReader.IsStartElement("d"))
				{
					this.m_duration = xmlReader.ReadElementContentAsLong();
				}
				else if (xmlReader.IsStartElement("w"))
				{
					this.m_width = xmlReader.ReadElementContentAsInt();
				}
				else if (xmlReader.IsStartElement("h"))
				{
					this.m_height = xmlReader.ReadElementContentAsInt();
				}
				else if (xmlReader.IsStartElement("f"))
				{
					this.m_averageTimePerFrame = xmlReader.ReadElementContentAsLong();
				}
				else if (xmlReader.IsStartElement("r"))
				{
					this.m_pixelAspectRatio = xmlReader.ReadElementContentAsDouble();
				}
				else if (xmlReader.IsStartElement("fn"))
				{
					this.m_frameRateNumerator = xmlReader.ReadElementContentAsInt();
				}
				else if (xmlReader.IsStartElement("fd"))
				{
					this.m_frameRateDenominator = xmlReader.ReadElementContentAsInt();
				}
				else if (xmlReader.IsStartElement("ft"))
				{
					this.m_frameType = (MediaProperties.FrameTypeKind)xmlReader.ReadElementContentAsInt();
				}
				else if (xmlReader.IsStartElement())
				{
					// Skip consumes the whole unknown element, children included, which keeps the
					// reader aligned on the next sibling.
					xmlReader.Skip();
				}
				else
				{
					// Any node that is not a start element, normally the enclosing end tag, ends
					// the loop; the reader is left on it for the caller to consume.
					break;
				}
			}
		}

		public void SetParent(IParentHood parent)
		{
			this.m_parent = parent;
		}

		public IParentHood Parent
		{
			get
			{
				return this.m_parent;
			}
		}

		private void InitializeMembers()
		{
			this.m_duration = 0L;
			this.m_height = 0;
			this.m_width = 0;
			// The aspect ratio defaults to 1.0, while every other number defaults to zero.
			this.m_pixelAspectRatio = 1.0;
			this.m_averageTimePerFrame = 0L;
			this.m_frameRateNumerator = 0;
			this.m_frameRateDenominator = 0;
			this.m_frameType = MediaProperties.FrameTypeKind.Unknown;
		}
	}
}
