/*
 * Holds one channel of a data graph: a series of double values with optional line, fill and text
 * attributes, flags, and a stored value range. The range lives in two private fields that MinData,
 * MaxData, SetDataRange and GetDataRange all read and write, so the four always agree. Clone
 * builds a new channel from the data, line and fill attributes, flags and range.
 */
using System;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{
    public class DataGraphChannel
    {
        public DataGraphChannel()
        {
        }

        public IData<double> Data { get; set; }

        public LineAttribute LineAttribute { get; set; }

        public FillAttribute FillAttribute { get; set; }

        public TextAttribute TextAttribute { get; set; }

        public DataGraphChannelFlags Flags { get; set; }

        public DataGraphChannelTempFlags TempFlags { get; set; }

        public double MinData
        {
            get { return m_minData; }
            set { m_minData = value; }
        }

        public double MaxData
        {
            get { return m_maxData; }
            set { m_maxData = value; }
        }

        public void SetDataRange(double minData, double maxData)
        {
            m_minData = minData;
            m_maxData = maxData;
        }

        /// <summary>
        /// Always returns true. The out values are the stored range, which is 0 and 0 until
        /// something sets it.
        /// </summary>
        public bool GetDataRange(out double minData, out double maxData)
        {
            minData = m_minData;
            maxData = m_maxData;
            return true;
        }

        public DataGraphChannel Clone()
        {
            DataGraphChannel channel = new DataGraphChannel();
            // Data must be non-null here, or this line throws. Its Clone result is cast back to
            // IData<double>.
            channel.Data = (IData<double>)this.Data.Clone();
            // An attribute is cloned only when present, so a null attribute stays null in the
            // copy.
            channel.LineAttribute = this.LineAttribute != null ? LineAttribute.Clone() : null;
            channel.FillAttribute = this.FillAttribute != null ? FillAttribute.Clone() : null;
            channel.Flags = this.Flags;
            channel.m_minData = this.m_minData;
            channel.m_maxData = this.m_maxData;
            return channel;
        }

        private double m_minData;
        private double m_maxData;
    }
}
