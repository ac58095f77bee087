using System;

namespace Renmevik.Model.Session;

/// <summary>
/// Numbering starts at 1, so a default value of 0 does not match any detail.
/// </summary>
public enum PresenterDataErrorExceptionDetail
{
    /// <summary>
    /// There exist 404 error when accessing content; So these content may become invalid; Should upommit it; 
    /// </summary>
    MatchDoesNotExist = 1,


    /// <summary>
    /// user don't have change right on that content
    /// </summary>
    NoAccessRights,

    /// <summary>
    /// The web service return a referer domain exception
    /// </summary>
    InvalidDomain,

    /// <summary>
    /// The asked service is obsolete for Embedded Web Player.
    /// Should init Presenter properly with PresenterContext object.
    /// </summary>
    ObsoleteEmbeddedPlayer,

    /// <summary>
    /// Invalid content reference identified by collectionid and documentid
    /// </summary>
    InvalidContentReference,

    // Members the callers (033, 030, 042) use; this enum came from an older version.
    UnexpectedError,
    CannotCreateTokenForClientDomain,
    ContentAccessOutsideSubscriptionPeriod,
    ContentAccessUnauthorized,
    InsufficientReadAccessRights,
    LinkedContentNotFound,
    MissingContentReference,
    WebRuntimeShouldBeUpdated
}

/// <summary>
/// Reports a presenter error together with its sender.
/// </summary>
public delegate void PresenterErrorHandler(object sender, Exception ex);
