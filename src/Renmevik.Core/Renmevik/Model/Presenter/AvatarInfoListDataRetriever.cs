using System;
using System.Collections.Generic;

using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// Delegate for a function that is called when a list of AvatarInfo's has been loaded.
    /// </summary>
    /// <param name="avatarInfoList">A list of AvatarInfo's.</param>
    public delegate void AvatarInfoListLoadedHandler(List<AvatarInfo> avatarInfoList, object userState);

    /// <summary>
    /// Delegate for a function that is called when the data retriever fails to load a list of AvatarInfo's.
    /// </summary>
    /// <param name="userState">The same value that was passed into the LoadAvatarInfoList method.</param>
    public delegate void AvatarInfoListLoadErrorHandler(object userState, Exception exception);
}
