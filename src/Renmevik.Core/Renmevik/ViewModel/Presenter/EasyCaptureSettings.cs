/*
 * Holds capture and playback UI settings as bindable properties, where each setter stores its
 * backing field and raises a change notification under the property's name so bound views refresh.
 * Construction leaves every field at its declared initial value, because the
 * ReadEasyCaptureSettings call has an empty body. ShowHelp also drives ShowIntro. The DCP
 * reference string has a marker value that SetDefaultDCPRefString writes and IsDefaultDCPRefString
 * tests. Versioning is a single string that Validate resets to the latest value, and serialization
 * through GetObjectData is not supported.
 */
using System;
using System.Runtime.Serialization;
using Renmevik.Common;
using Renmevik.ViewModel;
using Renmevik.Component.ReporterLib;

namespace Renmevik.ViewModel.Presenter
{
    public class EasyCaptureSettings : BindableObject, Renmevik.ViewModel.Session.IEasyCaptureSettings, IVersionableSettings
    {
        #region Settings properties

        public EasyCaptureSettings()
        {
            this.ReadEasyCaptureSettings();
        }

        #region  Zebra Crossing methods
        /// <summary>
        /// Backing fields for the audio-player flag, the DCP reference string and the live document
        /// reference; both strings start null, so IsDefaultDCPRefString is false until a value is
        /// set.
        /// </summary>
        bool m_showAudioPlayer = false;
        string m_currentDCPRefString = null;
        string m_liveDocumentReference = null;

        /// <summary>
        /// Key strings for each setting; LIVEDOCUMENTREFERENCE_KEY also serves as the
        /// change-notification name for LiveDocumentReference, which works only because its text
        /// equals that property's name.
        /// </summary>
        const string SHOW_HELP_OPTION_KEY = "showHelp";
        const string SHOW_INTRO_OPTION_KEY = "showIntro";
        const string USE_CELLULARDATA_OPTION_KEY = "useCellularData";
        const string SHOW_AUDIO_PLAYER_OPTION_KEY = "showAudioPlayer";
        const string SHOW_SEGMENT_NAVIGATOR_OPTION_KEY = "showSegmentNavigator";
        const string ENABLE_SOUND_OPTION_KEY = "enableSound";
        const string RECORDING_PROFILE_OPTION_KEY = "recordingProfile";
        const string RECORDING_PROFILE_WIDTH_KEY = "recordingWidth";
        const string RECORDING_PROFILE_HEIGHT_KEY = "recordingHeight";
        const string RECORDING_PROFILE_FRAMERATE_KEY = "recordingFrameRate";
        const string CURRENT_DCPREFSTRING_KEY = "currentDCPRefString";
        const string DEFAULT_DOWNLOADCOLLECTION_KEY = "defaultDownloadCollection";
        const string DEFAULT_LIVEPREVIEWMAXDELAY_KEY = "defaultMaxPreviewDelay";
        /// <summary>
        /// Marker for the current DCP reference, written by SetDefaultDCPRefString and compared by
        /// IsDefaultDCPRefString.
        /// </summary>
        const string DEFAULT_DCPREF_STRING = "undefined";
        const string BRANDED_CHANNEL = "lastBrandedChannel";
        const string LIVEDOCUMENTREFERENCE_KEY = "LiveDocumentReference";

        /// <summary>
        /// These display and data flags start true, while the capture-grid flag below starts false.
        /// </summary>
        private bool m_showHelp = true;
        private bool m_showIntro = true;
        private bool m_useCellularData = true;
        private bool m_showSegmentNavigator = true;
        private bool m_enableSound = true;
        private bool m_showCaptureGrid;

        /// <summary>
        /// iFrame is the starting profile; width, height and frame rate start at 0 until their
        /// setters run.
        /// </summary>
        private Renmevik.ViewModel.Session.RecordingProfileEnum m_recordingProfile = Renmevik.ViewModel.Session.RecordingProfileEnum.iFrame;
        private int m_recordingWidth;
        private int m_recordingHeight;
        private int m_recordingFrameRate;
        /// <summary>
        /// Version given to new settings and the value Validate restores.
        /// </summary>
        const string LATEST_VERSION = "1.0";
        private string m_version = LATEST_VERSION;

        /// <summary>
        /// Both long ids start at -1 and the preview delay at 40 until a setter changes them.
        /// </summary>
        private long m_defaultDownloadToCollection = -1;
        private long m_defaultBrandedChannel = -1;
        private int m_livePreviewMaxDelay = 40;

        public string Version
        {
            get { return m_version; }
            set { m_version = value;
            }
        }

        public void Validate()
        {
            // Parsing both strings with System.Version throws for a null or malformed Version
            // before the reset below runs, so a bad stored value fails here instead of being
            // replaced.
            Version currentVersion = new Version(Version);
            Version latestVersion = new Version(LATEST_VERSION);

            // Whatever version parsed, older or newer, is replaced by LATEST_VERSION, "1.0".
            Version = LATEST_VERSION;
        }

        /// <summary>
        /// Always throws NotSupportedException, so these settings cannot be written through this
        /// serialization path.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            throw new NotSupportedException ();
        }

        private void ReadEasyCaptureSettings()
        {
        }

        /// <summary>
        /// Setting property to control if help is shown
        /// </summary>
        public bool ShowHelp
        {
            get
            { return m_showHelp; }
            set
            {
                m_showHelp = value;
                // Turning help on or off sets ShowIntro to the same value, so ShowIntro's
                // notification fires before ShowHelp's.
                ShowIntro = value;
                this.RaisePropertyChanged("ShowHelp");
            }
        }

        public bool ShowIntro
        {
            get { return m_showIntro; }
            set
            {
                m_showIntro = value;
                this.RaisePropertyChanged("ShowIntro");
            }
        }

        public bool UseCellularData
        {
            get { return m_useCellularData; }
            set
            {
                // Unlike the other setters, this one skips the notification when the value is
                // unchanged.
                if (m_useCellularData == value)
                    return;

                m_useCellularData = value;
                this.RaisePropertyChanged("UseCellularData");
            }
        }
        /// <summary>
        /// Setting property to control if audio player will be shown
        /// </summary>
        public bool ShowAudioPlayer
        {
            get
            {
                return m_showAudioPlayer; }
            set
            {
                m_showAudioPlayer = value;
                this.RaisePropertyChanged("ShowAudioPlayer");
            }
        }

        /// <summary>
        /// Setting property to control if segment navigator will be shown
        /// </summary>
        public bool ShowSegmentNavigator
        {
            get { return m_showSegmentNavigator; }
            set
            {
                m_showSegmentNavigator = value;
                this.RaisePropertyChanged("ShowSegmentNavigator");
            }
        }

        /// <summary>
        /// Setting property to control audio capture
        /// </summary>
        public bool EnableSound
        {
            get { return m_enableSound; }
            set
            {
                m_enableSound = value;
                this.RaisePropertyChanged("EnableSound");
            }
        }

        /// <summary>
        /// Setting property to control recording quality
        /// </summary>
        public Renmevik.ViewModel.Session.RecordingProfileEnum RecordingProfile
        {
            get { return m_recordingProfile; }
            set
            {
                m_recordingProfile = value;
                this.RaisePropertyChanged("RecordingProfile");
            }
        }

        public int RecordingWidth
        {
            get { return m_recordingWidth; }
            set
            {
                m_recordingWidth = value;
                this.RaisePropertyChanged("RecordingWidth");
            }
        }

        public int RecordingHeight
        {
            get { return m_recordingHeight; }
            set
            {
                m_recordingHeight = value;
                this.RaisePropertyChanged("RecordingHeight");
            }
        }

        public int RecordingFrameRate
        {
            get { return m_recordingFrameRate; }
            set
            {
                m_recordingFrameRate = value;
                this.RaisePropertyChanged("RecordingFrameRate");
            }
        }

        public bool ShowCaptureGrid
        {
            get { return m_showCaptureGrid; }
            set
            {
                m_showCaptureGrid = value;
                this.RaisePropertyChanged("ShowCaptureGrid");
            }
        }

        public string CurrentDCPRefString
        {
            get { return m_currentDCPRefString; }
            set
            {
                m_currentDCPRefString = value;
                this.RaisePropertyChanged("CurrentDCPRefString");
            }
        }

        public string LiveDocumentReference
        {
            get { return m_liveDocumentReference; }
            set
            {
                m_liveDocumentReference = value;
                
                // Notifies through the key constant, whose text matches this property's name.
                this.RaisePropertyChanged(LIVEDOCUMENTREFERENCE_KEY);
            }
        }


        public long DefaultDownloadToCollection
        {
            get
            {
                return m_defaultDownloadToCollection;
            }
            set
            {
                m_defaultDownloadToCollection = value;
                this.RaisePropertyChanged("DefaultDownloadToCollection");
            }
        }

        public long DefaultBrandedChannel
        {
            get
            {
                return m_defaultBrandedChannel;
            }
            set
            {
                m_defaultBrandedChannel = value;
                this.RaisePropertyChanged("DefaultBrandedChannel");
            }
        }

        public int MaxLivePreviewDelay
        {
            get
            {
                return m_livePreviewMaxDelay;
            }
            set
            {
                m_livePreviewMaxDelay = value;
                this.RaisePropertyChanged("MaxLivePreviewDelay");
            }
        }

        /// <summary>
        /// Writes the marker through the property setter, so CurrentDCPRefString's change
        /// notification is raised as well.
        /// </summary>
        public void SetDefaultDCPRefString()
        {
            CurrentDCPRefString = DEFAULT_DCPREF_STRING;
        }

        public bool IsDefaultDCPRefString
        {
            get {
                // Ordinal, case-sensitive comparison: a null reference (the initial state) or
                // "Undefined" gives false.
                return string.Equals(CurrentDCPRefString, DEFAULT_DCPREF_STRING);
            }
        }
        #endregion

        
        #endregion

    }
}
