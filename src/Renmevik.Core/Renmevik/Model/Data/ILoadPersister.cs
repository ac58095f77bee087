/*
 * Declares typed reads of strings, integers, flags, doubles and byte arrays, framed by
 * StartReading with a signature and TerminateReading.
 */
namespace Renmevik.Model.Data
{
    public interface ILoadPersister
    {
        void StartReading(string signature);

        int VersionNbr { get; }

        string ReadString();

        int ReadInt();

        long ReadInt64();

        bool ReadBool();

        double ReadDouble();

        byte[] ReadBinArray();

        void TerminateReading();

        object RawReader { get; }

    }
}
