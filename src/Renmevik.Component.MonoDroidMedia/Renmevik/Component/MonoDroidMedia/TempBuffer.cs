/*
 * Copies a sample's bytes from a ByteBuffer into a supplied array for later writing into another
 * ByteBuffer, and records a MediaCodec output buffer index with its BufferInfo and an offset
 * starting at zero.
 */
using Android.Media;
using Renmevik.Component.Media;
using Android.Graphics;
using Java.Nio;
using Android.OS;

namespace Renmevik.Component.MonoDroidMedia
{
  internal class TempBuffer
  {
    public byte[] m_buffer;
    public long m_sampleTime;
    public int m_size;

    public TempBuffer()
    {
      // -1 marks that no sample has been stored yet.
      this.m_sampleTime = -1;
    }
    public void Init(long sampleTime, ByteBuffer srcBuffer, int size, byte[] buffer)
    {
      m_sampleTime = sampleTime;
      m_buffer = buffer;
      m_size = size;
      srcBuffer.Get(m_buffer, 0, size);
    }
    public void CopyTo(ByteBuffer destBuffer)
    {
      destBuffer.Rewind();
      destBuffer.Limit(m_size);
      destBuffer.Put(m_buffer, 0, m_size);
      // Rewinding again leaves the destination readable from zero up to m_size.
      destBuffer.Rewind();
    }
  }
  internal class OutputBufferState
  {
    public int m_bufferIndex;
    public MediaCodec.BufferInfo m_bufferInfo;
    public int m_offset;

    public OutputBufferState()
    {
    }
    public void Init(int bufferIndex, MediaCodec.BufferInfo bufferInfo)
    {
      this.m_bufferIndex = bufferIndex;
      this.m_bufferInfo = bufferInfo;
      this.m_offset = 0;
    }
  }
}
