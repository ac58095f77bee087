/*
 * Adds a CollectionId to SegmentBasic, copied after the base fields by DeepCopyTo and reset to 0
 * by InitializeMembers and the constructor.
 */
namespace Renmevik.Library.Base
{
    using System.Runtime.Serialization;

    [DataContract]
    public class SegmentSearchInfo : SegmentBasic
    {
        public SegmentSearchInfo()
            : this(DefaultFactory.Instance)
        {
        }

        [DataMember]
        public long CollectionId
        {
            get;
            set;
        }

        public void DeepCopyTo(SegmentSearchInfo target)
        {
            base.DeepCopyTo(target);
            target.CollectionId = this.CollectionId;
            // The hook runs last, after the base fields and CollectionId are copied, so subclasses
            // can add their own.
            DerivedDeepCopyTo(target);
        }

        public void InitializeMembers()
        {
            base.InitializeMembers();
            CollectionId = 0;
        }

        public object DeepClone()
        {
            // The clone is made through the base Factory property, then filled by DeepCopyTo.
            SegmentSearchInfo ss = Factory.CreateSegmentSearchInfo();
            DeepCopyTo(ss);
            return ss;
        }

        protected internal SegmentSearchInfo(IElementFactoryWeb factory)
            : base(factory)
        {
            CollectionId = 0;
        }

        protected virtual void DerivedDeepCopyTo(SegmentSearchInfo target) { }
    }
}
