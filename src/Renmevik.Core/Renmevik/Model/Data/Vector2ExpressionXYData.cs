/*
 * Computes a Vector2 from two text expressions, one per axis, each evaluated at the requested time
 * through DoubleExpressionData.Evaluate. The expressions are kept as strings and persisted as exx
 * and exy elements. Clone starts from the default "0" expressions and overwrites them in
 * DeepCopyTo.
 */
using System.Xml;
using Renmevik.Math;

namespace Renmevik.Model.Data
{
    public class Vector2ExpressionXYData : BaseData<Vector2>
    {
        string m_expressionX;
        string m_expressionY;

        protected const string XPRESSIONX_XMLELEMENT_NAME = "exx";
        protected const string XPRESSIONY_XMLELEMENT_NAME = "exy";

        /// <summary>
        /// These defaults make a new instance evaluate to the origin until expressions are set.
        /// </summary>
        public Vector2ExpressionXYData()
        {
            m_expressionX = "0";
            m_expressionY = "0";
        }

        public Vector2ExpressionXYData(string expressionX, string expressionY)
        {
            m_expressionX = expressionX;
            m_expressionY = expressionY;
        }

        public string ExpressionX
        {
            get
            {
                return m_expressionX;
            }
            set
            {
                m_expressionX = value;
            }
        }

        public string ExpressionY
        {
            get
            {
                return m_expressionY;
            }
            set
            {
                m_expressionY = value;
            }
        }

        /// <summary>
        /// The object initializer replaces both zero components with the evaluated X and Y, each
        /// computed separately for the same time.
        /// </summary>
        public override Vector2 GetValue(DataTime t)
        {
            return new Vector2(0, 0)
            {
                X = Evaluate(m_expressionX, t),
                Y = Evaluate(m_expressionY, t)
            };
        }

        public override void DeepCopyTo(IData target)
        {
            base.DeepCopyTo(target);

            Vector2ExpressionXYData typedTarget = (Vector2ExpressionXYData)target;

            typedTarget.m_expressionX = m_expressionX;
            typedTarget.m_expressionY = m_expressionY;
        }

        public static string XMLClassName
        {
            get
            {
                return "v2exprxy";
            }
        }

        /// <summary>
        /// Child elements are read in any order and unknown ones are skipped; an axis whose element
        /// is missing keeps its current expression.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            reader.ReadStartElement();

            while (true)
            {
                if (reader.IsStartElement(XPRESSIONX_XMLELEMENT_NAME))
                {
                    ExpressionX = reader.ReadElementContentAsString();
                }
                else if (reader.IsStartElement(XPRESSIONY_XMLELEMENT_NAME))
                {
                    ExpressionY = reader.ReadElementContentAsString();
                }
                else if (reader.IsStartElement())
                {
                    reader.Skip();
                }
                else
                {
                    break;
                }
            }
            reader.ReadEndElement();
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(XMLClassName);
            writer.WriteElementString(XPRESSIONX_XMLELEMENT_NAME, ExpressionX);
            writer.WriteElementString(XPRESSIONY_XMLELEMENT_NAME, ExpressionY);
            writer.WriteFullEndElement();
        }

        /// <summary>
        /// The default constructor's "0" expressions are overwritten by DeepCopyTo, so the clone
        /// evaluates the same as the source.
        /// </summary>
        public override object Clone()
        {
            Vector2ExpressionXYData data = new Vector2ExpressionXYData();
            DeepCopyTo(data);
            return data;
        }

        private double Evaluate(string expression, DataTime t)
        {
            return DoubleExpressionData.Evaluate(expression, t, 0);
        }

    }
}
