using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// The signed-in user (or a seated member) as the platform services return it.
    /// </summary>
    [DataContract(Namespace = Setting.DFSW_CONTRAT_NAME_SPACE, Name = "UserInfo")]
    public class UserInfo
    {
        /// <summary>
        /// The account id.
        /// </summary>
        [DataMember]
        public int AccountId { get; set; }

        /// <summary>
        /// The user alias.
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// The email (or login) of the user.
        /// </summary>
        [DataMember]
        public string UserEmail { get; set; }

        /// <summary>
        /// The channel of the user's own content.
        /// </summary>
        [DataMember]
        public long PersonalChannelId { get; set; }

        [DataMember]
        public bool HasLicense { get; set; }

        [DataMember]
        public bool HasLicenseExpired { get; set; }

        /// <summary>
        /// Url of the avatar of the user.
        /// </summary>
        [DataMember]
        public string AvatarUrl { get; set; }

        /// <summary>
        /// When true, the initial is shown on the default background color instead of the avatar.
        /// </summary>
        [DataMember]
        public bool HasDefaultAvatar { get; set; }

        /// <summary>
        /// Default avatar background color, derived from UserName.
        /// </summary>
        public string DefaultAvatarBackgroundColor
        {
            get { return AccountInfo.GetDefaultAvatarBackgroundColor(UserName); }
        }

        /// <summary>
        /// Default avatar letter/initial, taken from UserName.
        /// </summary>
        public string AvatarInitial
        {
            get { return AccountInfo.GetAvatarInitial(UserName); }
        }
    }
}
