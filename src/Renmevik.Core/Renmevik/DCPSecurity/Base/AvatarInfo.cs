using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Data contract for how a user's avatar is shown. Every member is required on the wire.
    /// </summary>
    [DataContract(Namespace = "http://www.renmevik.com/2013/PlatformServices2013", Name = "AvatarInfo")]
    public class AvatarInfo

    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AvatarInfo"/> class.
        /// </summary>
        public AvatarInfo()
        {
            // An account id of -1 means no account has been assigned. Strings start empty rather
            // than null so that the required members always serialize with a value.
            AccountId = -1;
            UserName = string.Empty;
            AvatarUrl = string.Empty;

            BackgroundColor = string.Empty;
            Initial = string.Empty;
            // When false, AvatarUrl is expected to be shown. When true, Initial is shown on
            // BackgroundColor instead.
            ShowInitialInsteadOfAvatar = false;
        }

        /// <summary>
        /// Gets or sets the account identifier.
        /// </summary>
        /// <value>The account identifier.</value>
        [DataMember(Name = "aid", IsRequired = true, Order = 1)]
        public int AccountId { get; set; }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        [DataMember(Name = "un", IsRequired = true, Order = 1)]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the avatar URL.
        /// </summary>
        /// <value>The avatar URL.</value>
        [DataMember(Name = "au", IsRequired = true, Order = 1)]
        public string AvatarUrl { get; set; }

        /// <summary>
        /// Gets or sets the color of the background.
        /// </summary>
        /// <value>The color of the background.</value>
        [DataMember(Name = "bc", IsRequired = true, Order = 1)]
        public string BackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the initial.
        /// </summary>
        /// <value>The initial.</value>
        [DataMember(Name = "in", IsRequired = true, Order = 1)]
        public string Initial { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [show initial instead of avatar].
        /// </summary>
        /// <value><c>true</c> if [show initial instead of avatar]; otherwise, <c>false</c>.</value>
        [DataMember(Name = "siioa", IsRequired = true, Order = 1)]
        public bool ShowInitialInsteadOfAvatar { get; set; }
    }
}
