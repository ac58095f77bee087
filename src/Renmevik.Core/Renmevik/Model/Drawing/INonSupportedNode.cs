namespace Renmevik.Model.Drawing
{
    /// <summary>
    /// Keeps the serialized form of an object this model cannot represent, so it can be written
    /// back out unchanged.
    /// </summary>
    public interface INonSupportedNode
    {
        /// <summary>
        /// This property is used by the VandARenderer to skip objects in specific versions
        /// </summary>
        string SerializedData { get; set; }
    }
}
