namespace Renmevik.Component.Media
{
    /// <summary>
    /// Event Handler for file image creation
    /// </summary>
    /// <param name="success">Wether the image is valid</param>
    /// <param name="clientObject">User defined parameter</param>
    public delegate void CreateFileImageCompletedHandler(bool success, ICreateFileImageClientObject clientObject);
}
