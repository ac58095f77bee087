namespace Renmevik.Component.Media
{
    /// <summary>
    /// Event Handler for memory image creation
    /// </summary>
    /// <param name="image">The image created</param>
    /// <param name="clientObject">User defined parameter</param>
    public delegate void CreateMemoryImageCompletedHandler(IImage image, ICreateMemoryImageClientObject clientObject);
}
