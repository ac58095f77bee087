/*
 * Adapts a BinaryWriter to IStreamWriter, one binary value per call. Strings get the length prefix
 * that BinaryReader.ReadString expects.
 */
using System.IO;

namespace Renmevik.Common
{
    public class BinaryStreamWriter : IStreamWriter
    {
        private BinaryWriter m_writer;

        public BinaryStreamWriter(BinaryWriter writer)
        {
            m_writer = writer;
        }

        public void WriteBool(bool val) { m_writer.Write(val); }
        public void WriteInt(int val) { m_writer.Write(val); }
        public void WriteLong(long val) { m_writer.Write(val); }
        /// <summary>
        /// Writes 4 bytes, which BinaryStreamReader.ReadFloat returns as a widened double.
        /// </summary>
        public void WriteFloat(float  val) { m_writer.Write(val); }
        public void WriteDouble(double val) { m_writer.Write(val); }
        public void WriteString(string val) { m_writer.Write(val); }        
    }
}
