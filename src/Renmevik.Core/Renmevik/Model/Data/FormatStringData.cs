/*
 * Builds a string from a composite format string and a list of inputs of mixed value types.
 * Setting Format runs UpdateTempFormatInfo, which splits each brace group at its first colon: the
 * bare placeholders go to m_tempFormat and the format text of each group goes to m_singleFormats.
 * GetValue samples every input at the requested time, formats each one with the format text at the
 * same position through GetValueAsObjectAndFormat and the type-specific TryFormat helpers, and
 * passes the results to string.Format. Format must be assigned before GetValue runs, because
 * m_singleFormats is only created by the setter; the XML and copy methods keep the format and its
 * derived state in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Renmevik.Common;
using Renmevik.Math;

namespace Renmevik.Model.Data
{
    public class FormatStringData : BaseData<string>, IInputDataEnumerator
    {
        /// <summary>
        /// Matches the text between each "{" and the next "}", without the braces, so "{0:F2}"
        /// yields "0:F2".
        /// </summary>
        public const string PairedBracesRegex = "(?<=\\{)[^}]*(?=\\})";
        /// <summary>
        /// A brace group is split only at its first colon, so the format text may itself contain
        /// further colons.
        /// </summary>
        public const string FormatSeparator = ":";

        /// <summary>
        /// Inputs in order; input i takes the format text of the i-th brace group in the format
        /// string.
        /// </summary>
        List<IData> m_inputDatas = new List<IData>();

        string m_format;

        IData[] m_inputDatasArray;
        object[] m_inputValues;

        /// <summary>
        /// Derived from m_format by UpdateTempFormatInfo: the format string with all format text
        /// removed, plus one entry per brace group holding the text after the colon, or null when
        /// there is none.
        /// </summary>
        string m_tempFormat;
        string[] m_singleFormats;

        protected const string Format_XMLELEMENT_NAME = "exp";
        protected const string InputDatas_XMLELEMENT_NAME = "inpds";
        protected const string InputData_XMLELEMENT_NAME = "inpd";

        public FormatStringData()
        {
        }

        public FormatStringData(string format)
        {
            Format = format;
        }

        

        /// <summary>
        /// Copies the elements of the given list into this instance's own list; the caller's list
        /// object itself is not kept.
        /// </summary>
        public FormatStringData(string format, List<IData> inputDatas)
        {
            m_inputDatas.AddRange(inputDatas);
            Format = format;
        }

        /// <summary>
        /// Appends without touching the format; clearing the caches lets GetValue and InputDatas
        /// reallocate at the new count.
        /// </summary>
        public void AddData(IData data)
        {
            m_inputDatas.Add(data);
            m_inputDatasArray = null;
            m_inputValues = null;
        }

        public string Format
        {
            get
            {
                return m_format;
            }
            set
            {
                // Every assignment rebuilds the derived format state, and the regex needs a
                // non-null string.
                m_format = value;
                UpdateTempFormatInfo();
            }
        }

        /// <summary>
        /// Walks the matches from last to first so that removing format text from tempFormat never
        /// shifts the index of a match still to be processed. Example: "{0:F2} at {1}" gives the
        /// matches "0:F2" and "1"; the second has no colon and stores null, the first stores "F2"
        /// and has ":F2" removed, leaving "{0} at {1}".
        /// </summary>
        void UpdateTempFormatInfo()
        {
            var matches = Regex.Matches(m_format, PairedBracesRegex).Cast<Match>().ToList();

            string tempFormat = m_format;
            m_singleFormats = new string[matches.Count];

            for (int i = matches.Count - 1; i >= 0; --i)
            {
                var match = matches[i];
                string val = match.Value;
                string singleFormat = null;

                var indexOfFormatSeperator = val.IndexOf(FormatSeparator);
                if (indexOfFormatSeperator >= 0)
                {
                    singleFormat = val.Substring(indexOfFormatSeperator + 1);
                    val = val.Substring(0, indexOfFormatSeperator);
                    // The match starts just after "{", so match.Index plus the colon offset is the
                    // colon's position, and the removed length runs up to but not including the
                    // "}".
                    tempFormat = tempFormat.Remove(match.Index + indexOfFormatSeperator, match.Length - indexOfFormatSeperator);
                }

                // Format text is stored by match position, not by the number inside the braces: in
                // "{1:F2} {0}" the F2 applies to input 0.
                m_singleFormats[i] = singleFormat;
            }

            m_tempFormat = tempFormat;
        }

        /// <summary>
        /// Reuses one array while the count stays the same and refills it from the list on every
        /// call.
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
        /// Inputs beyond the number of brace groups get no format text and are passed on as raw
        /// values.
        /// </summary>
        public override string GetValue(DataTime t)
        {
            if (m_inputValues == null)
            {
                m_inputValues = new object[m_inputDatas.Count];
            }

            if (m_inputDatas.Count != m_singleFormats.Length)
            {
                try
                {
                    throw new Exception();
                }
                catch (Exception)
                {
                }
            }

            for (int i = 0; i < m_inputDatas.Count; i++)
            {
                var format = i < m_singleFormats.Length ? m_singleFormats[i] : null;
                object val = GetValueAsObjectAndFormat(m_inputDatas[i], format, t);
                m_inputValues[i] = val;
            }

            // Values that had format text arrive as strings; the rest keep their own type and are
            // formatted by string.Format under the current culture. A placeholder number not below
            // the input count makes string.Format throw a FormatException, which is not caught
            // here.
            return string.Format(m_tempFormat, m_inputValues);
        }

        /// <summary>
        /// A null format defers to GetValueAsObject. Otherwise the input's type is tested in the
        /// order string, double, long, int, Vector, Vector2, Vector3, Rect2. The matching TryFormat
        /// may return special text; when it returns null, the value is formatted with the composite
        /// item "{0:format}". An input of none of these types leaves val null, which string.Format
        /// renders as an empty string.
        /// </summary>
        public static object GetValueAsObjectAndFormat(IData data, string format, DataTime t)
        {
            if (format == null)
            {
                return GetValueAsObject(data, t);
            }

            object val = null;
            string fmtVal = null;

            IData<string> dataString = data as IData<string>;
            if (dataString != null)
            {
                // Strings get no TryFormat call, so they always go through the composite item,
                // where a format specifier has no effect on a string.
                val = dataString.GetValue(t);
            }
            else
            {
                IData<double> dataDouble = data as IData<double>;
                if (dataDouble != null)
                {
                    var rawVal = dataDouble.GetValue(t);
                    val = rawVal;
                    fmtVal = TryFormat(rawVal, format);
                }
                else
                {
                    IData<long> dataInt64 = data as IData<long>;
                    if (dataInt64 != null)
                    {
                        var rawVal = dataInt64.GetValue(t);
                        val = rawVal;
                        fmtVal = TryFormat(rawVal, format);
                    }
                    else
                    {
                        IData<int> dataInt32 = data as IData<int>;
                        if (dataInt32 != null)
                        {
                            var rawVal = dataInt32.GetValue(t);
                            val = rawVal;
                            fmtVal = TryFormat(rawVal, format);
                        }
                        else
                        {
                            IData<Vector> dataVector2 = data as IData<Vector>;
                            if (dataVector2 != null)
                            {
                                var rawVal = dataVector2.GetValue(t);
                                val = rawVal;
                                fmtVal = TryFormat(rawVal, format);
                            }
                            else
                            {
                                IData<Vector2> dataVector2_2 = data as IData<Vector2>;
                                if (dataVector2_2 != null)
                                {
                                    var rawVal = dataVector2_2.GetValue(t);
                                    val = rawVal;
                                    fmtVal = TryFormat(rawVal, format);
                                }
                                else
                                {
                                    IData<Vector3> dataVector3 = data as IData<Vector3>;
                                    if (dataVector3 != null)
                                    {
                                        var rawVal = dataVector3.GetValue(t);
                                        val = rawVal;
                                        fmtVal = TryFormat(rawVal, format);
                                    }
                                    else
                                    {
                                        IData<Rect2> dataRect2 = data as IData<Rect2>;
                                        if (dataRect2 != null)
                                        {
                                            var rawVal = dataRect2.GetValue(t);
                                            val = rawVal;
                                            fmtVal = TryFormat(rawVal, format);
                                        }
                                    }

                                }

                            }
                        }
                    }
                }
            }

            if (fmtVal != null)
            {
                return fmtVal;
            }

            // Example: the format "F2" builds the item "{0:F2}", so 3.14159 becomes "3.14" under a
            // culture that uses a dot as the decimal separator.
            fmtVal = string.Format(string.Format("{{0:{0}}}", format), val);
            return fmtVal;
        }

        private static string TryFormat(string val, string format)
        {
            return val;
        }

        private static string TryFormat(double val, string format)
        {
            var tfRes = TryFormatTime(val, format);
            if (tfRes != null)
            {
                return tfRes;
            }

            return null;
        }

        private static string TryFormat(long val, string format)
        {
            var tfRes = TryFormatTime(val, format);
            if (tfRes != null)
            {
                return tfRes;
            }

            return null;
        }

        /// <summary>
        /// Treats a format of the form ["a","b","c"] as a lookup list: the text between the outer
        /// [" and "] is split at "," and the value picks the entry. Example: value 1 with
        /// ["off","on"] gives "on". A negative or too large value returns null, so the caller falls
        /// back to composite formatting.
        /// </summary>
        private static string TryFormat(int val, string format)
        {
            if (format.StartsWith("[\"") && format.EndsWith("\"]"))
            {
                string[] separatingStrings = { "\",\"" };
                string[] resStrings = format.Substring(2, format.Length - 4).Split(separatingStrings, StringSplitOptions.None);
                if (val >= 0 && val < resStrings.Length)
                {
                    return resStrings[val];
                }
            }

            return null;
        }

        private static string TryFormat(Vector val, string format)
        {
            return null;
        }

        private static string TryFormat(Vector2 val, string format)
        {
            return null;
        }

        private static string TryFormat(Vector3 val, string format)
        {
            return null;
        }

        private static string TryFormat(Rect2 val, string format)
        {
            return null;
        }

        /// <summary>
        /// Format text starting with this prefix selects time formatting, and the remainder after
        /// the prefix is passed to DataFormatter.
        /// </summary>
        const string s_timeCodeFormatPrexix = "com.renmevik.timeformat.";

        /// <summary>
        /// The two extreme long values return an empty string without calling the formatter; any
        /// other value with the prefix is formatted as a reference time.
        /// </summary>
        private static string TryFormatTime(long val, string format)
        {
            if (format.StartsWith(s_timeCodeFormatPrexix))
            {
                if ((val == long.MinValue) || (val == long.MaxValue))
                {
                    return string.Empty;
                }

                var res = DataFormatter.FormatReferenceTimeHMS(val, format.Substring(s_timeCodeFormatPrexix.Length));

                return res;
            }

            return null;
        }

        /// <summary>
        /// Unlike the long overload, this one checks for no special values; every double with the
        /// prefix goes to FormatTimeHMS.
        /// </summary>
        private static string TryFormatTime(double val, string format)
        {
            if (format.StartsWith(s_timeCodeFormatPrexix))
            {
                var res = DataFormatter.FormatTimeHMS(val, format.Substring(s_timeCodeFormatPrexix.Length));
                return res;
            }

            return null;
        }

        /// <summary>
        /// Returns the sampled value boxed as object, testing types in the order string, double,
        /// long, int, Vector2, Vector, Vector3, Rect2. Any other input type, or a null input, gives
        /// null.
        /// </summary>
        public static object GetValueAsObject(IData data, DataTime t)
        {
            IData<string> dataString = data as IData<string>;
            if (dataString != null)
            {
                return dataString.GetValue(t);
            }

            IData<double> dataDouble = data as IData<double>;
            if (dataDouble != null)
            {
                return dataDouble.GetValue(t);
            }

            IData<long> dataInt64 = data as IData<long>;
            if (dataInt64 != null)
            {
                return dataInt64.GetValue(t);
            }

            IData<int> dataInt32 = data as IData<int>;
            if (dataInt32 != null)
            {
                return dataInt32.GetValue(t);
            }

            IData<Vector2> dataVector2 = data as IData<Vector2>;
            if (dataVector2 != null)
            {
                return dataVector2.GetValue(t);
            }

            IData<Vector> dataVector = data as IData<Vector>;
            if (dataVector != null)
            {
                return dataVector.GetValue(t);
            }

            IData<Vector3> dataVector3 = data as IData<Vector3>;
            if (dataVector3 != null)
            {
                return dataVector3.GetValue(t);
            }

            IData<Rect2> dataRect2 = data as IData<Rect2>;
            if (dataRect2 != null)
            {
                return dataRect2.GetValue(t);
            }

            return null;
        }

        /// <summary>
        /// Copies inputs by Clone, keeping null entries, and resets the target's caches. m_format
        /// is assigned directly rather than through the setter, so a null format is copied without
        /// running the regex; the derived state is rebuilt only for a non-null format.
        /// </summary>
        public override void DeepCopyTo(IData target)
        {
            base.DeepCopyTo(target);
            ((FormatStringData)target).m_format = m_format;
            ((FormatStringData)target).m_inputDatas.Clear();
            foreach (IData inputData in m_inputDatas)
                ((FormatStringData)target).m_inputDatas.Add((IData)inputData?.Clone());
            ((FormatStringData)target).m_inputDatasArray = null;
            ((FormatStringData)target).m_inputValues = null;
            if (m_format != null)
            {
                ((FormatStringData)target).UpdateTempFormatInfo();
            }
        }

        public static string XMLClassName
        {
            get
            {
                return "fmtstr";
            }
        }

        public override void ReadXml(XmlReader reader)
        {
            // Clearing first makes a second read replace the inputs, and assigning Format through
            // its property rebuilds the derived state.
            m_inputDatas.Clear();
            m_inputDatasArray = null;
            m_inputValues = null;

            reader.ReadStartElement();

            while (true)
            {
                if (reader.IsStartElement(Format_XMLELEMENT_NAME))
                {
                    Format = reader.ReadElementContentAsString();
                }
                else if (reader.IsStartElement(InputDatas_XMLELEMENT_NAME))
                {
                    reader.ReadStartElement();
                    while (reader.IsStartElement())
                    {
                        if (reader.IsStartElement(InputData_XMLELEMENT_NAME))
                        {
                            // ReadIData accepts an input of any value type; its out flag is not
                            // used here.
                            reader.ReadStartElement();
                            XMLDeserializer deserializer = new XMLDeserializer(reader);
                            bool dummy;
                            IData data = deserializer.ReadIData(out dummy);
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
        /// Inputs are written in list order, which ReadXml restores, so each input stays paired
        /// with its brace group.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(XMLClassName);
            writer.WriteElementString(Format_XMLELEMENT_NAME, Format);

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
            FormatStringData data = new FormatStringData();
            DeepCopyTo(data);
            return data;
        }
    }
}
