/*
 * Adapts a BinaryReader to IStreamReader. Values must be read back in the same order and types in
 * which BinaryStreamWriter wrote them.
 */
using System.IO;

namespace Renmevik.Common
{
    public class BinaryStreamReader : IStreamReader
    {
        private BinaryReader m_reader;

        public BinaryStreamReader(BinaryReader reader)
        {
            m_reader = reader;
        }

        public bool ReadBool() { return m_reader.ReadBoolean(); }
        public int  ReadInt() { return m_reader.ReadInt32(); }
        public long ReadLong() { return m_reader.ReadInt64(); }
        /// <summary>
        /// Reads a 4-byte single and widens it to double, matching WriteFloat on the writer side.
        /// </summary>
        public double ReadFloat() { return m_reader.ReadSingle(); }
        public double ReadDouble() { return m_reader.ReadDouble(); }
        public string ReadString() { return m_reader.ReadString(); }        
    }
}
