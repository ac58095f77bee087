using System;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// User notification settings class.
    /// </summary>
    public class NotificationSettings
    {
        /// <summary>
        /// The options are defined as flags.
        /// </summary>
        [Flags]
        public enum NotificationOptionFlags
        {
            /// <summary>
            /// Nothing enabled
            /// </summary>
            None = 0,
            /// <summary>
            /// Email: video added option is enabled.
            /// </summary>
            EmailVideoAddedEnabled = 1 << 0,
            /// <summary>
            /// Email: video modified option is enabled.
            /// </summary>
            EmailVideoModifiedEnabled = 1 << 1,
            /// <summary>
            /// Email: video annotated option is enabled.
            /// </summary>
            EmailVideoAnnotationEnabled = 1 << 2,
            /// <summary>
            /// Email: video deleted option is enabled.
            /// </summary>
            EmailVideoDeletedEnabled = 1 << 3,
            /// <summary>
            /// Email: burst mode option is enabled.
            /// </summary>
            EmailBurstModeEnabled = 1 << 7,
            /// <summary>
            /// Email: all email notification options enabled.
            /// </summary>
            EmailEnabled = 1 << 8,
            /// <summary>
            /// Mobile Push: video added option is enabled.
            /// </summary>
            MobileVideoAddedEnabled = 1 << 10,
            /// <summary>
            /// Mobile Push: video modified option is enabled.
            /// </summary>
            MobileVideoModifiedEnabled = 1 << 11,
            /// <summary>
            /// Mobile Push: video annotated option is enabled.
            /// </summary>
            MobileVideoAnnotationEnabled = 1 << 12,
            /// <summary>
            /// Mobile Push: video deleted option is enabled.
            /// </summary>
            MobileVideoDeletedEnabled = 1 << 13,
            /// <summary>
            /// Mobile Push: burst mode is enabled.
            /// </summary>
            MobileBurstModeEnabled = 1 << 17,
            /// <summary>
            /// Mobile Push: all mobile notification options enabled.
            /// </summary>
            MobileEnabled = 1 << 18,
        }

        /// <summary>
        /// This starts at None (0). The parameterless constructor then ORs in the defaults.
        /// </summary>
        private NotificationOptionFlags m_notificationOptions = new NotificationOptionFlags();

        /// <summary>
        /// Creates default values
        /// </summary>
        public NotificationSettings()
        {
            // The defaults
            m_notificationOptions |= NotificationOptionFlags.EmailVideoAddedEnabled;
            // The defaults leave "video modified" and "video deleted" off for email. Together with
            // the bits above they give 1 + 4 + 128 + 256 = 389 for email.
            m_notificationOptions |= NotificationOptionFlags.EmailVideoAnnotationEnabled;
            m_notificationOptions |= NotificationOptionFlags.EmailBurstModeEnabled;
            m_notificationOptions |= NotificationOptionFlags.EmailEnabled;
            // For mobile, only "video added", burst mode and the master bit are on. That gives
            // 1024 + 131072 + 262144 = 394240, so the full default IntValue is 394629.
            m_notificationOptions |= NotificationOptionFlags.MobileVideoAddedEnabled;
            m_notificationOptions |= NotificationOptionFlags.MobileBurstModeEnabled;
            m_notificationOptions |= NotificationOptionFlags.MobileEnabled;
        }

        /// <summary>
        /// Created using a pre-defined/initial value
        /// </summary>
        /// <param name="settings">Settings</param>
        public NotificationSettings(int settings)
        {
            // The int is cast with no validation. Bits that match no named flag are kept and are
            // returned unchanged by IntValue.
            m_notificationOptions = (NotificationOptionFlags)settings;
        }

        /// <summary>
        /// Allows to fix the settings vs their contingencies
        /// i.e. in case suboption selected without its master option definition
        /// </summary>
        public void FixNotificationSettings()
        {
            // This only turns both master bits on. Sub-options are left as they are, and nothing
            // is ever switched off.
            m_notificationOptions |= NotificationOptionFlags.EmailEnabled;
            m_notificationOptions |= NotificationOptionFlags.MobileEnabled;
        }

        /// <summary>
        /// The int value.
        /// </summary>
        public int IntValue
        {
            get
            {
                // This is the value stored in AccountInfo.NotificationSettings, so every flag's
                // bit position is part of the stored format.
                return (int)m_notificationOptions;
            }
        }

        /// <summary>
        /// The email option enabling status for 'video added'.
        /// </summary>
        public bool EmailVideoAddedEnabled
        {
            get
            {
                // Each getter tests exactly one bit. It does not consult the EmailEnabled or
                // MobileEnabled master bit.
                return (m_notificationOptions & NotificationOptionFlags.EmailVideoAddedEnabled) ==
                    NotificationOptionFlags.EmailVideoAddedEnabled;
            }
            set
            {
                // Setting or clearing this bit leaves every other bit untouched, including the
                // master bit.
                if (value)
                {
                    m_notificationOptions |= NotificationOptionFlags.EmailVideoAddedEnabled;
                }
                else
                {
                    m_notificationOptions &= ~NotificationOptionFlags.EmailVideoAddedEnabled;
                }
            }
        }

        /// <summary>
        /// The email option enabling status for 'video modified'.
        /// </summary>
        public bool EmailVideoModifiedEnabled
        {
            get
            {
                return (m_notificationOptions & NotificationOptionFlags.EmailVideoModifiedEnabled) ==
                    NotificationOptionFlags.EmailVideoModifiedEnabled;
            }
            set
            {
                if (value)
                {
                    m_notificationOptions |= NotificationOptionFlags.EmailVideoModifiedEnabled;
                }
                else
                {
                    m_notificationOptions &= ~NotificationOptionFlags.EmailVideoModifiedEnabled;
                }
            }
        }

        /// <summary>
        /// The email option enabling status for 'video annotated'.
        /// </summary>
        public bool EmailVideoAnnotationEnabled
        {
            get
            {
                return (m_notificationOptions & NotificationOptionFlags.EmailVideoAnnotationEnabled) ==
                    NotificationOptionFlags.EmailVideoAnnotationEnabled;
            }
            set
            {
                if (value)
                {
                    m_notificationOptions |= NotificationOptionFlags.EmailVideoAnnotationEnabled;
                }
                else
                {
                    m_notificationOptions &= ~NotificationOptionFlags.EmailVideoAnnotationEnabled;
                }
            }
        }

        /// <summary>
        /// The email option enabling status for 'video deleted'.
        /// </summary>
        public bool EmailVideoDeletedEnabled
        {
            get
            {
                return (m_notificationOptions & NotificationOptionFlags.EmailVideoDeletedEnabled) ==
                    NotificationOptionFlags.EmailVideoDeletedEnabled;
            }
            set
            {
                if (value)
                {
                    m_notificationOptions |= NotificationOptionFlags.EmailVideoDeletedEnabled;
                }
                else
                {
                    m_notificationOptions &= ~NotificationOptionFlags.EmailVideoDeletedEnabled;
                }
            }
        }

        /// <summary>
        /// The email option enabling status for 'burst mode status'.
        /// </summary>
        public bool EmailBurstModeEnabled
        {
            get
            {
                return (m_notificationOptions & NotificationOptionFlags.EmailBurstModeEnabled) ==
                    NotificationOptionFlags.EmailBurstModeEnabled;
            }
            set
            {
                if (value)
                {
                    m_notificationOptions |= NotificationOptionFlags.EmailBurstModeEnabled;
                }
                else
                {
                    m_notificationOptions &= ~NotificationOptionFlags.EmailBurstModeEnabled;
                }
            }
        }

        /// <summary>
        /// Specify if any email notification options are enabled.
        /// </summary>
        public bool EmailEnabled
        {
            get
            {
                // This reads only the master bit. It says nothing about whether any email
                // sub-option bit is set.
                return (m_notificationOptions & NotificationOptionFlags.EmailEnabled) ==
                    NotificationOptionFlags.EmailEnabled;
            }

            // Clearing the master bit keeps the sub-option bits, so setting it again restores the
            // earlier choices.
            set
            {
                if (value)
                {
                    m_notificationOptions |= NotificationOptionFlags.EmailEnabled;
                }
                else
                {
                    m_notificationOptions &= ~NotificationOptionFlags.EmailEnabled;
                }
            }
        }

        /// <summary>
        /// The mobile option enabling status for 'video added'.
        /// </summary>
        public bool MobileVideoAddedEnabled
        {
            get
            {
                // This tests the mobile bit alone. The MobileEnabled master bit is not checked.
                return (m_notificationOptions & NotificationOptionFlags.MobileVideoAddedEnabled) ==
                    NotificationOptionFlags.MobileVideoAddedEnabled;
            }
            set
            {
                if (value)
                {
                    m_notificationOptions |= NotificationOptionFlags.MobileVideoAddedEnabled;
                }
                else
                {
                    m_notificationOptions &= ~NotificationOptionFlags.MobileVideoAddedEnabled;
                }
            }
        }

        /// <summary>
        /// The mobile option enabling status for 'video modified'.
        /// </summary>
        public bool MobileVideoModifiedEnabled
        {
            get
            {
                return (m_notificationOptions & NotificationOptionFlags.MobileVideoModifiedEnabled) ==
                    NotificationOptionFlags.MobileVideoModifiedEnabled;
            }
            set
            {
                if (value)
                {
                    m_notificationOptions |= NotificationOptionFlags.MobileVideoModifiedEnabled;
                }
                else
                {
                    m_notificationOptions &= ~NotificationOptionFlags.MobileVideoModifiedEnabled;
                }
            }
        }

        /// <summary>
        /// The mobile option enabling status for 'video annotated'.
        /// </summary>
        public bool MobileVideoAnnotationEnabled
        {
            get
            {
                return (m_notificationOptions & NotificationOptionFlags.MobileVideoAnnotationEnabled) ==
                       NotificationOptionFlags.MobileVideoAnnotationEnabled;
            }
            set
            {
                if (value)
                {
                    m_notificationOptions |= NotificationOptionFlags.MobileVideoAnnotationEnabled;
                }
                else
                {
                    m_notificationOptions &= ~NotificationOptionFlags.MobileVideoAnnotationEnabled;
                }
            }
        }

        /// <summary>
        /// The mobile option enabling status for 'video deleted'.
        /// </summary>
        public bool MobileVideoDeletedEnabled
        {
            get
            {
                return (m_notificationOptions & NotificationOptionFlags.MobileVideoDeletedEnabled) ==
                    NotificationOptionFlags.MobileVideoDeletedEnabled;
            }
            set
            {
                if (value)
                {
                    m_notificationOptions |= NotificationOptionFlags.MobileVideoDeletedEnabled;
                }
                else
                {
                    m_notificationOptions &= ~NotificationOptionFlags.MobileVideoDeletedEnabled;
                }
            }
        }


        /// <summary>
        /// The mobile option enabling status for 'burst mode status'.
        /// </summary>
        public bool MobileBurstModeEnabled
        {
            get
            {
                return (m_notificationOptions & NotificationOptionFlags.MobileBurstModeEnabled) ==
                    NotificationOptionFlags.MobileBurstModeEnabled;
            }
            set
            {
                if (value)
                {
                    m_notificationOptions |= NotificationOptionFlags.MobileBurstModeEnabled;
                }
                else
                {
                    m_notificationOptions &= ~NotificationOptionFlags.MobileBurstModeEnabled;
                }
            }
        }

        /// <summary>
        /// Specify if any mobile notification options are enabled.
        /// </summary>
        public bool MobileEnabled
        {
            get
            {
                // This reads only the mobile master bit. It does not look at any sub-option bits.
                return (m_notificationOptions & NotificationOptionFlags.MobileEnabled) ==
                    NotificationOptionFlags.MobileEnabled;
            }

            // Clearing the master bit keeps the mobile sub-option bits for later.
            set
            {
                if (value)
                {
                    m_notificationOptions |= NotificationOptionFlags.MobileEnabled;
                }
                else
                {
                    m_notificationOptions &= ~NotificationOptionFlags.MobileEnabled;
                }
            }
        }
    }
}
