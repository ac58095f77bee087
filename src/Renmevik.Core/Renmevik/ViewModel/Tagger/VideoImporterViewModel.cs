/*
 * Imports a video by running the trimmer's conversion and turning the result into a new match.
 * CreateConversionDocument creates a temporary match, names it after the source file, and sets up
 * a conversion from AssetURL into the match's media folder. OnFinish then adds the converted file
 * as a scene, puts the match in the global cache and raises the finish event with its content
 * reference. OnCancel and OnFail delete the temporary match instead. The match is held in
 * m_newMatch between these calls, so CreateConversionDocument has to run before any of them.
 */
using System;

using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.Library.Base;       // DCPReference
using Renmevik.Model.Presenter;    // IPresenterItemMatch

namespace Renmevik.ViewModel.Tagger
{
    /// <summary>
    /// This is a special class wrapping VideoTrimmerViewModel that actually takes care of 
    /// onboarding the trimmed video as a new match.
    /// </summary>
    public class VideoImporterViewModel : VideoTrimmerViewModel, IVideoImporterViewModel
    {
        /// <summary>
        /// Temporary match created by CreateConversionDocument and set back to null after
        /// finishing, cancelling or failing.
        /// </summary>
        IPresenterItemMatch m_newMatch;
        private string m_assetToImportURL;
        /// <summary>
        /// A value of -1 means no destination collection and picks the CreateTempMatch overload
        /// without a collection id.
        /// </summary>
        private long m_destinationCollectionId = -1;

        public VideoImporterViewModel(string assetURL, long destinationCollectionId, IVideoComponentFactory videoComponentFactory, ICompositionView compositionView, IPresenterContext presenterContext, Media.IPlaybackSettings playbackSettings)
            : base(videoComponentFactory, compositionView, presenterContext, playbackSettings)
        {
            m_assetToImportURL = assetURL;
            m_destinationCollectionId = destinationCollectionId;
        }

        protected override void DisposeDerived()
        {
            base.DisposeDerived();
        }
        
        // Overridden methods
        protected override void OnFinish(IConversionDocument conversionDocument)
        {
            // Set the file name on the match.
            TaggerViewModelBase.StaticAddScene(m_newMatch, conversionDocument.OutputPath.LocalPath, m_videoComponentFactory);

            // The converted file was written under this match's media root, so its media is marked
            // local.
            m_newMatch.MediaAreLocal = true;

            // Add it to the global cache.
            m_presenterContext.GlobalCacheManager.PresenterDataGlobalCache.AddPresenterItem(m_newMatch, true);
            // The reference is read before m_newMatch is cleared because the finish event still
            // needs it.
            DCPReference contentReference = m_newMatch.ContentReference;

            m_newMatch = null;
            RaiseFinishEvent(contentReference);

        }

        // VideoTrimmer ViewModel override
        protected override string AssetURL
        {
            get
            {
                return m_assetToImportURL;
            }
        }

        // VideoTrimmer ViewModel override
        protected override IConversionDocument CreateConversionDocument()
        {
            // Create the new match.
            if (m_destinationCollectionId == -1)
            {
                m_newMatch = m_presenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(true);
            }
            else
            {
                m_newMatch = m_presenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempMatch(true, DateTime.Now, m_destinationCollectionId);
            }


            string outputFilename;
            Model.Session.IMediaInfo mediaInfo = Model.Session.MediaInfoFactory.CreateMediaInfo(m_presenterContext.MediaManager, new Uri(AssetURL));
            if (mediaInfo != null)
            {
                mediaInfo.Init(null);
                if (!string.IsNullOrEmpty(mediaInfo.Filename))
                {
                    // Only the last extension is dropped, so "clip.v2.mov" becomes "clip.v2" and a
                    // name with no dot is used whole. A null mediaInfo or an empty filename leaves
                    // the match's default name.
                    if(mediaInfo.Filename.Contains("."))
                        m_newMatch.Name = mediaInfo.Filename.Substring(0, mediaInfo.Filename.LastIndexOf('.'));
                    else
                        m_newMatch.Name = mediaInfo.Filename;
                }
            }

            // create the document
            IConversionDocument conversionDocument = new ConversionDocument();
            conversionDocument.InputPath = new Uri(AssetURL);

            // ouputpath: where / what do we call the output?
            outputFilename = Renmevik.Common.DataFormatter.CreateUniversalSortableNameFromDateTime(DateTime.Now);
            // The output file is named from the current time in universal sortable form, with an
            // .mp4 extension, under the match's media root.
            conversionDocument.OutputPath = MediaHelper.BuildMediaFileName(m_newMatch.MediaRootDir, outputFilename, ".mp4", true);

            conversionDocument.CueIn = m_cueIn;
            // The conversion stops 1000000 units before the trimmer's cue-out, so a cue-out of
            // 50000000 becomes 49000000.
            conversionDocument.CueOut = m_cueOut - 1000000L;

            // Override the default encoding profile
            conversionDocument.EncodingProfile = null;

            return conversionDocument;
        }

        // BasePage override
        protected override void OnCancel()
        {
            // The temporary match is deleted before the base class runs its own cancel handling;
            // OnFail follows the same order.
            DeleteNewMatch();
            base.OnCancel();
        }

        // BasePage override
        protected override void OnFail()
        {
            DeleteNewMatch();
            base.OnFail();
        }

        /// <summary>
        /// Any exception from DeleteMatch is swallowed, including the NullReferenceException thrown
        /// when no match was created yet. The reference is cleared either way, so a later call does
        /// not retry the same match.
        /// </summary>
        private void DeleteNewMatch()
        {
            try
            {
                m_newMatch.DeleteMatch();
            }
            catch (Exception)
            {
                // the file is locked or something else has gone wrong, delete is best effort
            }
            m_newMatch = null;
        }
    }
}
