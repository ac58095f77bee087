/*
 * Turns a time-varying Vector2 into a translation matrix. GetValue samples the input and passes
 * its X and Y to Matrix3.Translate, or returns the identity matrix when no input is set.
 * InputDatas exposes the single input, and the XML methods refuse to run, so the converter is
 * copied only through Clone.
 */
using Renmevik.Math;

namespace Renmevik.Model.Data
{
    public class Vector2ToTranslationMatrix3Converter : BaseData<Matrix3>, IInputDataEnumerator
    {
        IData<Vector2> m_translation;
        /// <summary>
        /// One-slot array reused by InputDatas and refreshed from m_translation on every call, so
        /// it may hold null.
        /// </summary>
        IData[] m_inputDatas;

        public Vector2ToTranslationMatrix3Converter()
        {
        }

        public Vector2ToTranslationMatrix3Converter(IData<Vector2> translation)
        {
            m_translation = translation;
        }

        public IData<Vector2> Translation
        {
            get
            {
                return m_translation;
            }
            set
            {
                m_translation = value;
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

                m_inputDatas[0] = m_translation;

                return m_inputDatas;
            }
        }

        public override Matrix3 GetValue(DataTime t)
        {
            if (m_translation == null)
            {
                return Matrix3.Identity();
            }

            Vector2 val = m_translation.GetValue(t);

            return Matrix3.Translate(val.X, val.Y);
        }

        /// <summary>
        /// Translation must be set before copying, since its Clone is called without a null check;
        /// the copy gets its own cloned input.
        /// </summary>
        public override void DeepCopyTo(IData target)
        {
            Vector2ToTranslationMatrix3Converter typedTarget = (Vector2ToTranslationMatrix3Converter)target;
            typedTarget.m_translation = (IData<Vector2>)m_translation.Clone();
        }

        public override object Clone()
        {
            Vector2ToTranslationMatrix3Converter data = new Vector2ToTranslationMatrix3Converter();
            DeepCopyTo(data);
            return data;
        }

        /// <summary>
        /// The transformation nodes write their own inputs, so this converter has no XML form.
        /// </summary>
        public override void ReadXml(System.Xml.XmlReader reader)
        {
            throw new System.NotSupportedException("Vector2ToTranslationMatrix3Converter has no XML form");
        }

        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            throw new System.NotSupportedException("Vector2ToTranslationMatrix3Converter has no XML form");
        }

    }
}
