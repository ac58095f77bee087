/*
 * Computes a double from a list of double inputs and a text expression. GetValue samples every
 * input at the requested time into a cached array, and Evaluate substitutes the time values and
 * those samples into the expression text before handing it to DoubleExpressionParser. AddData and
 * ReadXml clear both cached arrays so their sizes follow the input list. ReadXml and WriteXml
 * share the element names declared below, and Clone fills a fresh instance through DeepCopyTo.
 */
using System.Collections.Generic;
using System.Xml;
using Renmevik.Common;
using Renmevik.Math;

namespace Renmevik.Model.Data
{
    public class DoubleListExpressionData : BaseData<double>, IInputDataEnumerator
    {
        /// <summary>
        /// Inputs in placeholder order: the input at index i replaces every "{i}" in the expression
        /// text.
        /// </summary>
        List<IData<double>> m_inputDatas = new List<IData<double>>();

        string m_expression;

        /// <summary>
        /// Caches for InputDatas and GetValue; null means the array must be reallocated at the next
        /// call.
        /// </summary>
        IData[] m_inputDatasArray;
        double[] m_inputValues;

        protected const string Expression_XMLELEMENT_NAME = "exp";
        protected const string InputDatas_XMLELEMENT_NAME = "inpds";
        protected const string InputData_XMLELEMENT_NAME = "inpd";

        public DoubleListExpressionData()
        {
        }

        public DoubleListExpressionData(string expression)
        {
            m_expression = expression;
        }

        /// <summary>
        /// The new input's placeholder is "{n}", where n is the input count before the call.
        /// Dropping both caches makes the next read allocate arrays of the new size.
        /// </summary>
        public void AddData(IData<double> data)
        {
            m_inputDatas.Add(data);
            m_inputDatasArray = null;
            m_inputValues = null;
        }

        public string Expression
        {
            get
            {
                return m_expression;
            }
            set
            {
                m_expression = value;
            }
        }

        /// <summary>
        /// While the count is unchanged, every call returns the same array object and refills it
        /// from the list, so a caller holding an earlier result sees it overwritten.
        /// </summary>
        public IData[] InputDatas
        {
            get
            {
                if ((m_inputDatasArray == null) || (m_inputDatasArray.Length != m_inputDatas.Count))
                {
                    m_inputDatasArray = new IData[m_inputDatas.Count];
                }

                for (int i = 0; i < m_inputDatasArray.Length; i++)
                {
                    m_inputDatasArray[i] = m_inputDatas[i];
                }

                return m_inputDatasArray;
            }
        }

        /// <summary>
        /// With no inputs the values array is empty, and only the time substitutions are applied
        /// before parsing.
        /// </summary>
        public override double GetValue(DataTime t)
        {
            // Allocated once per input count; AddData and ReadXml reset it to null, which keeps
            // its length equal to the input count.
            if (m_inputValues == null)
            {
                m_inputValues = new double[m_inputDatas.Count];
            }

            for (int i = 0; i < m_inputDatas.Count; i++)
            {
                m_inputValues[i] = m_inputDatas[i].GetValue(t);
            }

            return Evaluate(m_expression, t, m_inputValues);
        }

        /// <summary>
        /// The expression is copied and the target's inputs are replaced by clones of these.
        /// </summary>
        public override void DeepCopyTo(IData target)
        {
            // The inputs are added through the target's AddData, which also clears the target's
            // cached arrays; a null input stays null in the copy.
            base.DeepCopyTo(target);
            ((DoubleListExpressionData)target).m_expression = m_expression;
            ((DoubleListExpressionData)target).m_inputDatas.Clear();
            foreach (IData<double> inputData in m_inputDatas)
                ((DoubleListExpressionData)target).AddData((IData<double>)inputData?.Clone());
        }

        public static string XMLClassName
        {
            get
            {
                return "dlexpr";
            }
        }

        public override void ReadXml(XmlReader reader)
        {
            // Clearing first makes a second read replace the inputs instead of appending to them,
            // and the caches are reset to match.
            m_inputDatas.Clear();
            m_inputDatasArray = null;
            m_inputValues = null;

            // Consumes the outer element. The loop then takes child elements in any order, skips
            // unknown ones and stops at the closing tag, which the final ReadEndElement consumes.
            reader.ReadStartElement();

            while (true)
            {
                if (reader.IsStartElement(Expression_XMLELEMENT_NAME))
                {
                    Expression = reader.ReadElementContentAsString();
                }
                else if (reader.IsStartElement(InputDatas_XMLELEMENT_NAME))
                {
                    reader.ReadStartElement();
                    while (reader.IsStartElement())
                    {
                        if (reader.IsStartElement(InputData_XMLELEMENT_NAME))
                        {
                            // Each inpd element wraps one serialized input. Inputs are appended in
                            // document order, and that order sets each input's placeholder index.
                            reader.ReadStartElement();
                            XMLDeserializer deserializer = new XMLDeserializer(reader);
                            IData<double> data = deserializer.ReadIDataDouble();
                            m_inputDatas.Add(data);
                            reader.ReadEndElement();
                        }
                        else if (reader.IsStartElement())
                        {
                            reader.Skip();
                        }
                    }
                    reader.ReadEndElement();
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

        /// <summary>
        /// Writes the inputs in list order so that ReadXml rebuilds the same placeholder indices;
        /// WriteFullEndElement writes explicit end tags even for empty elements.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(XMLClassName);
            writer.WriteElementString(Expression_XMLELEMENT_NAME, Expression);

            writer.WriteStartElement(InputDatas_XMLELEMENT_NAME);
            for (int i = 0; i < m_inputDatas.Count; i++)
            {
                writer.WriteStartElement(InputData_XMLELEMENT_NAME);
                m_inputDatas[i].WriteXml(writer);
                writer.WriteFullEndElement();
            }
            writer.WriteFullEndElement();

            writer.WriteFullEndElement();
        }

        public override object Clone()
        {
            DoubleListExpressionData data = new DoubleListExpressionData();
            DeepCopyTo(data);
            return data;
        }

        /// <summary>
        /// Builds the expression text by plain string substitution and then parses it. Any
        /// exception, whether from substitution or parsing, yields NaN instead of propagating.
        /// </summary>
        private double Evaluate(string expression, DataTime t, double[] inputValues)
        {
            try
            {
                // T2 and S2 are replaced before T and S because T and S are their prefixes; in the
                // other order "T2" would become the time in parentheses followed by a 2.
                string tmpExpression = expression.Replace("T2", string.Format(g_formatProvider, "({0})", t.Time2));
                tmpExpression = tmpExpression.Replace("T", string.Format(g_formatProvider, "({0})", t.Time));
                tmpExpression = tmpExpression.Replace("S2", DoubleExpressionData.DoubleToString(TimeConversion.ReferenceTimeToSeconds(t.Time2)));
                tmpExpression = tmpExpression.Replace("S", DoubleExpressionData.DoubleToString(TimeConversion.ReferenceTimeToSeconds(t.Time)));

                for (int i = 0; i < inputValues.Length; i++)
                {
                    // Example: i = 0 gives "{0}"; with expression "{0}*T", Time 5 and input value
                    // 2, the text becomes "{0}*(5)" and then the string for 2 followed by "*(5)".
                    // The braces keep "{1}" from matching inside "{10}".
                    string inputString = string.Format("{{{0}}}", i);
                    while (tmpExpression.Contains(inputString))
                    {
                        tmpExpression = tmpExpression.Replace(inputString, DoubleExpressionData.DoubleToString(inputValues[i]));
                    }
                }

                return DoubleExpressionParser.Evaluate(tmpExpression);

            }
            catch (System.Exception)
            {
                return double.NaN;
            }
        }
    }
}
