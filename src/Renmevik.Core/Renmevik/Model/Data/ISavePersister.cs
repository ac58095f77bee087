/*
 * Declares the writing side: StartWriting takes a signature and version number, typed writes
 * follow, TerminateWriting ends them, and GetPersistedForm returns bytes.
 */
using Renmevik.Common;

namespace Renmevik.Model.Data
{
    public interface ISavePersister
    {

        void StartWriting(string signature, int versionNbr);

        int VersionNbr { get; }

        void WriteString(string value);

        void WriteInt(int value);

        void WriteInt64(long value);

        void WriteBool(bool value);

        void WriteDouble(double value);

        void WriteBinArray(byte[] value);

        void TerminateWriting();

        byte[] GetPersistedForm();

        object RawWriter { get; }
    }
}
