namespace Renmevik.Model.Session
{
  // WARNING: When you modify this enumeration, you should also modify the DCC enumeration for the message and the media server URL builder
  public enum LoginMessageTypeEnum
  {
    /// <summary>
    /// Values are shared with an external message enumeration and the media server url builder, so
    /// any change must be made in all three places.
    /// </summary>
    NO_MESSAGE,

    LOG_IN_FOR_ADDING_DOC_TO_FAVORITES,

    LOG_IN_FOR_ADDING_CHANNEL_TO_FAVORITES,

    LOG_IN_FOR_SUBSCRIPTION,

    ACCESS_DENIED,

    LOG_IN_FOR_ADDING_COMMENT,

    TOKEN_EXPIRED,

    CHANNEL_EXPIRED,

    LOG_IN_FOR_FILTERING_EVENTS
  }
}
