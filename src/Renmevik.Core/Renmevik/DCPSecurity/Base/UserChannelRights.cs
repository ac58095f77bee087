using System.Runtime.Serialization;

namespace Renmevik.DCPSecurity.Base
{
    /// <summary>
    /// Data contract for one user's rights on a channel. Every flag except CanAddHeadline is
    /// required on the wire.
    /// </summary>
    [DataContract(Namespace = "http://www.renmevik.com/2013/PlatformServices2013", Name = "UserChannelRights")]
    public class UserChannelRights
    {
        #region Public Constructors 
        /// <summary>
        /// Every right starts false, so a freshly built instance grants nothing until the service
        /// sets the flags.
        /// </summary>
        public UserChannelRights()
        {
            CanAdmin = false;
            CanManageContent = false;
            CanDefineNavigationTree = false;
            CanDefineKeyword = false;
            CanModifyKeywordOption = false;
            CanDeleteMatch = false;
            CanShareChannelContext = false;
            // CanAddHeadline has Order 2 and is not required. A sender that omits it leaves it
            // false.
            CanAddHeadline = false;
            // Being a logged-in member is carried alongside the rights, and it too defaults to
            // false.
            IsLoggedInMember = false;
        }
        #endregion
        #region Serialized Data Properties
        /// <summary>
        /// Gets or sets a value indicating whether this instance can admin.
        /// </summary>
        /// <value><c>true</c> if this instance can admin; otherwise, <c>false</c>.</value>
        [DataMember(Name = "ca", IsRequired = true, Order = 1)]
        public bool CanAdmin { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can manage content.
        /// </summary>
        /// <value><c>true</c> if this instance can manage content; otherwise, <c>false</c>.</value>
        [DataMember(Name = "cmc", IsRequired = true, Order = 1)]
        public bool CanManageContent { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can define navigation tree.
        /// </summary>
        /// <value><c>true</c> if this instance can define navigation tree; otherwise, <c>false</c>.</value>
        [DataMember(Name = "cdnt", IsRequired = true, Order = 1)]
        public bool CanDefineNavigationTree { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can define keyword.
        /// </summary>
        /// <value><c>true</c> if this instance can define keyword; otherwise, <c>false</c>.</value>
        [DataMember(Name = "cdk", IsRequired = true, Order = 1)]
        public bool CanDefineKeyword { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can modify keyword option.
        /// </summary>
        /// <value><c>true</c> if this instance can modify keyword option; otherwise, <c>false</c>.</value>
        [DataMember(Name = "cmko", IsRequired = true, Order = 1)]
        public bool CanModifyKeywordOption { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can delete match.
        /// </summary>
        /// <value><c>true</c> if this instance can delete match; otherwise, <c>false</c>.</value>
        [DataMember(Name = "cdm", IsRequired = true, Order = 1)]
        public bool CanDeleteMatch { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can share channel context.
        /// </summary>
        /// <value><c>true</c> if this instance can share channel context; otherwise, <c>false</c>.</value>
        [DataMember(Name = "cscc", IsRequired = true, Order = 1)]
        public bool CanShareChannelContext { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is logged in member.
        /// </summary>
        /// <value><c>true</c> if this instance is logged in member; otherwise, <c>false</c>.</value>
        [DataMember(Name = "ilim", IsRequired = true, Order = 1)]
        public bool IsLoggedInMember { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can add headline.
        /// </summary>
        /// <value><c>true</c> if this instance can add headline; otherwise, <c>false</c>.</value>
        [DataMember(Name = "cah", IsRequired = false, Order = 2)]
        public bool CanAddHeadline { get; set; }
        #endregion

    }
}
