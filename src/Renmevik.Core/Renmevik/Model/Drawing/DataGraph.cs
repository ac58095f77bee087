/*
 * A rectangular shape spanned by two corner points from time-varying data. It carries a list of
 * channels, text settings, the text and last rendered box of a sync button, and past and future
 * durations. Channels are appended through AddChannel and exposed through a read-only wrapper over
 * the same list, so callers see additions but cannot change the list. Only the corner setters
 * raise change notifications. Cloning copies the corners, the durations and each channel, but not
 * the text settings or the sync button fields.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Renmevik.Math;
using Renmevik.Common;
using Renmevik.Model.Data;


namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// DataGraph class
	/// </summary>
	public class DataGraph : Shape, IDataGraph
	{
		public DataGraph() : this(Vector2.Invalid(), Vector2.Invalid()) { }

		public DataGraph(Vector2 p0, Vector2 p1) 
			: this(new Vector2ConstData(p0), new Vector2ConstData(p1)) { }

		public DataGraph(IData<Vector2> p0, IData<Vector2> p1)
		{
			m_p0 = p0;
			m_p1 = p1;
			// The read-only wrapper is built once over m_channels and reflects later additions
			// without being rebuilt.
			m_channels = new List<DataGraphChannel>();
			m_readOnlyChannels = new ReadOnlyCollection<DataGraphChannel>(m_channels);
			m_anchors = Anchor.CreateAnchorListForRect();
		}

		public IData<Vector2>  P0
		{
			get { return m_p0; }
			// Unlike the text, duration and sync button properties below, changing a corner raises
			// a change notification.
			set 
			{
				m_p0 = value; 
				RaisePropertyChanged("P0"); 
			}
		}

		public IData<Vector2> P1
		{
			get { return m_p1; }
			set 
			{ 
				m_p1 = value; 
				RaisePropertyChanged("P1"); 
			}
		}

		public void AddChannel(DataGraphChannel channel)
		{
			// There is no null or duplicate check, so the same channel can be added more than once
			// and is then counted twice.
			m_channels.Add(channel);
		}

		public int ChannelCount
		{
			get { return m_readOnlyChannels.Count; }
		}

		public ReadOnlyCollection<DataGraphChannel> Channels
		{
			get { return m_readOnlyChannels; }
		}

		public TextAttribute TextAttribute
		{
			get { return m_textAttribute; }
			set { m_textAttribute = value; }
		}

		public long PastDuration
		{
			get { return m_pastDuration; }
			set { m_pastDuration = value; }
		}

		public long FutureDuration
		{
			get { return m_futureDuration; }
			set { m_futureDuration = value; }
		}

		public string SyncButtonText
		{
			get { return m_syncButtonText; }
			set { m_syncButtonText = value; }
		}

		public TextAttribute SyncButtonTextAttribute
		{
			get { return m_syncButtonTextAttribute; }
			set { m_syncButtonTextAttribute = value; }
		}

		public Rect2 RenderedSyncButtonBoundingBox
		{
			get { return m_renderedSyncButtonBoundingBox; }
			set { m_renderedSyncButtonBoundingBox = value; }
		}

		#region IShape methods

		/// <summary>
		/// Get the position of a specified anchor control point in this shape
		/// </summary>
		public override Vector2 GetAnchorPos(int index, DataTime time)
		{
			// P0 and P1 are used directly as the rectangle's corners and are not reordered here.
			return Anchor.GetAnchorPosFromRect(new Rect2(m_p0.GetValue(time), m_p1.GetValue(time)), index);
		}

		/// <summary>
		/// Set the position of a specified anchor control point in this shape
		/// </summary>
		public override void SetAnchorPos(int index, DataTime time, Vector2 pos)
		{
			Rect2 newPos = Anchor.GetRectFromModifiedAnchorPos(new Rect2(m_p0.GetValue(time), m_p1.GetValue(time)), 
				index, pos);
			// The edited rectangle's P00 and P11 corners replace P0 and P1, and both are written
			// at the same time.
			DataHelper.SetValue(m_p0, time, newPos.P00);
			DataHelper.SetValue(m_p1, time, newPos.P11);
		}


		#endregion



		#region ICLoneable methods

		public override void DeepCopyTo(IObjectBase target)
		{
			base.DeepCopyTo(target);
			DataGraph dataGraph = (DataGraph) target;

			dataGraph.m_p0 = (IData<Vector2>)m_p0.Clone();
			dataGraph.m_p1 = (IData<Vector2>)m_p1.Clone();
			dataGraph.m_pastDuration = m_pastDuration;
			dataGraph.m_futureDuration = m_futureDuration;

			// Each channel is cloned and appended, and the target's existing channels are kept.
			// Clone therefore passes a freshly built DataGraph whose channel list is empty.
			for (int i = 0; i < m_readOnlyChannels.Count; ++i)
			{
				DataGraphChannel channel = m_readOnlyChannels[i].Clone();
				dataGraph.m_channels.Add(channel);
			}
		}

		public override object Clone()
		{
			// The parameterless constructor starts with invalid corners and no channels, and
			// DeepCopyTo then overwrites the corners and fills the channels.
			DataGraph dataGraph = new DataGraph();
			DeepCopyTo(dataGraph);		
			return dataGraph;
		}

		#endregion

		#region IVisitable interface

		public override void Accept(IVisitor visitor)
		{
			// Visitors that handle IDataGraph receive this graph; any other visitor falls back to
			// the base shape's handling.
			IVisitor<IDataGraph> dataGraphVisitor = visitor as IVisitor<IDataGraph>;
			if (dataGraphVisitor != null)
			{
				dataGraphVisitor.Visit(this);
			}
			else
			{
				base.Accept(visitor);
			}		
		}

		#endregion

		protected IData<Vector2> m_p0;
		protected IData<Vector2> m_p1;
		protected List<DataGraphChannel> m_channels;
		protected ReadOnlyCollection<DataGraphChannel> m_readOnlyChannels;
		// The past and future time range to display
		private long m_pastDuration;
		private long m_futureDuration;

		private TextAttribute m_textAttribute;
		private string m_syncButtonText;
		private TextAttribute m_syncButtonTextAttribute;
		private Rect2 m_renderedSyncButtonBoundingBox;
	}
}
