using System;
using System.Collections.Generic;
using Android.Media;




#if __ANDROID__

namespace Renmevik.Component.MonoDroidMedia
{
  public class AudioSample
  {
    public long Position;
    public long Duration;
    public byte[] AudioBuffer;
    public int ByteOffset;
    public int ByteLength;

    public AudioSample()
    {
    }
    public void Init(long position, long duration, byte[] audioBuffer, int offset, int length)
    {
      this.Position = position;
      this.Duration = duration;
      this.AudioBuffer = audioBuffer;
      this.ByteOffset = offset;
      this.ByteLength = length;
    }
    public int RemainingBytes
    {
      get
      {
        return this.ByteLength - this.ByteOffset;
      }
    }
    public bool IsEndOfStream
    {
      get
      {
        return (this.AudioBuffer == null);
      }
    }
  }
  public class ByteBufferPool
  {
    private System.Collections.Generic.List<byte[]>  m_freeBuffers;
    private System.Collections.Generic.List<byte[]>  m_usedBuffers;
    private Object  m_lock;

    public ByteBufferPool()
    {
      this.m_freeBuffers = new System.Collections.Generic.List<byte[]>();
      this.m_usedBuffers = new System.Collections.Generic.List<byte[]>();
      this.m_lock = new Object();
    }
    public void Clear()
    {
      this.m_freeBuffers.Clear();
      this.m_usedBuffers.Clear();
    }
    public byte[] RequestBuffer(int size)
    {
      lock (this.m_lock)
      {
        int minDiff = int.MaxValue;
        int minIndex = -1;
        int maxDiff = int.MaxValue;
        int maxIndex = -1;
        for (int i = 0; i < this.m_freeBuffers.Count; ++i)
        {
          byte[] buffer = this.m_freeBuffers[i];
          int diff = buffer.Length - size;
          if (diff >= 0 && diff < minDiff)
          {
            minDiff = diff;
            minIndex = i;
            if (diff == 0)
            {
              break;
            }
          }
          if (buffer.Length < maxDiff)
          {
            maxDiff = buffer.Length;
            maxIndex = i;
          }
        }
        if (minIndex < 0)
        {
          if (maxIndex >= 0)
          {
            // reallocate the smallest buffer.
            this.m_freeBuffers[maxIndex] = new byte[size];
            minIndex = maxIndex;
          }
          else
          {
            byte[] buffer = new byte[size];
            this.m_freeBuffers.Add(buffer);
            minIndex = this.m_freeBuffers.Count - 1;
            if (minIndex != 0)
            {
              throw new Media.MediaComponentException("ByteBufferPool.RequestBuffer: minIndex==" + minIndex);
            }
          }
        }
        byte[]  selectedBuffer = this.m_freeBuffers[minIndex];
        this.m_freeBuffers.RemoveAt(minIndex);
        this.m_usedBuffers.Add(selectedBuffer);
        return selectedBuffer;
      }
    }
    public void ReleaseBuffer(byte[] buffer)
    {
      if (buffer == null)
      {
        return;
      }
      lock (this.m_lock)
      {
        int selectedBufferIndex = this.m_usedBuffers.IndexOf(buffer);
        if (selectedBufferIndex < 0)
        {
          return;
        }
        this.m_usedBuffers.RemoveAt(selectedBufferIndex);
        this.m_freeBuffers.Add(buffer);
      }

    }

  }
}
#endif
