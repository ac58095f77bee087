namespace Renmevik.Library.Base
{
    /// <summary>
    /// Basic interface to clone a source into a target - all values are copied from one object to the other,
    /// no instance/references are shared among them
    /// </summary>
    public interface IDeepCloneable
    {
        /// <summary>
        /// Returns a new instance that shares no references with the source.
        /// </summary>
        object DeepClone();
    }
}
