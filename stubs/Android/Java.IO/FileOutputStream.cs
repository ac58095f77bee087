// Stands in for Java.IO.FileOutputStream (Mono.Android, java.io.FileOutputStream): a file opened
// for writing, created or truncated, written through System.IO.FileStream.
using System;
using System.IO;
using Java.Nio.Channels;

namespace Java.IO
{
    public partial class FileOutputStream : Java.Lang.Object, IDisposable
    {
        private FileStream m_stream;

        public FileOutputStream(string name)
        {
            m_stream = new FileStream(name, FileMode.Create, FileAccess.Write, FileShare.Read);
            Channel = new FileChannel(m_stream);
        }

        /// <summary>
        /// The channel of the open file; null once the stream is closed.
        /// </summary>
        public FileChannel Channel { get; private set; }

        public void Write(byte[] buffer, int byteOffset, int byteCount)
        {
            m_stream.Write(buffer, byteOffset, byteCount);
        }

        public void Flush()
        {
            m_stream.Flush();
        }

        public void Close()
        {
            Channel = null;
            m_stream.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
