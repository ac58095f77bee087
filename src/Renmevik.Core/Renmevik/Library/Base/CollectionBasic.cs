using System;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// Collection DTO
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class CollectionBasic : ContentBase, IDeepCloneable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CollectionBasic()
        {
        }

        /// <summary>
        /// ContentPoolId multilangual reference
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ContentPoolId { get; set; }

        /// <summary>
        /// Deep copy the given CollectionBasic to the given target
        /// </summary>
        public void DeepCopyTo(CollectionBasic target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("DeepCopyTo(CollectionBasic)");
            }
            // Base members are copied first, then the fields this class adds.
            base.DeepCopyTo(target);
            target.ContentPoolId = this.ContentPoolId;
        }
        #region interface IDeepCloneable impl
        /// <summary>
        /// CollectionBasic DeepClone implementation
        /// </summary>
        public object DeepClone()
        {
            // The clone is always a CollectionBasic, even when called on a derived instance.
            CollectionBasic newInstance = new CollectionBasic();
            this.DeepCopyTo(newInstance);
            return newInstance;
        }
        #endregion interface IDeepCloneable impl
    }

    /// <summary>
    /// Collection DTO
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    public class CollectionExtended : IDeepCloneable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CollectionExtended()
        {
            // Every capability starts off and has to be enabled explicitly.
            this.IsCommentable = false;
            this.IsDownloadable = false;
            this.IsEmbedable = false;
            this.IsSubscribable = false;
        }

        /// <summary>
        /// Is the collection commentable?
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsCommentable { get; set; }

        /// <summary>
        /// Is the collection downloadable?
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDownloadable { get; set; }

        /// <summary>
        /// Is the collection embedable?
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsEmbedable { get; set; }

        /// <summary>
        /// Is the collection subscribable?
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsSubscribable { get; set; }

        /// <summary>
        /// Deep copy the given CollectionExtended to the given target
        /// </summary>
        public void DeepCopyTo(CollectionExtended target)
        {
            if (target == null)
            {
                throw new ArgumentNullException("DeepCopyTo(CollectionExtended)");
            }
            // ContentBase does not have Extended
            target.IsCommentable = this.IsCommentable;
            // All four flags are value copies, so the target shares nothing with the source.
            target.IsDownloadable = this.IsDownloadable;
            target.IsEmbedable = this.IsEmbedable;
            target.IsSubscribable = this.IsSubscribable;
        }
        #region interface IDeepCloneable impl
        /// <summary>
        /// CollectionExtended DeepClone implementation
        /// </summary>
        public object DeepClone()
        {
            CollectionExtended newInstance = new CollectionExtended();
            this.DeepCopyTo(newInstance);
            return newInstance;
        }
        #endregion interface IDeepCloneable impl
    }
}
