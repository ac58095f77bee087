/*
 * Serializes values to and from a single separator-delimited text string. StringWriter appends one
 * token per call: bools as 1 or 0, numbers in the invariant culture, and strings percent-escaped
 * by Uri.EscapeDataString. StringReader splits the text on the same separator and hands tokens
 * back through a cursor that advances only on success. Values must be read in the order and types
 * they were written, with the same separator, and the separator must never appear inside a token.
 * The default space is safe because escaping turns a space into %20.
 */
using System;
using System.Globalization;

namespace Renmevik.Common
{
    public class StringReader : IStreamReader
    {
        /// <summary>
        /// Null or empty input leaves m_tokens null; every numeric or bool read then throws, and
        /// ReadString returns an empty string. Consecutive separators produce empty tokens, which
        /// numeric reads reject and ReadString returns as empty.
        /// </summary>
        public StringReader(string s, char separator = defaultSeparator)
        {
            m_string = s;
            if (!String.IsNullOrEmpty (s)) {
                m_tokens = s.Split (separator);
            }
            m_index = 0;
        }

        public bool ReadBool()
        {
            if (m_tokens != null && m_index < m_tokens.Length)
            {
                var token = m_tokens[m_index];
                var val = 0;
                // Accepts only tokens that parse to 0 or 1, so "1" gives true while "2" or "yes"
                // throw. NumberStyles.Any also lets through forms such as "+1".
                if (!Int32.TryParse(token, NumberStyles.Any, StringWriter.FormatProvider, out val) || (val != 0 && val != 1))
                {
                    var errorString = String.Format("index={0} token='{1}' string='{2}'", 
                                        m_index, token, m_string);
                    throw new ArgumentOutOfRangeException("StringReader.ReadBool " + errorString);
                }
                ++m_index;
                return val != 0;
            }
            else
            {
                // Past the last token, or with no tokens at all, the message reports the cursor
                // and the input, or notes a null input string.
                var errorString = m_string != null ?
                                    String.Format("index={0} string='{1}'", m_index, m_string) :
                                    "null input string";
                throw new ArgumentOutOfRangeException("StringReader.ReadBool " + errorString);
            }
        }

        public int ReadInt()
        {
            if (m_tokens != null && m_index < m_tokens.Length)
            {
                var token = m_tokens[m_index];
                var val = 0;
                if (!Int32.TryParse(token, NumberStyles.Any, StringWriter.FormatProvider, out val))
                {
                    var errorString = String.Format("index={0} token='{1}' string='{2}'",
                                        m_index, token, m_string);
                    throw new ArgumentOutOfRangeException("StringReader.ReadInt " + errorString);
                }
                // The cursor moves only after a successful parse, so after a thrown error the same
                // token is still next.
                ++m_index;
                return val;
            }
            else
            {
                var errorString = m_string != null ?
                                    String.Format("index={0} string='{1}'", 
                                        m_index, m_string) :
                                    "null input string";
                throw new ArgumentOutOfRangeException("StringReader.ReadInt " + errorString);
            }
        }

        public long ReadLong()
        {
            if (m_tokens != null && m_index < m_tokens.Length)
            {
                var token = m_tokens[m_index];
                var val = Int64.MaxValue;
                if (!Int64.TryParse(token, NumberStyles.Any, StringWriter.FormatProvider, out val))
                {
                    var errorString = String.Format("index={0} token='{1}' string='{2}'",
                                        m_index, token, m_string);
                    throw new ArgumentOutOfRangeException("StringReader.ReadLong " + errorString);
                }
                ++m_index;
                return val;
            }
            else
            {
                var errorString = m_string != null ?
                                    String.Format("index={0} string='{1}'",
                                        m_index, m_string) :
                                    "null input string";
                throw new ArgumentOutOfRangeException("StringReader.ReadLong " + errorString);
            }
        }

        public double ReadFloat()
        {
            if (m_tokens != null && m_index < m_tokens.Length)
            {
                var token = m_tokens[m_index];
                var val = Single.MaxValue;
                // The token is parsed as a Single and then widened, so "0.1" comes back as about
                // 0.10000000149 rather than 0.1.
                if (!Single.TryParse(token, NumberStyles.Any, StringWriter.FormatProvider, out val))
                {
                    var errorString = String.Format("index={0} token='{1}' string='{2}'",
                                        m_index, token, m_string);
                    throw new ArgumentOutOfRangeException("StringReader.ReadFloat " + errorString);
                }
                ++m_index;
                return val;
            }
            else
            {
                var errorString = m_string != null ?
                                    String.Format("index={0} string='{1}'",
                                        m_index, m_string) :
                                    "null input string";
                throw new ArgumentOutOfRangeException("StringReader.ReadFloat " + errorString);
            }
        }

        public double ReadDouble()
        {
            if (m_tokens != null && m_index < m_tokens.Length)
            {
                var token = m_tokens[m_index];
                var val = Double.MaxValue;
                if (!Double.TryParse(token, NumberStyles.Any, StringWriter.FormatProvider, out val))
                {
                    var errorString = String.Format("index={0} token='{1}' string='{2}'", 
                                        m_index, token, m_string);
                    throw new ArgumentOutOfRangeException("StringReader.ReadDouble " + errorString);
                }
                ++m_index;
                return val;
            }
            else
            {
                var errorString = m_string != null ?
                                    String.Format("index={0} string='{1}'", m_index, m_string) :
                                    "null input string";
                throw new ArgumentOutOfRangeException("StringReader.ReadDouble " + errorString);
            }
        }

        /// <summary>
        /// Unlike the other reads, this never throws at the end, so reading past the last token
        /// looks the same as reading an empty string.
        /// </summary>
        public string ReadString()
        {
            // String can be empty
            if (m_tokens != null && m_index < m_tokens.Length)
            {
                var escapedString = m_tokens[m_index];
                ++m_index;
                // Reverses the writer's escaping; for example, "a%20b" becomes "a b".
                return Uri.UnescapeDataString(escapedString);
            }
            else
                return String.Empty;
        }

        private const char defaultSeparator = ' ';
        private string   m_string;
        private string[] m_tokens;
        private int      m_index;
    }

    public class StringWriter : IStreamWriter
    {
        public StringWriter(char separator = defaultSeparator)
        {
            m_separator = separator;
        }

        /// <summary>
        /// Null until a value is written.
        /// </summary>
        public string String
        {
            get { return m_string; }
        }

        public void WriteBool(bool val)
        {
            AddSeparatorIfRequired();
            // 1 and 0 are the only forms StringReader.ReadBool accepts.
            m_string += val ? "1" : "0";
        }

        public void WriteInt(int val)
        {
            AddSeparatorIfRequired();
            m_string += val.ToString(FormatProvider);
        }

        public void WriteLong(long val)
        {
            AddSeparatorIfRequired();
            m_string += val.ToString(FormatProvider);
        }

        public void WriteFloat(float val)
        {
            AddSeparatorIfRequired();
            m_string += val.ToString(FormatProvider);
        }

        public void WriteDouble(double val)
        {
            AddSeparatorIfRequired();
            m_string += val.ToString(FormatProvider);
        }

        public void WriteString(string val)
        {
            AddSeparatorIfRequired();
            // Escaping keeps spaces and other reserved characters out of the token; for example,
            // "a b" becomes "a%20b". A null value makes Uri.EscapeDataString throw
            // ArgumentNullException.
            var escapedString = Uri.EscapeDataString(val);
            m_string += escapedString;
        }

        /// <summary>
        /// A null m_string marks that nothing has been written yet, so no separator precedes the
        /// first value. Example: WriteInt(3), WriteBool(true), WriteString("a b") build "3 1
        /// a%20b". Writing only an empty string sets m_string to "", which a reader sees as no
        /// tokens and reads back as empty.
        /// </summary>
        private void AddSeparatorIfRequired()
        {
            if (m_string != null)
            {
                m_string += m_separator;
            }
        }

        /// <summary>
        /// Shared with StringReader, so both sides use invariant formatting: 1.5 is written as
        /// "1.5" whatever the device culture.
        /// </summary>
        internal static IFormatProvider FormatProvider = CultureInfo.InvariantCulture;

        private const char defaultSeparator = ' ';
        private char   m_separator;
        private string m_string;
    }
}
