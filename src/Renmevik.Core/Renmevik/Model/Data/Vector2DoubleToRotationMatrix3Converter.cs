/*
 * Turns a time-varying angle and an optional reference point into a rotation matrix. GetValue
 * samples both inputs at the requested time and passes them to Matrix3.Rotate. InputDatas exposes
 * the two inputs in a fixed order, and the XML methods refuse to run, so instances exist only in
 * memory and are copied through Clone.
 */
using Renmevik.Math;

namespace Renmevik.Model.Data
{
    public class Vector2DoubleToRotationMatrix3Converter : BaseData<Matrix3>, IInputDataEnumerator
    {
        IData<Vector2> m_refPoint;
        IData<double> m_angle;

        /// <summary>
        /// Two-slot array reused across InputDatas calls: slot 0 holds the reference point and slot
        /// 1 the angle, and either may be null.
        /// </summary>
        IData[] m_inputDatas;

        public Vector2DoubleToRotationMatrix3Converter()
        {
        }

        public Vector2DoubleToRotationMatrix3Converter(IData<Vector2> refPoint, IData<double> angle)
        {
            m_refPoint = refPoint;
            m_angle = angle;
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

        public IData<double> Angle
        {
            get
            {
                return m_angle;
            }
            set
            {
                m_angle = value;
            }
        }

        public IData[] InputDatas
        {
            get
            {
                if (m_inputDatas == null)
                {
                    m_inputDatas = new IData[2];
                }

                m_inputDatas[0] = m_refPoint;
                m_inputDatas[1] = m_angle;

                return m_inputDatas;
            }
        }

        /// <summary>
        /// A missing angle gives the identity matrix even when a reference point is set. A missing
        /// reference point uses the single-argument Rotate, which takes only the angle.
        /// </summary>
        public override Matrix3 GetValue(DataTime t)
        {
            if (m_angle == null)
            {
                return Matrix3.Identity();
            }

            if (m_refPoint == null)
            {
                return Matrix3.Rotate(m_angle.GetValue(t));
            }

            Vector2 refPoint = m_refPoint.GetValue(t);
            double angle = m_angle.GetValue(t);

            return Matrix3.Rotate(refPoint, angle);
        }

        /// <summary>
        /// Clones both inputs; the angle must be non-null before copying, while the reference point may be null.
        /// </summary>
        public override void DeepCopyTo(IData target)
        {
            Vector2DoubleToRotationMatrix3Converter typedTarget = (Vector2DoubleToRotationMatrix3Converter)target;
            typedTarget.m_refPoint = m_refPoint == null ? null : (IData<Vector2>)m_refPoint.Clone();
            typedTarget.m_angle = (IData<double>)m_angle.Clone();
        }

        /// <summary>
        /// The target comes from the parameterless constructor, so its inputs stay null until
        /// DeepCopyTo assigns the clones.
        /// </summary>
        public override object Clone()
        {
            Vector2DoubleToRotationMatrix3Converter data = new Vector2DoubleToRotationMatrix3Converter();
            DeepCopyTo(data);
            return data;
        }

        /// <summary>
        /// The transformation nodes write their own inputs, so this converter has no XML form.
        /// </summary>
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            throw new System.NotSupportedException("Vector2DoubleToRotationMatrix3Converter has no XML form");
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new System.NotSupportedException("Vector2DoubleToRotationMatrix3Converter has no XML form");
        }
    }
}
