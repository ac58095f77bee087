using System;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// Channel DTO
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class ChannelBasic : ContentBase, IDeepCloneable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ChannelBasic()
        {
        }

        /// <summary>
        /// Deep copy the given ChannelBasic to the given target
        /// </summary>
        public void DeepCopyTo(ChannelBasic target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("DeepCopyTo(ChannelBasic)");
            }
            // ContentBase copies its own members, and ChannelBasic adds none.
            base.DeepCopyTo(target);
        }
        #region interface IDeepCloneable impl
        /// <summary>
        /// ChannelBasic DeepClone implementation
        /// </summary>
        public object DeepClone()
        {
            // The clone is always a ChannelBasic, even when called on a derived instance.
            ChannelBasic newInstance = new ChannelBasic();
            this.DeepCopyTo(newInstance);
            return newInstance;
        }
        #endregion interface IDeepCloneable impl
    }

    /// <summary>
    /// Channel DTO
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class ChannelExtended : IDeepCloneable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ChannelExtended()
        {
        }

        /// <summary>
        /// Deep copy the given ChannelExtended to the given target
        /// </summary>
        public void DeepCopyTo(ChannelExtended target)
        {
            // There are no members to copy, so the target only has to be non-null.
            if (target == null)
            {
                throw new ArgumentNullException("DeepCopyTo(ChannelExtended)");
            }
            // ContentBase does not have Extended
        }
        #region interface IDeepCloneable impl
        /// <summary>
        /// DeepClone implementation
        /// </summary>
        public object DeepClone()
        {
            // The clone is equivalent to a new default instance.
            ChannelExtended newInstance = new ChannelExtended();
            this.DeepCopyTo(newInstance);
            return newInstance;
        }
        #endregion interface IDeepCloneable impl
    }
}
