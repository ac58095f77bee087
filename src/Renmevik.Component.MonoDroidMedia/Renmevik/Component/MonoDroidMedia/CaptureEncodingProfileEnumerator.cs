/*
 * Builds a fixed list of capture encoding profiles on the first read of EncodingProfiles and
 * caches it in a field. The list holds one MPEG-4 video/audio profile at 1920x1080 and 30 frames
 * per second, with audio set to 44100 Hz and two channels. Each entry is logged with its index.
 * Later reads return the same list instance, so a caller that edits it changes what every later
 * reader sees.
 */
using Renmevik.Component.Media;
using System;
using System.Collections.Generic;

namespace Renmevik.Component.MonoDroidMedia
{
    /// <summary>
    /// Enumerates encodings profiles
    /// </summary>
    public class CaptureEncodingProfileEnumerator : IEncodingProfileEnumerator
    {
        #region Publics

        #region CaptureEncodingProfileEnumerator

        public CaptureEncodingProfileEnumerator()
        {
        }

        #endregion

        #region EncodingProfiles

        /// <summary>
        /// The list is created lazily: a null field triggers CreateEncodingProfileList, and every
        /// later read returns the stored list.
        /// </summary>
        public List<IEncodingProfile> EncodingProfiles
        {
            get
            {
                if (m_encodingProfiles == null)
                {
                    CreateEncodingProfileList();
                }
                return m_encodingProfiles;
            }
        }

        #endregion

        #endregion
        #region Privates

        private void CreateEncodingProfileList()
        {
            // The list is first typed as VideoAudioEncodingProfile so the audio properties, which
            // belong to that type, can be set before the entries are copied into the
            // IEncodingProfile list.
            List<VideoAudioEncodingProfile> encodingProfileList = new List<VideoAudioEncodingProfile>();

            FrameRate frameRate = new FrameRate(30.0);

            encodingProfileList.Add(new VideoAudioEncodingProfile("5AF929FE-D0BF-4276-8318-BF92D315B0B3", "1920x1080", MediaContainerType.MPEG4, 1920, 1080, frameRate, 5000, 128, 30));

            foreach (VideoAudioEncodingProfile encodingProfile in encodingProfileList)
            {
                encodingProfile.AudioSamplingRate = 44100;
                encodingProfile.AudioChannelCount = 2;
            }

            // The field is assigned only after every profile is fully configured, so the getter
            // never returns a partly filled list.
            m_encodingProfiles = new List<IEncodingProfile>();
            m_encodingProfiles.AddRange(encodingProfileList);

            for (int i = 0; i < m_encodingProfiles.Count; i++)
            {
                // Each log line is the zero-based index, two spaces, then the profile's ToString
                // output, for example "0  " followed by the 1920x1080 profile.
                Logger.LogInfo(String.Format("{0}  {1}", i, m_encodingProfiles[i]));
            }
        }

        #region Fields

        private List<IEncodingProfile> m_encodingProfiles;

        #endregion

        #endregion
    }
}
