using System;
using Renmevik.Library;
using Renmevik.Library.Base;


namespace Renmevik.Library
{
  /// <summary>
  /// Fix paths for stuff located in Media/ directory.
  /// </summary>
  class MediaPathRemapper : ILocalVisitor
  {    
    string m_basePath;
    string m_mediaRootDir;

    public MediaPathRemapper(string basePath, string mediaRootDir)
    {
      m_basePath = basePath;
      m_mediaRootDir = mediaRootDir;
    }

    public void VisitMedia(Base.Media media)
    {
      media.Thumbnail = RemapPath(media.Thumbnail);
      media.PreviewPDURL = RemapPath(media.PreviewPDURL);
      media.LocalURL = RemapPath(media.LocalURL);
    }

    public void VisitScene(Base.Scene scene)
    {
      scene.Thumbnail = RemapPath(scene.Thumbnail);
    }

    public void VisitSegment(Base.Segment segment)
    {
      segment.Thumbnail = RemapPath(segment.Thumbnail);
    }

    public void VisitMarker(Base.Marker marker)
    {
      marker.Thumbnail = RemapPath(marker.Thumbnail);
    }

    public void VisitFileDescriptionItem(FileDescriptionItem fileDescItem)
    {
      fileDescItem.DownloadURL = RemapPath(fileDescItem.DownloadURL);
    }

    public void VisitDocument(Base.Document doc)
    {
      doc.Thumbnail = RemapPath(doc.Thumbnail);
      doc.Trailer = RemapPath(doc.Trailer);
    }

    public void VisitAudioComment(Base.AudioComment comment)
    {
      if (comment.AudioURL != null)
      {
        // The remapped string must form an absolute URI, or the Uri constructor throws.
        comment.AudioURL = new Uri(RemapPath(comment.AudioURL.ToString()));
      }
    }

    public void VisitDrawing(Base.Drawing drawing)
    {
      if (drawing.ImageUri != null)
      {
        drawing.ImageUri = new Uri(RemapPath(drawing.ImageUri.ToString()));
      }
    }

    public void VisitDeviceTrackProperty(Base.DeviceTrackProperty dtp)
    {
      dtp.Thumbnail = RemapPath(dtp.Thumbnail);
    }

    public void VisitGraphicDataOverlay(Base.GraphicDataOverlay go)
    {
      go.MediaManager.ProcessAllMedia(RemapPath);
    }

    /// The path could be null, an url (http), a web address etc.
    /// In any case, we try to find "Media/" in the path and if found, the stuff that follow becomes
    /// the new path.
    string RemapPath(string pathToRemap)
    {
      // find a way to remap pathToRemap to "new" metadata dir (normally in Media/UserNotes/name or something)
      if (string.IsNullOrEmpty(pathToRemap))
      {
        // Null and empty values pass through unchanged, so properties that were never set stay
        // unset.
        return pathToRemap;
      }

      //  path is relative to dir
      int indexOfSep = pathToRemap.IndexOf(m_mediaRootDir);

      // path is not relative at all to dir
      // path is just a filename
      // path is an url
      if (indexOfSep == -1)
      {
        // Plain file names and URLs without the media folder name are kept as they are.
        return pathToRemap;
      }

      // here path is part of dir, replace by correct dir
      return System.IO.Path.Combine(m_basePath, pathToRemap.Substring(indexOfSep));
    }

  }
}
