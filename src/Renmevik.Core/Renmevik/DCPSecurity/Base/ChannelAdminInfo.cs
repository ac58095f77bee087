using System;

namespace Renmevik.DCPSecurity.Base
{
    // Store one of the account's channels properties.
    // New instances are created from AccountManager.GetChannels service call using ChannelQueryOption.Administrated parameter
    public class ChannelAdminInfo
    {

        #region Public Properties

        public long ChannelId { get; set; }

        public string ChannelName { get; set; }

        public string LogoUrl { get; set; }

        public ChannelTypeEnum ChannelType { get; set; }

        public DateTime StartDate { get; set; }
		
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Does not mean that the channel is currently active, blocked or something else.
        /// This could for example be the case, when a myRenmevik user has a brand new onpremise channel.
        /// The channels is created by DVAMS when it calls the account manager "CreateAccount" service.
        /// </summary>
        public bool IsActivated { get; set; }

        public long MaximalQuotaInByte { get; set; }

        public long CurrentQuotaInByte { get; set; }

        /// <summary>
        /// Rounded megabytes of the byte quota, using Setting.ONE_MB as the divisor.
        /// </summary>
        public long MaximalQuotaInMB { get { return FormatMegaByteSize(MaximalQuotaInByte); } }

        public long CurrentQuotaInMB { get { return FormatMegaByteSize(CurrentQuotaInByte); } }

        public int CurrentQuotaInPercent
        {
            get
            {
                // A zero or negative maximum is reported as full rather than divided by.
                if (MaximalQuotaInByte <= 0)
                    return 100; // There should be no division by 0

                // Rounded to the nearest percent, e.g. 750 of 1000 bytes gives 75. Usage above the
                // maximum gives more than 100.
                var res = (int)System.Math.Round(100.0 * CurrentQuotaInByte / MaximalQuotaInByte);
                // A negative current quota is clamped to 0.
                return res < 0 ? 0 : res;
            }
        }

        public bool IsPremiumChannel { get { return ChannelType.Equals(ChannelTypeEnum.Premium); } }

        /// <summary>
        /// Channels with that channel type have a collection space
        /// and all broadcasters, collections and analyses are not private.
        /// </summary>
        public bool IsLicensesChannel { get { return ChannelType.Equals(ChannelTypeEnum.Licenses); } }

        public bool IsPersonalChannel { get { return ChannelType.Equals(ChannelTypeEnum.Standard); } }

        public AdminRightsEnum AdminRightsValue { get; set; }

        public bool IsChannelOwner { get; set; }

        /// <summary>
        /// Setting.NULL_DATETIME as end date stands for a channel that never expires.
        /// </summary>
        public bool HasUnlimitedValidity { get { return EndDate == Setting.NULL_DATETIME; } }

        /// <summary>
        /// Compared against UTC now, so EndDate is expected to be in UTC.
        /// </summary>
        public bool HasExpired { get { return !HasUnlimitedValidity && EndDate < DateTime.UtcNow; } }

        /// <summary>
        /// Active only when activated, not expired and already started.
        /// </summary>
        public bool IsActiv { get { return IsActivated && !HasExpired && StartDate <= DateTime.UtcNow; } }

        /// <summary>
        /// The admin rights only count while the channel is active, so an expired or not yet
        /// started channel grants none.
        /// </summary>
        public bool CanAdminChannel { get { var adminRights = new AdminRights(AdminRightsValue); return IsActiv 
                                                                                                         && adminRights.CanAdminChannel; } }

        public bool CanManageCollections { get { var adminRights = new AdminRights(AdminRightsValue); return IsActiv 
                                                                                                             && adminRights.CanManageCollections; } }

        public bool CanCreatePersonalAccess { get { var adminRights = new AdminRights(AdminRightsValue); return IsActiv 
                                                                                                                   && adminRights.CanCreatePersonalAccess; } }

        /// <summary>
        /// Checks run in priority order: a channel that is not activated reports the lock even if
        /// it has also expired or is full.
        /// </summary>
        public ChannelStatusStateEnum ChannelStatusState
        {
            get
            {
                if (!IsActivated)
                    return ChannelStatusStateEnum.ChannelTemporaryLockedForMaintenance;
                if (HasExpired)
                    return ChannelStatusStateEnum.ChannelValidityHasExpired;
                // Reaching the maximum exactly already counts as full. A zero maximum always
                // reports the quota as reached.
                if (CurrentQuotaInByte >= MaximalQuotaInByte)
                    return ChannelStatusStateEnum.QuotaHasBeenReached;

                return ChannelStatusStateEnum.ChannelIsOk;
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Only Premium and Standard are mapped. Licenses and any other channel type give
        /// Undefined.
        /// </summary>
        public ChannelTypeEnum GetChannelType()
        {
            switch (ChannelType)
            {
                case ChannelTypeEnum.Premium:
                    return ChannelTypeEnum.Premium;

                case ChannelTypeEnum.Standard:
                    return ChannelTypeEnum.Standard;

                default:
                    return ChannelTypeEnum.Undefined;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The division happens before rounding, so the result depends on the type of
        /// Setting.ONE_MB.
        /// </summary>
        private static long FormatMegaByteSize(long byteSize)
        {
            return (long)System.Math.Round(byteSize / Setting.ONE_MB);
        }
        #endregion
    }
}
