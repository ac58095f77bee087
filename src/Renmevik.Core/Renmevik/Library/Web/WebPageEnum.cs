namespace Renmevik.Library.Web
{
    /// <summary>
    /// Lists the kinds of web page, from home and video listings through player, embed preview,
    /// sign-up and dispatch.
    /// </summary>
    public enum WebPageEnum
    {
        Home,
        Videos,
        Player,
        PlayerPlaylist,
        ChannelHome,
        Print,
        EmbedPreview,
        SignUp,
        Login,
        Dispatch      
    }
}
