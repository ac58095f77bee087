using Renmevik.Library.Base;
using Renmevik.Library.Common;

namespace Renmevik.Model.Session;

/// <summary>
/// Builds the web links a presenter hands out for content, for a player context, and for embedded
/// previews; every method returns the finished url as a string.
/// </summary>
public interface IWebUrlBuilder
{
    /// <summary>
    /// Builds a Presenter web URL is the document and its location are off line,
    /// or a content URL if the document is online, using the current document and location used
    /// by the presenter.
    /// </summary>
    /// <param name="contentReference">The content reference.</param>
    string BuildContentReferenceWebUrl(DCPReference contentReference);

    /// <summary>
    /// Builds a Presenter using the player context (document, location and current navigation pane)
    /// 
    /// Url are actually built via a service on the media server, this service can fallback to a local
    /// build of the url, this fallback take place if the server is unavailable.
    /// </summary>
    string BuildContentContextWebUrl(IPlayerContext playerContext);

    /// <summary>
    /// Appends an encoded context to the given url.
    /// </summary>
    string AppendContentContextUrlBookmark(string url, IPlayerContext playerContext);

    /// <summary>
    /// Replace the content ref query parameter 
    /// </summary>
    /// <param name="url"></param>
    /// <param name="oldCcontentRef">Old content reference</param>
    /// <param name="newContentRef">New new reference</param>
    string ReplaceContentRefUrlQueryParam(string url, DCPReference oldCcontentRef, DCPReference newContentRef);

    /// <summary>
    /// Build the access url for the viz of an embeded document
    /// </summary>
    /// <param name="embedCodeIdentifier">embed code identifier given by the service</param>
    /// <param name="width">width of the viz</param>
    /// <param name="height">height of the viz</param>
    /// <returns></returns>
    string BuildEmbedPreviewUrl(string embedCodeIdentifier, int width, int height);
}
