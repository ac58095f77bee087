/*
 * Reasons a media file cannot be reached: unknown, missing file, disconnected drive or network,
 * unreachable host, or unknown host.
 */
using IImageResource = Renmevik.Model.Drawing.IImageResource;
using Renmevik.Model.LocalSession;
using Renmevik.Model.LibraryExtension;
using Renmevik.Library.Base;
using Renmevik.Library;
using Renmevik.Common;

namespace Renmevik.Model.Presenter
{
    public enum MediaMissingReason
    {
        UnknownReason,
        FileNotFound,
        DriveNotConnected,
        NetworkNotConnected,
        NetworkHostUnreachable,
        UnknownHost,
    }
}
