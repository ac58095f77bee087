using Renmevik.Common;

namespace Renmevik.Model.Data
{
    #region IBufferedData

    /// <summary>
    /// Interface for a buffered datastream.
    /// </summary>
    public interface IBufferedData
    {
        /// <summary>
        /// Shifts buffered timestamps by deltaOffset, matching IDataStream.ModifyOffset.
        /// </summary>
        void ModifyOffset(long deltaOffset);
    }
    #endregion IBufferedData
}
