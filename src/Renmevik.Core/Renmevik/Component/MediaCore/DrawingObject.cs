/*
 * Holds the drawing state for one drawing node: its visual objects, a visibility flag, eight 2D
 * points, double data buffers created on demand, and a clock measured from a start time. ResetTime
 * sets the origin that UpdateTime measures NodeTime from. Disposal releases the buffers' data and
 * the visual objects together.
 */
using System;
using System.Collections.Generic;

using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;

namespace Renmevik.Component.MediaCore
{    
    public class DrawingObject : DisposableObject
    {
        /// <summary> 
        /// Constructor that create the drawing state objects
        /// </summary> 
        /// <param name="drawingNode">Associated drawing node</param> 
        public DrawingObject(INode drawingNode)
        {
            m_drawingNode = drawingNode;
            m_visualObjects = new List<IVisualObject>();

            // The origin stays long.MinValue until ResetTime sets a real one.
            m_absoluteNodeTime0 = long.MinValue;
            m_nodeTime = 0;
            m_isVisible = false;

            m_timeStamp = 0;

            // The array has a fixed length of eight and is exposed as is, so callers fill it in
            // place.
            m_points = new Vector2[8];
        }

        /// <summary>
        /// Each buffer is detached with SetData(null) before the list is dropped, and each non-null
        /// visual object is disposed. Both lists end up null, so VisualObjects returns null
        /// afterwards, while DataBuffers would build a new empty list.
        /// </summary>
        protected override void DisposeDerived()
        {
            if (m_dataBuffers != null)
            {
                for (int i = 0; i < m_dataBuffers.Count; i++)
                {
                    if (m_dataBuffers[i] != null)
                    {
                        m_dataBuffers[i].SetData(null);
                    }
                }
                m_dataBuffers.Clear();
                m_dataBuffers = null;
            }
            foreach (IVisualObject visualObject in VisualObjects)
            {
                if (visualObject != null)
                {
                    visualObject.Dispose();
                }
            }
            m_visualObjects.Clear();
            m_visualObjects = null;
        }

        public INode DrawingNode { get { return m_drawingNode; } }
        public List<IVisualObject> VisualObjects { get { return m_visualObjects; } }
        public Int64 NodeTime { get { return m_nodeTime; } }
        public bool IsVisible { get { return m_isVisible; } set { m_isVisible = value; } }
        public Int64 TimeStamp { get { return m_timeStamp; } }
        public Vector2[] Points { get { return m_points; } }

        /// <summary>
        /// The list is created on first access, so an object that never asks for buffers carries
        /// none.
        /// </summary>
        public List<IDataBuffer<Double>> DataBuffers
        {
            get
            {
                if (m_dataBuffers == null)
                {
                    m_dataBuffers = new List<IDataBuffer<Double>>();
                }

                return m_dataBuffers;
            }
        }

        /// <summary> 
        /// ResetTime
        /// </summary> 
        /// <param name="time">Time</param> 
        public void ResetTime(Int64 time)
        {
            // Makes time the new origin: NodeTime restarts at 0 and TimeStamp keeps the absolute
            // value.
            m_absoluteNodeTime0 = time;
            m_nodeTime = 0;
            m_timeStamp = time;
        }

        /// <summary> 
        /// Set the node time
        /// </summary> 
        /// <param name="time">Time</param> 
        public void UpdateTime(Int64 time)
        {
            // NodeTime is the offset from the last ResetTime origin; for example, ResetTime(1000)
            // followed by UpdateTime(1250) gives NodeTime 250 and TimeStamp 1250.
            m_nodeTime = time - m_absoluteNodeTime0;
            m_timeStamp = time;
        }

        private INode m_drawingNode = null;
        private List<IVisualObject> m_visualObjects;
        private Int64 m_absoluteNodeTime0;
        private Int64 m_nodeTime;
        private bool m_isVisible;
        private Int64 m_timeStamp;
        private Vector2[] m_points;
        private List<IDataBuffer<Double>> m_dataBuffers;
    }
};
