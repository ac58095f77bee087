/*
 * Picks an encoding profile for a capture device by keeping only those profiles, from a lazily
 * created enumerator, that the device reports it supports. The private list methods build on one
 * another: the compatibility list is split into video profiles and into audio-only profiles. Video
 * selection narrows that list in two steps. First it keeps only profiles with audio, when any
 * exist. Then it keeps those matching the desired key frame interval and asks
 * EncodingProfileHelper for the closest match, retrying over the wider list when that finds
 * nothing. Both public methods log the chosen profile and return it unchanged.
 */
using Renmevik.Common;
using Renmevik.Component.Media;
using System.Collections.Generic;

namespace Renmevik.ViewModel.Media
{
    public class EncodingProfileEnumeratorHelper
    {
        public EncodingProfileEnumeratorHelper(ICaptureComponentFactory captureComponentFactory)
        {
            m_captureComponentFactory = Guard.ArgumentNull("captureComponentFactory", captureComponentFactory);
        }

        private List<IEncodingProfile> GetCompatibleEncodingProfileList(ICaptureDevice captureDevice)
        {
            Guard.ArgumentNull("captureDevice", captureDevice);
            var compatibleVideoEncodingProfiles = new List<IEncodingProfile>();

            // The enumerator is created on the first call and then reused, so every later query,
            // for any device, walks the same enumerator's profile list.
            if (m_encodingProfileEnumerator == null)
            {
                m_encodingProfileEnumerator = m_captureComponentFactory.CreateCaptureEncodingProfileEnumerator();
            }

            foreach (var encodingProfile in m_encodingProfileEnumerator.EncodingProfiles)
            {
                if (captureDevice.SupportsEncodingProfile(encodingProfile))
                {
                    compatibleVideoEncodingProfiles.Add(encodingProfile);
                }
            }
            return compatibleVideoEncodingProfiles;
        }

        private List<IVideoEncodingProfile> GetCompatibleVideoEncodingProfileList(ICaptureDevice captureDevice)
        {
            var compatibleVideoEncodingProfiles = new List<IVideoEncodingProfile>();

            // GetCompatibleEncodingProfileList runs again on each call, so the device support
            // check is repeated over every enumerated profile each time.
            foreach (var encodingProfile in GetCompatibleEncodingProfileList(captureDevice))
            {
                if (encodingProfile is IVideoEncodingProfile)
                {
                    compatibleVideoEncodingProfiles.Add(encodingProfile as IVideoEncodingProfile);
                }
            }

            return compatibleVideoEncodingProfiles;
        }

        private List<IAudioEncodingProfile> GetCompatibleAudioEncodingProfileList(ICaptureDevice captureDevice)
        {
            var compatibleAudioEncodingProfiles = new List<IAudioEncodingProfile>();

            foreach (var encodingProfile in GetCompatibleEncodingProfileList(captureDevice))
            {
                // A profile implementing both interfaces counts as video only, so a combined
                // video-and-audio profile appears in the video list and is dropped here.
                if ((encodingProfile is IAudioEncodingProfile) && !(encodingProfile is IVideoEncodingProfile))
                {
                    compatibleAudioEncodingProfiles.Add(encodingProfile as IAudioEncodingProfile);
                }
            }

            return compatibleAudioEncodingProfiles;
        }

        public IVideoEncodingProfile GetBestSuitableVideoEncodingProfile(IVideoCaptureDevice captureDevice, IVideoAudioEncodingProfile desiredEncodingProfile)
        {
            Logger.LogInfo("GetBestSuitableVideoEncodingProfile: captureDevice=" + captureDevice.Path);
            Logger.LogInfo("GetBestSuitableVideoEncodingProfile: captureDevice=" + captureDevice.Name);
            Logger.LogInfo("GetBestSuitableVideoEncodingProfile: captureDevice isFront=" + captureDevice.IsFront.ToString());
            Logger.LogInfo("GetBestSuitableVideoEncodingProfile: desired videosize=" + desiredEncodingProfile.VideoSize.ToString());

            var compatibleProfiles = GetCompatibleVideoEncodingProfileList(captureDevice);

            // Filter the compatible encoding profiles to discard the profiles with no audio
            // if we only want profiles with audio to be in the list (i.e. if there's at least
            // one profile with audio to keep).
            var compatibleProfilesWithAudio = EncodingProfileHelper.FilterVideoAudioEncodingProfiles(compatibleProfiles);
            // Profiles with audio replace the list only when at least one exists; if the filter
            // finds none, silent video profiles stay as candidates rather than leaving nothing to
            // choose from.
            if (compatibleProfilesWithAudio.Count > 0)
            {
                compatibleProfiles = compatibleProfilesWithAudio;
            }

            IVideoEncodingProfile videoEncodingProfile = null;

            // The key frame interval is preferred, not required. Only the width of the desired
            // video size, cast to int, is passed on, not its height.
            var profilesWithThisKeyFrameInterval = EncodingProfileHelper.FilterVideoEncodingProfilesFromKeyFrameInterval(compatibleProfiles, desiredEncodingProfile.KeyFrameInterval);
            if (profilesWithThisKeyFrameInterval != null && profilesWithThisKeyFrameInterval.Count > 0)
            {
                videoEncodingProfile = EncodingProfileHelper.GetClosestVideoEncodingProfile(
                    profilesWithThisKeyFrameInterval,
                    desiredEncodingProfile.FrameRate,
                    (int)desiredEncodingProfile.VideoSize.Width,
                    desiredEncodingProfile.VideoKbps);
            }

            // Reached when no profile has the desired interval or the search among them gave null;
            // the same frame rate, width and bitrate criteria are then applied to all compatible
            // profiles.
            if (videoEncodingProfile == null)
            {
                videoEncodingProfile = EncodingProfileHelper.GetClosestVideoEncodingProfile(
                    compatibleProfiles,
                    desiredEncodingProfile.FrameRate,
                    (int)desiredEncodingProfile.VideoSize.Width,
                    desiredEncodingProfile.VideoKbps);
            }

            // An empty string is logged when nothing was selected, and the size log below is
            // skipped so a null profile is never dereferenced.
            Logger.LogInfo(">>> LiveRecorder Selected EncodingProfile : " + ((videoEncodingProfile != null) ? (videoEncodingProfile.Name + " (" + videoEncodingProfile.VideoKbps.ToString() + " Kbps)") : string.Empty));
            if (videoEncodingProfile != null)
            {
                Logger.LogInfo("GetBestSuitableVideoEncodingProfile: selected videosize=" + videoEncodingProfile.VideoSize.ToString());
            }

            return videoEncodingProfile;
        }

        /// <summary>
        /// Audio selection has no fallback step: the closest match is taken from the audio-only
        /// list by bitrate alone.
        /// </summary>
        public IAudioEncodingProfile GetBestSuitableAudioEncodingProfile(IAudioCaptureDevice captureDevice, int audioKbps)
        {
            IAudioEncodingProfile audioEncodingProfile = EncodingProfileHelper.GetClosestAudioEncodingProfile(
                GetCompatibleAudioEncodingProfileList(captureDevice),
                audioKbps);
            Logger.LogInfo(">>> LiveRecorder Selected AudioEncodingProfile : " + ((audioEncodingProfile != null) ? (audioEncodingProfile.Name + " (" + audioEncodingProfile.AudioKbps.ToString() + " Kbps)") : string.Empty));

            return audioEncodingProfile;
        }
        
        /// <summary>
        /// Set once by the constructor and used only to create the enumerator on first need.
        /// </summary>
        private ICaptureComponentFactory m_captureComponentFactory;
        /// <summary>
        /// Stays null until the first compatibility query creates it.
        /// </summary>
        private IEncodingProfileEnumerator m_encodingProfileEnumerator;
    }
}
