/*
 * Runs as a background worker that extracts one .jpg thumbnail for a segment from the first media
 * of its scene's video device track and stores the resulting path back on the segment. Setting
 * both Segment and MediaManager moves the job to Ready; leaving either null sets it to Idle, and
 * both setters throw while the job is alive. DoWorkInternal resolves the media root, destination
 * path and source URI through the media manager and then calls the image creator given to the
 * constructor. Failures are logged, not rethrown, and Progress ends at 1 in every case.
 */
using System;
using System.IO;
using Renmevik.Component.Media;
using Renmevik.Library;
using Renmevik.Library.Base;
using Renmevik.Common;
using Renmevik.Model.Session;

namespace Renmevik.Publishing.MediaGenerationService
{
	public class ThumbnailGeneratorJob
		: BackgroundWorker
		, IMediaGenerationJob
	{
		/// <summary>
		/// sessionId goes to the base worker; the image creator is stored as given, and the manager
		/// that created the job is the one that disposes it.
		/// </summary>
		public ThumbnailGeneratorJob(Guid sessionId, IImageCreator imageCreator)
			: base(sessionId)
		{
			m_imageCreator = imageCreator;
		}

	    public Segment Segment
		{
		    set 
		    {
                if (this.IsAlive)
                {
                    throw new InvalidOperationException(string.Format("Cannot configure SegmentThumbnailGeneratorJob while in state {0}", State));
                }
                // Ready needs both the segment and the media manager; each setter checks both
                // fields, so they can be set in either order.
                m_segment = value; 

                // forward state to ready if possible
                if (m_segment != null && m_mediaManager != null)
                {
                    State = BackgroundWorkerState.Ready;
                }
                else
                {
                    State = BackgroundWorkerState.Idle;
                }
		    }
		}

        public IMediaManager MediaManager
        {
            set
            {
                if (this.IsAlive)
                {
                    throw new InvalidOperationException(string.Format("Cannot configure ThumbnailGeneratorJob while in state {0}", State));
                }
                // Same state rule as the Segment setter: Ready only once a segment is also
                // present.
                this.m_mediaManager = value;
        
                // forward state to ready if possible
                if (m_segment != null && m_mediaManager != null)
                {
                    this.State = BackgroundWorkerState.Ready;
                }
                else
                {
                    this.State = BackgroundWorkerState.Idle;
                }
            }
        }

	    /// <summary>
	    /// The manager assigns its own Logger here when it creates the job.
	    /// </summary>
	    public Renmevik.Component.ReporterLib.IComponentLogger Logger { get; set; }

	    protected override void DoWorkInternal()
	    {
	        try
	        {
        		// Any exception from here on, including one caused by an unset segment or media
        		// manager, is caught and logged below instead of leaving the method.
        		this.LogInfo(string.Format("Creating thumbnail for segment at {0}", m_segment.CueIn));

                // find a video media component
                Scene scene = m_segment.Scene;
                // Null when the scene has no video track with media; the job then only sets
                // Progress to 1.
                Media media = GetVideoMediaOfScene(scene);
        
                if (media != null)
                {
                    // the base directory for media is given by the document (the scene might be in a different directory!)
                    string baseRootDir;
                    if (scene is IScene)
                    {
                        // An IScene carries its own Document; otherwise the document is taken as
                        // the scene's grandparent.
                        baseRootDir = (scene as IScene).Document.MediaRootDir;
                    }
                    else
                    {
                        // scene is embedded in other document type
                        baseRootDir = (scene.Parent.Parent as Document).MediaRootDir;
                    }
                    
                    // if document also relative, translate it into an absoulte path (depends on client configuraton!)
                    if (!Path.IsPathRooted(baseRootDir))
                    {
                        // A relative root such as "media" is expanded by the media manager into an
                        // absolute directory.
                        baseRootDir = this.m_mediaManager.GetFullPath(baseRootDir);
                    }

                    // setup thumbnail descriptor
                    ThumbnailDescriptor td = new ThumbnailDescriptor();
                    td.Position = m_segment.CueIn;
                    td.MaxSize = MediaHelper.THUMBNAIL_MAX_WIDTH_OR_HEIGHT_FOR_SEGMENT;
                    td.Quality = MediaHelper.THUMBNAIL_QUALITY;

                    // A new name is built from the UTC time, the cue-in and the size, for example
                    // "<time>_<cueIn>_480.jpg", inside the media root. An existing thumbnail path
                    // is overwritten in place; a relative one is resolved by the media manager.
                    if (String.IsNullOrEmpty(m_segment.Thumbnail))
                    {
                        string timeStampStr = DataFormatter.CreateUniversalSortableNameFromDateTime(DateTime.UtcNow);
                        timeStampStr = timeStampStr + ThumbnailGeneratorJob.DEFAULT_NAME_SEPARATOR + m_segment.CueIn.ToString();
                        timeStampStr = timeStampStr + ThumbnailGeneratorJob.DEFAULT_NAME_SEPARATOR + MediaHelper.THUMBNAIL_MAX_WIDTH_OR_HEIGHT_FOR_SEGMENT.ToString();
                        td.DestPath = MediaHelper.BuildMediaFileName(baseRootDir, timeStampStr, ".jpg", true);
                    }
                    else
                    {
                        string thumbPath = m_segment.Thumbnail;
                        if (!Path.IsPathRooted(thumbPath)
                            && !new Uri(thumbPath, UriKind.RelativeOrAbsolute).IsAbsoluteUri)
                        {
                            thumbPath = this.m_mediaManager.GetFullPath(thumbPath);
                        }
                        // Parsed without a UriKind, so a string that is still relative here throws
                        // UriFormatException, which the catch below logs.
                        td.DestPath = new Uri(thumbPath);
                    }

                    this.LogInfo(string.Format("Segment thumbnail will be created as {0}", td.DestPath));
            		    
                    // extract URI from media
                    Uri media_uri = GetMediaUri(media);
                    
                    // extract framerate
                    FrameRate frameRate = new FrameRate(media.VideoProperties);

                    // extract orientation
                    VideoOrientationEnum orientation = VideoOrientation.GetVideoOrientationFromTransformedSize(media.VideoProperties.Width, media.VideoProperties.Height);
                    
                    // call func in mediacomponent
                    if (!m_imageCreator.CreateFileImage(media_uri, frameRate, orientation, td))
                    {
                        string errMsg = string.Format("An error occured while attempting to extract thumbnail from {0} ay position {1}", media_uri, td.Position); 
                        this.LogError(errMsg);
                        // Thrown only to reach the catch below, which logs it again with the
                        // generic message; the job itself does not rethrow.
                        throw new Exception(errMsg);
                    }
                    else
                    {
                        // set segment-thumbnail to new path
                        m_segment.Thumbnail = this.m_mediaManager.GetRelativePath(td.DestPath.LocalPath);
                        // if segment has remote thumbnail, trigger upload of new thumbnail
                        if (this.m_segment is Renmevik.Library.ISegment)
                        {
                            (this.m_segment as Renmevik.Library.ISegment).ThumbnailRemote = string.Empty;
                        }
                    }

                }

	        }
		     catch (Exception ex)
		     {
                   string msg = "Failed creating thumbnail in ThumbnailGeneratorJob. See below for details.";
                   LogError(msg, ex);
		     }		
		    // Set after the try/catch, so success, a missing video media and a failure all report
		    // 1.0, and a session average cannot tell them apart.
		    this.Progress = 1.0d;
		}
	
		private void DoWorkForSegment(Renmevik.Library.Base.Segment segment)
		{
		}

		/// <summary>
		/// Scans the device tracks in order and stops at the first one that matches, so any later
		/// video tracks and later list entries are ignored.
		/// </summary>
		private Media GetVideoMediaOfScene(Renmevik.Library.Base.Scene scene)
		{
            Media videoMedia = null;

            if (scene != null 
                && scene.DeviceTracks != null 
                && scene.DeviceTracks.Count != 0)
            {
                // find device track with kind "video" (video track is empty guid, maybe make this mor explicit)
                foreach (DeviceTrack dtrack in scene.DeviceTracks)
                {
                    if (dtrack != null
                        && dtrack.Kind == Guid.Empty
                        && dtrack.MediaList != null
                        && dtrack.MediaList.Count != 0)
                    {
                        // take first media
                        videoMedia = dtrack.MediaList[0].Media;
                        break;
                    }
                }
            }

		    return videoMedia;
		}

        /// <summary>
        /// Picks, in order, LocalURL, then PreviewPDURL, and only when both are empty the remote
        /// LocalURLRemote or PreviewPDURLRemote of an IMedia with HasRemoteMedia; it throws when
        /// none applies.
        /// </summary>
        private Uri GetMediaUri(Renmevik.Library.Base.Media media)
        {
            Uri returnUri;
            if (string.IsNullOrEmpty(media.LocalURL)
                && string.IsNullOrEmpty(media.PreviewPDURL))
            {
                // if media has a remote media, use this one
                IMedia mediaRemote = media as Renmevik.Library.IMedia;
                // Media that is not an IMedia, or has no remote media, ends the job through the
                // catch in DoWorkInternal.
                if (mediaRemote == null || !mediaRemote.HasRemoteMedia)
                {
                    throw new Exception("Document has no media neither local nor remote");
                }

                string mediaUriStr;
                if (!string.IsNullOrEmpty(mediaRemote.LocalURLRemote))
                {
                    mediaUriStr = mediaRemote.LocalURLRemote;
                }
                else
                {
                    mediaUriStr = mediaRemote.PreviewPDURLRemote;
                }
                    

                // Remote strings are parsed as absolute URIs only; a relative remote string throws
                // UriFormatException.
                returnUri = new Uri(mediaUriStr);

            }
            else
            {
                string mediaUriStr;
                if (!string.IsNullOrEmpty(media.LocalURL))
                {
                    mediaUriStr = media.LocalURL;
                }
                else
                {
                    mediaUriStr = media.PreviewPDURL;
                }
                

                // Parsed leniently here only to test IsAbsoluteUri; the value is replaced by the
                // strict parse below.
                returnUri = new Uri(mediaUriStr, UriKind.RelativeOrAbsolute);

                // if path is relative, append absolut path (profile should be configured to do client-side resolution!
                if (!Path.IsPathRooted(mediaUriStr)
                    && !returnUri.IsAbsoluteUri)
                {
                    // For example "clips/a.mp4" is neither rooted nor an absolute URI, so the
                    // media manager expands it before the final parse.
                    mediaUriStr = this.m_mediaManager.GetFullPath(mediaUriStr);
                }

                // A rooted local path such as C:\v\a.mp4 becomes a file URI, while a string that
                // is still relative throws.
                returnUri = new Uri(mediaUriStr);
            }

            return returnUri;
        }

    
    
    
        /// <summary>
        /// These overrides send the base worker's log calls through LogHelper with this job's
        /// Logger.
        /// </summary>
        protected override void LogError(Exception ex)
        {
            Renmevik.Component.ReporterLib.LogHelper.LogException(Logger, ex);
        }
    
        protected override void LogError(string msg, Exception ex)
        {
            Renmevik.Component.ReporterLib.LogHelper.LogException(Logger, msg, ex);
        }

        protected override void LogError(string msg)
        {
            Renmevik.Component.ReporterLib.LogHelper.LogError(Logger, msg);
        }

        protected override void LogWarning(string msg)
        {
            Renmevik.Component.ReporterLib.LogHelper.LogWarning(Logger, msg);
        }

        protected override void LogInfo(string msg)
        {
            Renmevik.Component.ReporterLib.LogHelper.LogInfo(Logger, msg);
        }

        protected override void LogVerbose(string msg)
        {
            Renmevik.Component.ReporterLib.LogHelper.LogVerbose(Logger, msg);
        }

	    /// <summary>
	    /// Joins the timestamp, cue-in and size parts of a generated thumbnail name.
	    /// </summary>
	    protected const string DEFAULT_NAME_SEPARATOR = "_";
        private const int skipFramesCount = 0;

        /// <summary>
        /// Set through Segment and read in DoWorkInternal, which writes the new thumbnail path back
        /// to it in relative form.
        /// </summary>
        private Segment m_segment;
		/// <summary>
		/// Supplied by the manager and shared with its other thumbnail jobs; this class never
		/// disposes it.
		/// </summary>
		private IImageCreator m_imageCreator;
        /// <summary>
        /// Set through MediaManager; makes relative roots, thumbnail and media paths absolute, and
        /// turns the finished thumbnail path relative again.
        /// </summary>
        private IMediaManager m_mediaManager;
	}
}
