using Renmevik.Model.PresenterCommon;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System;
using Renmevik.Model.Session;
using System.Diagnostics;

#if SILVERLIGHT
using System.Windows.Controls;
using System.Windows.Threading;
#endif

using Renmevik.Model.WebSession;
using Renmevik.Model.Tagging;
using Renmevik.Library.Base;
using LibWeb = Renmevik.Library.Web;
using Renmevik.Model.Presenter;

namespace Renmevik.Model.WebPresenter
{
    /******************************************************************************
    PITaggingTemplate class
    ******************************************************************************/
    public class PITaggingTemplate : Renmevik.Model.PresenterCommon.PITaggingTemplate, IPresenterItemTaggingTemplate
    {
        protected TaggingTemplateBasic m_taggingTemplateBasic;
        protected ObservableCollection<IPresenterItemStatusInfo> m_statusInfoList;

        protected bool m_isDeleted = false;
        protected bool m_isTemporaryIncomplete = false;

        #region Constructors

        protected internal PITaggingTemplate()
        {
            m_statusInfoList = new ObservableCollection<IPresenterItemStatusInfo>();
        }
    
        protected internal PITaggingTemplate(TaggingTemplateBasic taggingTemplateBasic)
            : this()
        {
            if (taggingTemplateBasic == null)
            {
                throw new PresenterModelException("Cannot create a PITaggingTemplate with a null TaggingTemplateBasic.");
            }

            m_taggingTemplateBasic = taggingTemplateBasic;
            m_contentReference = CreateDCPReference(taggingTemplateBasic.ContentPoolId, (int)(taggingTemplateBasic.Id));
        }

        public static DCPReference CreateDCPReference(long poolId, int taggingTemplateId)
        {
            return new DCPReference()
                                {
                                    PoolId = poolId,
                                    CollectionId = -1,
                                    TaggingTemplateId = taggingTemplateId
                                };
        }

        #endregion

        #region PresenterItem members
        public override int GetChildCount()
        {
            return 0;
        }

        public override bool IsInvalidateRequired(TaggingTemplateBasic taggingTemplateBasic)
        {
            if (taggingTemplateBasic != null && taggingTemplateBasic.Id == Id &&
                ModifiedDate < taggingTemplateBasic.ModifiedDate)
            {
                return true;
            }

            return false;
        }

        public override void Invalidate(TaggingTemplateBasic taggingTemplateBasic)
        {
            if (taggingTemplateBasic == null || taggingTemplateBasic.Id != Id)
            {
                throw new PresenterModelException(
                                     "Cannot Invalidate PITaggingTemplate. Wrong matchBasic argument.");
            }

            TaggingTemplateBasic = taggingTemplateBasic;
        }
        #endregion

        /// <summary>
        /// This method is used only to "inject" a full TaggingTemplateBasic where there was only a (partial) reference before.
        /// </summary>
        internal TaggingTemplateBasic TaggingTemplateBasic
        {
            get
            {
                return m_taggingTemplateBasic;
            }
            set
            {
                Debug.Assert(value != null, "Cannot use a null TaggingTemplateBasic");

                m_taggingTemplateBasic = value;

                if (m_taggingTemplateBasic.Id != 0)
                {
                    // The ContentReference of the TaggingTemplateBasic should be valid.
                    ContentReference = CreateDCPReference(m_taggingTemplateBasic.ContentPoolId, (int)m_taggingTemplateBasic.Id);
                }

                // Trigger all property changed events.
                RaisePropertyChanged("Id");
                RaisePropertyChanged("Name");
                RaisePropertyChanged("Description");
                RaisePropertyChanged("Thumbnail");
                RaisePropertyChanged("CreatedDate");
                RaisePropertyChanged("ModifiedDate");
                RaisePropertyChanged("Language");
            }
        }

        #region IPresenterItemTaggingTemplate members

        #region IPresenterItem Overloaded Methods

        public override void AddChild(IPresenterItem item)
        {
            AddChild(item, null, null);
        }

        private void AddChild(IPresenterItem item, Uri videoMedia, Renmevik.Library.Base.MediaProperties videoMediaProperties)
        {
            throw new NotImplementedException();
        }

        public override void InsertChild(int index, IPresenterItem item)
        {
            throw new NotImplementedException();
        }

        public override bool RemoveChild(IPresenterItem item)
        {
            throw new NotImplementedException();
        }

        public override bool MoveChild(IPresenterItem item, int newIndex)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IPresenterItem Overloaded Methods with updateDB

        public override void AddChild(IPresenterItem item, bool updateDB)
        {
            throw new NotImplementedException();
        }

        public override bool RemoveChild(IPresenterItem item, bool updateDB)
        {
            throw new NotImplementedException();
        }

        public override bool MoveChild(IPresenterItem item, int newIndex, bool updateDB)
        {
            throw new NotImplementedException();
        }

        #endregion


        public override void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
        {
            // nothing to do yet: only relevant for templates with many subobjects.
        }

        #endregion

        #region IPresenterItem members

        public override long Id
        {
            get
            {
                if (m_contentReference!=null)
                {
                    return m_contentReference.TaggingTemplateId;
                }

                throw new PresenterModelException("PITaggingTemplate.Id: m_contentReference shouldn't be null");
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        bool GetTaggingTemplateBasic()
        {
            if (m_taggingTemplateBasic != null)
            {
                return true;
            }

            if (m_isRetrieving)
            {
                return false;
            }

            m_isRetrieving = true;

            // We are not retrieving our content - we should have been passed down our content
            return false;
        }

        public override string Name
        {
            get
            {
                if (GetTaggingTemplateBasic())
                {
                    return m_taggingTemplateBasic.Name;
                }

                return null;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override TaggingTemplateKindEnum Kind
        {
            get
            {
                if (GetTaggingTemplateBasic())
                {
                    return m_taggingTemplateBasic.Kind;
                }

                return TaggingTemplateKindEnum.Normal;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override string Description
        {
            get
            {
                if (GetTaggingTemplateBasic())
                {
                    return m_taggingTemplateBasic.Description;
                }

                return null;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override string Thumbnail
        {
            get
            {
                if (GetTaggingTemplateBasic())
                {
                    return m_taggingTemplateBasic.Thumbnail;
                }

                return null;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override DateTime CreatedDate
        {
            get
            {
                if (GetTaggingTemplateBasic())
                {
                    // DateTimeOffset is passed around at Web level - change to UTC and convert to LocalTime here
                    return m_taggingTemplateBasic.CreationDate.UtcDateTime;
                }

                return DateTime.MinValue;
            }
        }

        public override DateTime ModifiedDate
        {
            get
            {
                if (GetTaggingTemplateBasic())
                {
                    // DateTimeOffset is passed around at Web level - change to UTC and convert to LocalTime here
                    return m_taggingTemplateBasic.ModifiedDate.UtcDateTime;
                }

                return DateTime.MinValue;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override KeywordList KeywordList
        {
            get
            {
                return null;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override bool IsKeywordListNull
        {
            get
            {
                return true;
            }
        }

        public override string TaggingPanelSerialized
        {
            get
            {
                return m_taggingPanelSerialized;
            }
        }

        public override Renmevik.Model.Tagging.ITaggingPanel TaggingPanel
        {
            set
            {
            }

            get
            {
                return null;
            }
        }

        public override string Language
        {
            get
            {
                return null;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region obsolete methods


        public override void SetThumbnail(Uri imageMedia)
        {
        }

        public override void ResetThumbnail()
        {
        }

        public override string MediaRootDir
        {
            get 
            {
                return null;
            } 
        }

        public override void DeleteTaggingTemplate()
        {
        }

        public override void LoadTaggingTemplate()
        {
            try
            {
                WebServiceClient service = WebServiceClient.Create();
                service.GetTaggingTemplateCompleted += service_GetTaggingTemplateCompleted;
                service.GetTaggingTemplateAsync(ContentReference, PresenterContext.SessionManager.SecurityToken);
            }
            catch (Exception e)
            {
                throw new PresenterModelException("Get template from serialization failed", e);
            }
        }

        void service_GetTaggingTemplateCompleted(object sender, AsyncCompletedEventArgs<string> e)
        {
            if (e.Error == null)
            {
                m_taggingPanelSerialized = e.Result;
            }
            RaisePropertyChanged("TaggingPanelSerialized");
        }

        public override void UnloadTaggingTemplate()
        {
        }

        private string m_externalSerialization;
        public override string ExternalSerialization
        {
            get
            {
                return m_externalSerialization;
            }

            set
            {
                m_externalSerialization = value;
                RaisePropertyChanged("ExternalSerialization");
            }
        }
        private string m_taggingPanelSerialized;

        #endregion

        public override void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination)
        {
        }

        public override void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint)
        {
            throw new NotImplementedException();
        }

        #region IPresenterItemKeyword members

        /// <summary>
        /// Adds a keyword to the current instance
        /// </summary>
        /// <param name="keyword">The keyword to add</param>
        public override void AddKeyword(Keyword keyword)
        {
            // nothing to do!
        }

        /// <summary>
        /// Removes a keyword from the current instance
        /// </summary>
        /// <param name="keyword">The keyword to remove</param>
        public override void RemoveKeyword(Keyword keyword)
        {
            // nothing to do!
        }
        #endregion

        #region IPresenterItemState members

        public override PresenterItemStateEnum State
        {
            get
            {
                // Check for deletion
                if (m_isDeleted)
                {
                    return PresenterItemStateEnum.Deleted;
                }

                if (m_isTemporaryIncomplete)
                {
                    return PresenterItemStateEnum.Temporary;
                }

                return PresenterItemStateEnum.Complete;
            }
        }

        public override bool IsUpdatingData
        {
            get
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Sets the default name for this template
        /// </summary>
        internal void SetDefaultName()
        {
            if (PresenterContext.GlobalCacheManager.PresenterItemFactory is IPresenterItemTaggingTemplateFactory)
            {
                Func<IPresenterItemTaggingTemplate, string> factory = (PresenterContext.GlobalCacheManager.PresenterItemFactory as IPresenterItemTaggingTemplateFactory).DefaultNameSetterForPITaggingTemplate;
                if (factory != null)
                {
                    this.Name = factory(this);
                }
            }
        }

        public override bool IsRetrieved
        {
            get
            {
                return m_taggingTemplateBasic!=null; ;
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        void TaggingTemplate_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name")
            {
                RaisePropertyChanged("Name");
            }
            else if (e.PropertyName == "ModifiedDate")
            {
                RaisePropertyChanged("ModifiedDate");
            }
            else if (e.PropertyName == "Description")
            {
                RaisePropertyChanged("Description");
            }
            else if (e.PropertyName == "Description")
            {
                RaisePropertyChanged("Description");
            }
            else if (e.PropertyName == "Thumbnail")
            {
                RaisePropertyChanged("Thumbnail");
            }
            else if (e.PropertyName == "Language")
            {
                RaisePropertyChanged("Language");
            }
        }
    }
}
