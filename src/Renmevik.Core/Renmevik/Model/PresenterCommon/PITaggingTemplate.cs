/*
 * Abstract base for tagging-template presenter items. It declares the template's metadata, keyword
 * list, tagging panel, child-channel operations and database updates as abstract members for
 * concrete templates to supply. It inherits parent linkage, presenter context and cache
 * notifications from PresenterItemBase. At this level a template behaves as a leaf: it reports no
 * children and resolves its parent channel only through a cast of Parent.
 */
using System;
using Renmevik.Model.Presenter;
using Renmevik.Library.Base;
using Renmevik.Model.Tagging;
using Renmevik.Common;
using ITaggingPanel = Renmevik.Model.Tagging.ITaggingPanel;

namespace Renmevik.Model.PresenterCommon
{
    public abstract class PITaggingTemplate : PresenterItemBase, IPresenterItemTaggingTemplate
    {
        protected bool m_isRetrieving = false;

        #region Abstract Methods

        /// <summary>
        /// Both members take the same TaggingTemplateBasic, so implementations can compare against
        /// it first and then apply it through Invalidate.
        /// </summary>
        public abstract bool IsInvalidateRequired(TaggingTemplateBasic taggingTemplateBasic);
        public abstract void Invalidate(TaggingTemplateBasic taggingTemplateBasic);

        #endregion // Abstract Methods

        #region Abstract Properties

        public abstract long Id { get; set; }

        public abstract string Name { get; set; }

        public abstract string Description { get; set; }

        public abstract TaggingTemplateKindEnum Kind { get; set; }

        public abstract string Thumbnail { get; set; }

        /// <summary>
        /// CreatedDate is read-only, while ModifiedDate below can be set.
        /// </summary>
        public abstract DateTime CreatedDate { get; }

        public abstract DateTime ModifiedDate { get; set; }

        public abstract string Language { get; set; }

        public abstract Renmevik.Library.Base.KeywordList KeywordList { get; set; }

        /// <summary>
        /// Lets callers test whether a keyword list is present without reading the KeywordList
        /// property.
        /// </summary>
        public abstract bool IsKeywordListNull { get; }

        public abstract ITaggingPanel TaggingPanel { get; set; }

        public abstract string TaggingPanelSerialized { get; }

        #endregion Abstract Properties

        #region Abstract IPresenterItemChannel

        public abstract void AddChild(IPresenterItem item);
        public abstract void InsertChild(int index, IPresenterItem item);

        public abstract bool RemoveChild(IPresenterItem item);
        public abstract bool MoveChild(IPresenterItem child, int newIndex);

        /// <summary>
        /// These overloads add an updateDB flag alongside the shorter ones above; implementations
        /// decide how the shorter forms map onto it.
        /// </summary>
        public abstract void AddChild(IPresenterItem item, bool updateDB);
        public abstract bool RemoveChild(IPresenterItem item, bool updateDB);
        public abstract bool MoveChild(IPresenterItem item, int newIndex, bool updateDB);

        /// <summary>
        /// Takes PresenterItemInvalidateEnum flags, so one call can cover several kinds of data.
        /// </summary>
        public abstract void InvalidateData(PresenterItemInvalidateEnum invalidateFlags);
        public abstract PresenterItemStateEnum State { get; }

        public abstract bool IsUpdatingData { get; }

        /// <summary>
        /// The parameter carries a combination of PresenterItemPropertyEnum values, so several
        /// properties can be persisted in one call.
        /// </summary>
        public abstract void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination);

        /// <summary>
        /// Same as the overload above, with an IDocumentFastUpdateHint passed through to the
        /// implementation.
        /// </summary>
        public abstract void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint);

        public abstract void AddKeyword(Keyword keyword);
        public abstract void RemoveKeyword(Keyword keyword);
        #endregion // Abstract IPresenterItemChannel

        #region Abstract IPresenterItemPersist

        public abstract bool IsRetrieved { get; set; }
        #endregion // Abstract IPresenterItemPersist

        #region ICloneable Members

        public object Clone()
        {
            throw new NotImplementedException();
        }

        #endregion

        public override void DeepCopyTo(IPresenterItem target)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns zero, so walks over children stop here unless a subclass overrides the count.
        /// </summary>
        public virtual int GetChildCount()
        {
            return 0;
        }
        /// <summary>
        /// Returns null for every index, including negative or out-of-range ones, because no bounds
        /// check is made.
        /// </summary>
        public IPresenterItem GetChild(int index)
        {
            return null;
        }

        public IPresenterItemChannel ParentChannel
        {
            get
            {
                // The as-cast gives null both when there is no parent and when the parent is not
                // an IPresenterItemChannel, so callers cannot tell these two cases apart.
                return Parent as IPresenterItemChannel;
            }
        }

        public virtual void SetThumbnail(System.Uri imageMedia)
        {
            throw new NotImplementedException();
        }

        public virtual void ResetThumbnail()
        {
            throw new NotImplementedException();
        }

        public virtual string MediaRootDir
        {
            get { throw new NotImplementedException(); }
        }

        public virtual void DeleteTaggingTemplate()
        {
            throw new NotImplementedException();
        }

        public virtual string ExternalSerialization
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Load the TaggingTemplate
        /// </summary>
        public virtual void LoadTaggingTemplate()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unload the tagging template, thus unlock the data source (if required)
        /// </summary>
        public virtual void UnloadTaggingTemplate()
        {
            throw new NotImplementedException();
        }

    }
}
