/*
 * A text shape whose text, position, box size and orientation are data values, with text
 * attributes, editing state, a selection and cached layout boxes. Position and box size start
 * invalid. The anchors work on the rectangle from the position to the position plus the size:
 * while the size is invalid, moving an anchor sets the position directly, and once a size exists,
 * anchor moves resize that rectangle. Anchors show only when the box has a valid, non-zero size
 * and the text is constant and not locked. Cloning copies the data values and attributes, while
 * the cached layout, selection and editing state keep the clone's defaults.
 */
using System;
using System.Collections.Generic;
using Renmevik.Model.Data;
using Renmevik.Math;

namespace Renmevik.Model.Drawing
{
	public class TextNode : Shape, ITextNode
	{
		//===============================================================
		// Members
		//===============================================================
		// values

		protected IData<string> m_text;
		protected IData<Vector2> m_position;
		protected IData<Vector2> m_textBoxSize;
		/// <summary>
		/// Orientation is stored and cloned but not used by the anchor code here.
		/// </summary>
		protected IData<double> m_orientation;
		protected TextAttribute m_textAttribute;
		protected bool m_isEditing;
		
		/// <summary>
		/// The selection is kept as plain ints, with no range check against the text length in this
		/// class.
		/// </summary>
		private int m_selectionStart;
		private int m_selectionLength;

		// cached values
		protected Rect2 m_renderedBoundingBox;
		/// <summary>
		/// Both caches are filled from outside through their public properties, and the list stays
		/// null until then.
		/// </summary>
		protected List<Rect2> m_charBoundingBoxes;
		protected IData<TextAttribute> m_textAttributeData;
		
		//===============================================================
		// Construction
		//===============================================================
		
		public TextNode() : this(String.Empty)
		{}
		
		public TextNode( string text )
		{
			m_text = new StringConstData( text );
			// An invalid position and size mark a node that has not been placed or sized yet;
			// AnchorCount and SetAnchorPos both test for this.
			m_position = new Vector2ConstData( Vector2.Invalid() );
			m_textBoxSize = new Vector2ConstData( Vector2.Invalid() );
			m_orientation = new DoubleConstData(0);
			m_textAttribute = new TextAttribute();
			m_isEditing = false;
			m_selectionStart = 0;
			m_selectionLength = 0;
			m_charBoundingBoxes = null;
			
			// GetAnchorPos and SetAnchorPos use the same rectangle anchor layout through the
			// Anchor helpers.
			m_anchors = Anchor.CreateAnchorListForRect();
		}
		
		//===============================================================
		// Interface
		//===============================================================

		public IData<string> Text
		{
			get { return m_text; }
			// The setters only store and notify, and the cached bounding boxes are not cleared
			// here.
			set { m_text = value; RaisePropertyChanged("Text"); }
		}
		
		public IData<Vector2> Position
		{
			get { return m_position; }
			set { m_position = value; RaisePropertyChanged("Position"); }
		}

		public IData<Vector2> TextBoxSize
		{
			get { return m_textBoxSize; }
			set { m_textBoxSize = value; RaisePropertyChanged("TextBoxSize"); }
		}
		
		public IData<double> Orientation
		{
			get { return m_orientation; }
			set { m_orientation = value; RaisePropertyChanged("Orientation"); }
		}
		
		public TextAttribute TextAttribute
		{
			get { return m_textAttribute; }
			set { m_textAttribute = value; RaisePropertyChanged("TextAttribute"); }
		}
		
		public IData<TextAttribute> TextAttributeData
		{
			get { return m_textAttributeData; }
			set { m_textAttributeData = value; RaisePropertyChanged("TextAttributeData"); }
		}
		
		public bool IsEditing
		{
			get { return m_isEditing; }
			set { m_isEditing = value; RaisePropertyChanged("IsEditing"); }
		}
		
		public int SelectionStart
		{
			get { return m_selectionStart; }
			set { m_selectionStart = value; RaisePropertyChanged("SelectionStart"); }
		}
		
		public int SelectionLength
		{
			get { return m_selectionLength; }
			set { m_selectionLength = value; RaisePropertyChanged("SelectionLength"); }
		}
		

		//===============================================================
		// cached values are not part of the publis API. They are marked public
		// only for performance OPTIMIZATION purpose

		public Rect2 RenderedBoundingBox
		{
			get { return this.m_renderedBoundingBox; }
			set { this.m_renderedBoundingBox = value; }
		}
		
		public List<Rect2> CharBoundingBoxes
		{
			get { return this.m_charBoundingBoxes; }
			set { this.m_charBoundingBoxes = value; }
		}
		
		//===============================================================
		// INode Implementation
		//===============================================================

		override public int AnchorCount
		{
			get
			{
				// The size is read at DataTime.Zero, so the count does not follow an animated box
				// size.
				Vector2 size = m_textBoxSize.GetValue( DataTime.Zero );
				if ( !size.IsValid || size.X == 0 || size.Y == 0 )
				{
					// don't show anchors if text editing has not been started yet.
					return 0;
				}
				
				// Example: a 100 by 30 box holding constant text returns the full anchor count,
				// while the same box with animated text or the TextLocked flag returns 0.
				if ( m_text is StringConstData && !this.IsFlagSet( NodeFlags.TextLocked ) )
				{
					// Show anchors only if the text is not animated
					return this.m_anchors.Count;
				}
				else
				{
					return 0;
				}
			}
		}
		
		override public Vector2 GetAnchorPos(int index, DataTime time )
		{
			Vector2 pos = m_position.GetValue(time);
			Vector2 size = m_textBoxSize.GetValue(time);
			// Example: position (10, 20) and size (100, 30) give the rectangle from (10, 20) to
			// (110, 50).
			Rect2 rect = new Rect2( pos, pos + size);
			return Anchor.GetAnchorPosFromRect(rect, index);
		}

		override public void SetAnchorPos(int index, DataTime time, Vector2 pos )
		{
			Vector2 size = m_textBoxSize.GetValue(time);
			
			// if the size has not been specified yet, directly set the position
			if ( !size.IsValid )
			{
				// With no size yet, the moved anchor point becomes the position, whatever its
				// index.
				DataHelper.SetValue( m_position, time, pos );
				return;
			}
				
			// The same corner-point rectangle as in GetAnchorPos: the position and the position plus
			// the size.
			Vector2 position = m_position.GetValue(time);
			Rect2 rect = new Rect2( position, position + size);
			// The helper returns the rectangle after moving the chosen anchor, and its P00 corner
			// and size are then written back at the given time.
			Rect2 newRect = Anchor.GetRectFromModifiedAnchorPos( rect, index, pos );
			DataHelper.SetValue( m_position, time, newRect.P00);
			DataHelper.SetValue( m_textBoxSize, time, newRect.Size);
		}
		
		//===============================================================
		// ICloneable
		//===============================================================
		
		override public void DeepCopyTo( IObjectBase target )
		{
			base.DeepCopyTo(target);
			TextNode clone = (TextNode) target;
			// The cached bounding boxes, the selection and IsEditing are not copied.
			clone.m_text = (IData<string>) m_text.Clone();
			clone.m_position = (IData<Vector2>) m_position.Clone();
			clone.m_textBoxSize = (IData<Vector2>) m_textBoxSize.Clone();
			clone.m_orientation = (IData<double>) m_orientation.Clone();
			clone.m_textAttribute = m_textAttribute.Clone();
			clone.m_textAttributeData = m_textAttributeData != null ? (IData<TextAttribute>)m_textAttributeData.Clone() : null;
		}
		
		override public object Clone()
		{
			// The clone starts with the constructor defaults, including its own anchor list,
			// before DeepCopyTo overwrites the copied fields.
			TextNode clone = new TextNode();
			this.DeepCopyTo( clone );
			return clone;
		}

		//===============================================================
		// IVisitable
		//===============================================================

		override public void Accept(IVisitor visitor)
		{
			IVisitor<ITextNode> meVisitor = visitor as IVisitor<ITextNode>;
			if ( meVisitor != null )
			{
				meVisitor.Visit( this );
				return;
			}

			base.Accept( visitor );
		}
	}
}
