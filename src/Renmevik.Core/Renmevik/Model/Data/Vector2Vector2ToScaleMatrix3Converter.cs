/*
 * Turns a time-varying scale vector and an optional reference point into a scale matrix through
 * Matrix3.Scale, returning the identity matrix when no scale is set. Unlike the rotation and
 * translation converters, it offers no InputDatas list. Its XML methods refuse to run, so
 * instances are copied only through Clone.
 */
using Renmevik.Math;

namespace Renmevik.Model.Data
{
    public class Vector2Vector2ToScaleMatrix3Converter : BaseData<Matrix3>
    {
        IData<Vector2> m_refPoint;
        IData<Vector2> m_scale;

        public Vector2Vector2ToScaleMatrix3Converter()
        {
        }

        public Vector2Vector2ToScaleMatrix3Converter(IData<Vector2> refPoint, IData<Vector2> scale)
        {
            m_refPoint = refPoint;
            m_scale = scale;
        }

        public IData<Vector2> RefPoint
        {
            get
            {
                return m_refPoint;
            }
            set
            {
                m_refPoint = value;
            }
        }

        public IData<Vector2> Scale
        {
            get
            {
                return m_scale;
            }
            set
            {
                m_scale = value;
            }
        }


        /// <summary>
        /// The scale alone decides the identity case, so a reference point without a scale still
        /// gives the identity matrix. Without a reference point, the single-argument Scale is used.
        /// </summary>
        public override Matrix3 GetValue(DataTime t)
        {
            if (m_scale == null)
            {
                return Matrix3.Identity();
            }

            if (m_refPoint == null)
            {
                return Matrix3.Scale(m_scale.GetValue(t));
            }

            Vector2 refPoint = m_refPoint.GetValue(t);
            Vector2 scale = m_scale.GetValue(t);

            return Matrix3.Scale(refPoint, scale);
        }

        /// <summary>
        /// Both inputs are cloned; Scale must be non-null, RefPoint may be null.
        /// </summary>
        public override void DeepCopyTo(IData target)
        {
            Vector2Vector2ToScaleMatrix3Converter typedTarget = (Vector2Vector2ToScaleMatrix3Converter)target;
            typedTarget.m_refPoint = m_refPoint == null ? null : (IData<Vector2>)m_refPoint.Clone();
            typedTarget.m_scale = (IData<Vector2>)m_scale.Clone();
        }

        /// <summary>
        /// A fresh instance from the parameterless constructor receives cloned inputs through
        /// DeepCopyTo.
        /// </summary>
        public override object Clone()
        {
            Vector2Vector2ToScaleMatrix3Converter data = new Vector2Vector2ToScaleMatrix3Converter();
            DeepCopyTo(data);
            return data;
        }

        /// <summary>
        /// The transformation nodes write their own inputs, so this converter has no XML form.
        /// </summary>
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            throw new System.NotSupportedException("Vector2Vector2ToScaleMatrix3Converter has no XML form");
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new System.NotSupportedException("Vector2Vector2ToScaleMatrix3Converter has no XML form");
        }

    }
}
