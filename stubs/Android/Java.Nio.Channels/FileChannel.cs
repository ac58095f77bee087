// Stands in for Java.Nio.Channels.FileChannel (Mono.Android, java.nio.channels.FileChannel): the
// size of an open file and the position in it, read from its System.IO.FileStream.
using System.IO;

namespace Java.Nio.Channels
{
    public partial class FileChannel : Java.Lang.Object
    {
        private readonly FileStream m_stream;

        internal FileChannel(FileStream stream)
        {
            m_stream = stream;
        }

        public long Size()
        {
            return m_stream.Length;
        }

        public long Position()
        {
            return m_stream.Position;
        }
    }
}
