namespace Renmevik.Common
{
    /// <summary>
    /// Reads values in the order an IStreamWriter wrote them.
    /// </summary>
    public interface IStreamReader
    {
        bool ReadBool();
        int ReadInt();
        long ReadLong();
        double ReadFloat();
        double ReadDouble();
        string ReadString();
    }

    /// <summary>
    /// Writes values to be read back in the same order by an IStreamReader.
    /// </summary>
    public interface IStreamWriter
    {
        void WriteBool(bool val);
        void WriteInt(int val);
        void WriteLong(long val);
        void WriteFloat(float val);
        void WriteDouble(double val);
        void WriteString(string val);
    }
}
