namespace Renmevik.Library.Base
{
    /// <summary>
    /// Event handler for asking the client to (re)fill its input widget with new values
    /// </summary>
    /// <param name="source">the source of this event</param>
    public delegate void ClientRefreshRequestHandler(object source);
}
