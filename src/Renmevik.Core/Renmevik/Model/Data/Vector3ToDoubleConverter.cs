/*
 * Extracts one double from a time-varying Vector3: a single component, or a length over two or
 * three axes, optionally signed. GetValue converts one sample. GetValues converts a whole sampled
 * range by fetching Vector3 samples into a temporary buffer and adding each converted value under
 * the same time. Both routes share the input and index checks and GetDouble, so they agree at each
 * time. The XML form nests the serialized input in a v3d element and stores the index as an
 * integer in dim.
 */
using System.Collections.Generic;
using System.Xml;
using Renmevik.Math;

namespace Renmevik.Model.Data
{
    public class Vector3ToDoubleConverter : BaseData<double>, IInputDataEnumerator
    {
        IData<Vector3> m_vector3Data;
        /// <summary>
        /// Selects what GetDouble extracts; only values from X to LengthXYWithSignY, in the enum's
        /// declared order, are accepted.
        /// </summary>
        Vector3DimIndex m_dimIndex;

        /// <summary>
        /// One-slot array reused by InputDatas and refreshed from m_vector3Data on every call, so
        /// it may hold null.
        /// </summary>
        IData[] m_inputDatas;

        const string Vector3Data_ELEMENT_NAME = "v3d";
        const string DimIndex_ELEMENT_NAME = "dim";

        public Vector3ToDoubleConverter()
        {
        }

        public Vector3ToDoubleConverter(IData<Vector3> vector3Data, Vector3DimIndex dimIndex)
        {
            m_vector3Data = vector3Data;
            m_dimIndex = dimIndex;
        }

        public IData<Vector3> Vector3Data
        {
            get
            {
                return m_vector3Data;
            }
            set
            {
                m_vector3Data = value;
            }
        }

        public Vector3DimIndex DimIndex
        {
            get
            {
                return m_dimIndex;
            }
            set
            {
                m_dimIndex = value;
            }
        }

        public IData[] InputDatas
        {
            get
            {
                if (m_inputDatas == null)
                {
                    m_inputDatas = new IData[1];
                }

                m_inputDatas[0] = m_vector3Data;

                return m_inputDatas;
            }
        }


        /// <summary>
        /// A missing input or an index outside the accepted range gives NaN rather than an
        /// exception.
        /// </summary>
        public override double GetValue(DataTime t)
        {
            if (m_vector3Data == null)
            {
                return double.NaN;
            }

            // The range test relies on the enum's declared order, so an arbitrary integer read
            // from XML is caught here.
            if ((m_dimIndex < Vector3DimIndex.X) || (m_dimIndex > Vector3DimIndex.LengthXYWithSignY))
            {
                return double.NaN;
            }

            Vector3 v = m_vector3Data.GetValue(t);

            return GetDouble(v, m_dimIndex);
        }

        /// <summary>
        /// Returns false without touching valueBuffer when the input is missing, the index is out
        /// of range or the input cannot supply samples. Otherwise it passes the extra sample counts
        /// through to the input unchanged and adds one converted value for each sample the input
        /// returned.
        /// </summary>
        public override bool GetValues(long minTime, long maxTime, long sampleInterval, int additionalSampleCountBeforeTimeRange, int additionalSampleCountAfterTimeRange, ValueBuffer<double> valueBuffer)
        {
            if (m_vector3Data == null)
            {
                return false;
            }

            if ((m_dimIndex < Vector3DimIndex.X) || (m_dimIndex > Vector3DimIndex.LengthXYWithSignY))
            {
                return false;
            }

            ValueBuffer<Vector3> vBuff = new ValueBuffer<Vector3>(null);
            if (!m_vector3Data.GetValues(minTime, maxTime, sampleInterval, additionalSampleCountBeforeTimeRange, additionalSampleCountAfterTimeRange, vBuff))
            {
                return false;
            }

            foreach (KeyValuePair<long, Vector3> pair in vBuff.Values)
            {
                long time = pair.Key;
                Vector3 v = pair.Value;
                double doubleValue = GetDouble(v, m_dimIndex);
                valueBuffer.Values.Add(time, doubleValue);
            }
            return true;
        }

        /// <summary>
        /// Vector3Data must be set before copying, since Clone is called on it directly; the index
        /// is copied as a plain value.
        /// </summary>
        public override void DeepCopyTo(IData target)
        {
            Vector3ToDoubleConverter typedTarget = (Vector3ToDoubleConverter)target;
            typedTarget.m_vector3Data = (IData<Vector3>)m_vector3Data.Clone();
            typedTarget.m_dimIndex = m_dimIndex;
        }

        public override object Clone()
        {
            Vector3ToDoubleConverter data = new Vector3ToDoubleConverter();
            DeepCopyTo(data);
            return data;
        }

        public static string XMLClassName
        {
            get
            {
                return "v3todblconv";
            }
        }

        /// <summary>
        /// Unlike the other readers, this one requires the outer element to be named v3todblconv.
        /// Children are read in any order until no start element remains. dim is read as an integer
        /// and cast to the enum without a range check; GetValue and GetValues apply that check
        /// later.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            reader.ReadStartElement(XMLClassName);
            while (reader.IsStartElement())
            {
                if (reader.IsStartElement(Vector3Data_ELEMENT_NAME))
                {
                    reader.ReadStartElement();
                    XMLDeserializer deserializer = new XMLDeserializer(reader);
                    m_vector3Data = deserializer.ReadIDataVector3();
                    reader.ReadEndElement();
                }
                else if (reader.IsStartElement(DimIndex_ELEMENT_NAME))
                {
                    m_dimIndex = (Vector3DimIndex)reader.ReadElementContentAsInt();
                }
                else
                {
                    reader.Skip();
                }
            }

            reader.ReadEndElement();
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(XMLClassName);

            writer.WriteStartElement(Vector3Data_ELEMENT_NAME);
            m_vector3Data.WriteXml(writer);
            writer.WriteFullEndElement();

            // The index is stored as its integer value, which matches ReadElementContentAsInt in
            // ReadXml.
            writer.WriteElementString(DimIndex_ELEMENT_NAME, ((int)m_dimIndex).ToString(g_formatProvider));

            writer.WriteFullEndElement();
        }

        /// <summary>
        /// The length cases zero the excluded axis before taking the vector length. Example: (3, 4,
        /// 12) gives 5 for LengthXY and 13 for LengthXYZ. The signed variants take the sign of X or
        /// Y, so (-3, 4, 12) gives -5 for LengthXYWithSignX and 5 for LengthXYWithSignY.
        /// </summary>
        private double GetDouble(Vector3 v, Vector3DimIndex dimIndex)
        {
            if (dimIndex == Vector3DimIndex.X)
            {
                return v.X;
            }
            else if (dimIndex == Vector3DimIndex.Y)
            {
                return v.Y;
            }
            else if (dimIndex == Vector3DimIndex.Z)
            {
                return v.Z;
            }
            else if (dimIndex == Vector3DimIndex.LengthXY)
            {
                v.Z = 0;
                return v.Length();
            }
            else if (dimIndex == Vector3DimIndex.LengthXZ)
            {
                v.Y = 0;
                return v.Length();
            }
            else if (dimIndex == Vector3DimIndex.LengthYZ)
            {
                v.X = 0;
                return v.Length();
            }
            else if (dimIndex == Vector3DimIndex.LengthXYZ)
            {
                return v.Length();
            }
            else if (dimIndex == Vector3DimIndex.LengthXYWithSignX)
            {
                v.Z = 0;
                return (v.X >= 0) ? v.Length() : -v.Length();
            }
            else if (dimIndex == Vector3DimIndex.LengthXYWithSignY)
            {
                v.Z = 0;
                return (v.Y >= 0) ? v.Length() : -v.Length();
            }
            else
            {
                return double.NaN;
            }
        }
    }

}
