namespace Renmevik.Model.Data
{
    using Renmevik.Common;

    /// <summary>
    /// A value that reads itself from and writes itself to a stream of values, in the same order.
    /// </summary>
    public interface ISerializable
    {
        void Read(IStreamReader reader);
        void Write(IStreamWriter writer);
    }
}
