/*
 * A rectangular shape that also holds a reference id, an audio Uri, a state and a temporary group.
 * Its top-left corner and size come from time-varying data. Anchor reads build the rectangle from
 * position to position plus size at the requested time, and anchor writes turn an edited rectangle
 * back into a corner and a size. Every property setter raises a change notification under the
 * property's own name. Beyond what the base copies, DeepCopyTo copies only the position and size
 * data.
 */
using System;
using Renmevik.Math;
using Renmevik.Common;
using Renmevik.Model.Data;


namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// AudioAnnotationNode class
	/// </summary>
	public class AudioAnnotationNode : Shape, IAudioAnnotationNode
	{
		#region IAudioAnnotationNode interface

		public event AudioAnnotationActionTriggeredHandler ActionTriggered;

		public int ReferenceId
		{
			get { return m_referenceId; }
			set { m_referenceId = value; RaisePropertyChanged("ReferenceId"); }
		}

		public IData<Vector2> Position
		{
			get { return m_position; }
			set { m_position = value; RaisePropertyChanged("Position"); }
		}

		public IData<Vector2> Size
		{
			get { return m_size; }
			set { m_size = value; RaisePropertyChanged("Size"); }
		}

		public Uri AudioUrl
		{
			get { return m_audioUrl; }
			set { m_audioUrl = value; RaisePropertyChanged("AudioUrl"); }
		}

		public AudioAnnotationNodeState State
		{
			get { return m_state; }
			set { m_state = value; RaisePropertyChanged("State"); }
		}

		public IGroup TempGroup
		{
			get { return m_tempGroup; }
			set { m_tempGroup = value; RaisePropertyChanged("TempGroup"); }
		}

		#endregion

		#region IShape interface

		/// <summary>
		/// Get the position of a specified anchor control point in this shape
		/// </summary>
		public override Vector2 GetAnchorPos(int index, DataTime time)
		{
			// The rectangle runs from the position to position plus size. For example, position
			// (10,20) and size (30,40) give corners (10,20) and (40,60), and Anchor picks the
			// point for the index.
			Vector2 p0 = m_position.GetValue(time);
			Vector2 size = m_size.GetValue(time);
			return Anchor.GetAnchorPosFromRect(new Rect2(p0, p0 + size), index);
		}

		/// <summary>
		/// Set the position of a specified anchor control poing in this shape
		/// </summary>
		public override void SetAnchorPos(int index, DataTime time, Vector2 pos)
		{
			Vector2 p0 = m_position.GetValue(time);
			Vector2 size = m_size.GetValue(time);
			// The edited rectangle is split back into its P00 corner and its Size, and both are
			// written at the same time, so position and size stay consistent for that time.
			Rect2 rect = Anchor.GetRectFromModifiedAnchorPos(new Rect2(p0, p0 + size), index, pos);
			DataHelper.SetValue(m_position, time, rect.P00);
			DataHelper.SetValue(m_size, time, rect.Size);
		}

		#endregion

		#region ICloneable methods

		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			AudioAnnotationNode aan = (AudioAnnotationNode) target;

			// Position and size are cloned rather than shared, so editing the copy's geometry
			// leaves this node's data alone.
			aan.m_position = (IData<Vector2>)m_position.Clone();
			aan.m_size = (IData<Vector2>)m_size.Clone();
		}

		public override object Clone()
		{
			// The parameterless constructor leaves position and size null until DeepCopyTo assigns
			// them.
			AudioAnnotationNode audioAnnotationNode = new AudioAnnotationNode();
			DeepCopyTo(audioAnnotationNode);		
			return audioAnnotationNode;
		}

		#endregion

		#region IVisitable interface

		public override void Accept(IVisitor visitor)
		{
			// Visitors that handle IAudioAnnotationNode receive this node; any other visitor falls
			// back to the base shape's handling.
			IVisitor<IAudioAnnotationNode> audioAnnotationNodeVisitor = visitor as IVisitor<IAudioAnnotationNode>;
			if (audioAnnotationNodeVisitor != null)
			{
				audioAnnotationNodeVisitor.Visit(this);
			}
			else
			{
				base.Accept(visitor);
			}		
		}


		#endregion

		private IData<Vector2> m_position;
		private IData<Vector2> m_size;
		private int m_referenceId;
		private Uri m_audioUrl;
		private AudioAnnotationNodeState m_state;
		private IGroup m_tempGroup;
	}
}
