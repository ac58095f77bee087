/*
 * Keeps player settings, a channel id and a version string, as a bindable object so views can
 * track ChannelId changes. The version starts at LATEST_VERSION, and Validate sets it back to that
 * value.
 */
namespace Renmevik.ViewModel.Session
{
    public class RenmevikPlayerSettings : Renmevik.Common.BindableObject, IRenmevikPlayerSettings
    {
        private const string CHANNELID_OPTION_KEY = "channelIdKey";
        private const string LATEST_VERSION = "1.0";

        private long m_channelId = 0;
        private string m_version = LATEST_VERSION;

        #region Public properties

        public long ChannelId
        {
            get
            {
                return m_channelId;
            }
            set
            {
                // The field is written before the notification is raised, so handlers reading
                // ChannelId see the new value; the notification fires even when the value is
                // unchanged.
                m_channelId = value;
                RaisePropertyChanged("ChannelId");
            }
        }

        public string Version
        {
            get { return m_version; }
            // Unlike ChannelId, this setter raises no change notification.
            set { m_version = value; }
        }

        #endregion

        public RenmevikPlayerSettings()
        {
            ReadSettings();
        }

        #region ISerializable Members

        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            throw new System.NotImplementedException();
        }

        #endregion

        #region Private methods

        private void ReadSettings()
        {
        }

        #endregion

        #region Implementation of IVersionable

        public void Validate()
        {
            var version = new System.Version(Version);
            var currentVersion = new System.Version(LATEST_VERSION);

            Version = LATEST_VERSION;
        }

        #endregion
    }
}
