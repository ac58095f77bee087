using System;
using System.Collections.Generic;
using System.Linq;

using Renmevik.Model.Presenter;
using Renmevik.Library.Base;
using System.ComponentModel;
using Renmevik.Model.Drawing;
using Renmevik.Model.WebSession;
using Renmevik.Model.Session;
using Renmevik.Library.Web;

using Renmevik.Model.PresenterCommon;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// Renmevik Presenter Item Segment.
    /// Wrapper around the DCP <see cref="Library.Base.SegmentBasic"/> object.
    /// </summary>
    public class PISegment : PresenterCommon.PISegment
    {
        // The view the segment's own drawing and thumbnail belong to
        const int CommonViewIndex = 0;

        #region Private/internal methods

        /// <summary>
        /// This constructor leaves the basic info and content reference unset, so Id and most
        /// getters throw until data is supplied.
        /// </summary>
        protected internal PISegment(Configuration configuration)
        { m_configuration = configuration; }


        /// <summary>
        /// Construcs a new <see cref="PISegment"/> instance from a <see cref="SegmentBasic"/>
        /// </summary>
        protected internal PISegment(SegmentBasic segmentBasic, long poolId, long collectionId, Configuration configuration)
        {
            if (segmentBasic == null)
                throw new PresenterModelException("Cannot create a PISegment with a null SegmentBasic.");

            //set _segmentBase and DocumentId since it's the only thing needed in this case
            m_segmentBasic = segmentBasic;

            // Pool and collection ids are stored here only; the rest of the reference comes from
            // the SegmentBasic.
            m_contentReference = new DCPReference(poolId, collectionId,
                                                            segmentBasic.DocumentId,
                                                            segmentBasic.SceneId,
                                                            segmentBasic.Id);

            m_configuration = configuration;
        }

        #endregion

        #region Implementation of IPresenterItem

        /// <summary>
        /// Invalidation is needed only when this instance has no basic data yet and the given
        /// object refers to the same segment id.
        /// </summary>
        public override bool IsInvalidateRequired(SegmentBasic segmentBasic)
        {
            return segmentBasic != null && segmentBasic.Id == Id && m_segmentBasic == null;
        }

        public override void Invalidate(SegmentBasic segmentBasic)
        {
            // Only a SegmentBasic for this segment's id is accepted, so an item never takes on
            // another segment's data.
            if (segmentBasic == null || segmentBasic.Id != Id)
                throw new PresenterModelException("Cannot Invalidate PISegment. Wrong segmentBasic argument.");

            // Setting SegmentExtended and AnnotationList to null afterwards makes the next read of
            // those properties fetch fresh data for the new basic info.
            SegmentBasic = segmentBasic;

            // force segmentExtended retrieval asap
            SegmentExtended = null;

            // force annotation retrieval asap
            AnnotationList = null;

            //Analysis disable once PresenterModelMissingIPresenterItemUpdatedCallWarn
            //this method is just used on init
        }

        #endregion

        public SegmentBasic SegmentBasic
        {
            get { return m_segmentBasic; }
            set
            {
                m_segmentBasic = value;
                RaisePropertyChanged("Id");
                RaisePropertyChanged("Name");
                RaisePropertyChanged("Description");
                RaiseViewPropertyChanged(CommonViewIndex, "Thumbnail");
                RaisePropertyChanged("CueIn");
                RaisePropertyChanged("CueOut");
                RaisePropertyChanged("Duration");
                RaisePropertyChanged("SegmentType");
                RaisePropertyChanged("CreatedDate");
                RaisePropertyChanged("ModifiedDate");
                RaisePropertyChanged("TotalViewCount");
                RaisePropertyChanged("Color");
            }
        }

        internal KeywordList InternalKeywordList
        {
            set
            {
                // keyword are really held by m_segmentExtended 
                if (m_segmentExtended != null)
                {
                    System.Diagnostics.Debug.WriteLine("PISegment.InternalKeywordList: do not set InternalKeywordList. The keyword list will be taken from SegmentExtended.");
                    //Analysis disable once PresenterModelMissingIPresenterItemUpdatedCallWarn
                    //this method is internal
                    return;
                }

                m_keywordList = value;  // Argh, no getter to get the RO KeywordList for performance!

                // Keywords are kept sorted whichever way they arrive, here and for the list
                // received in SegmentExtended.
                if (m_keywordList != null)
                    m_keywordList.Sort();

                RaisePropertyChanged("KeywordList");
            }
        }

        public SegmentExtended SegmentExtended
        {
            // Reading SegmentExtended is itself a trigger: it returns null and starts a download
            // when the data is not loaded.
            get { return GetSegmentExtended() ? m_segmentExtended : null; }
            set
            {
                m_segmentExtended = value;

                if (m_segmentExtended != null)
                {
                    // also on segmentExtended, directly sort the list of keywords received from server.
                    if (m_segmentExtended.KeywordList != null && m_keywordList == null)
                        m_segmentExtended.KeywordList.Sort();

                    // workaround to restore audio comment names. Should remove this when WebServices are corrected.
                    if (m_segmentExtended.AudioCommentList != null && m_segmentBasic != null)
                    {
                        foreach (AudioComment audioComment in m_segmentExtended.AudioCommentList)
                        {
                            if (audioComment != null)
                                audioComment.NameOrDescription = m_segmentBasic.Name; // name is unused anyway!
                        }
                    }

                    // refresh drawing image mediaNode (if exists) and notify UI of the change
                    PISegmentView view0 = GetTempView(CommonViewIndex, false);
                    // The drawing image node is updated only if view 0 already exists; GetTempView
                    // with false does not create one here.
                    if (view0 != null && view0.m_drawingImageNode != null)
                        view0.m_drawingImageNode.Path = m_segmentExtended.DrawingUrl;
                }

                // extended properties refreshed
                RaisePropertyChanged("KeywordList");
                RaisePropertyChanged("IsKeywordListNull");
                RaisePropertyChanged("AudioCommentList");
                RaisePropertyChanged("Signature");

                // notify UI for Thumbnail update (should probably be remove when PresenterViewModel is clean.
                RaiseAllViewPropertyChanged("DrawingUrl");
               
            }
        }

        public override void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
        {
            if ((invalidateFlags & PresenterItemInvalidateEnum.SegmentKeywordList) != 0)
                SegmentExtended = null;
        }

        /// <summary>
        /// string representation of the publicly available url referencing this object.
        /// </summary>
        public override string WebUrl
        {
            get
            {
                return new WebLinkBuilder(PresenterContext.SessionManager.Server).BuildUrl(ContentReference);
            }
        }

        public override long Id
        {
            get
            {
                // The content reference takes priority over the basic info, so an item built from
                // a SegmentBasic reports the id captured at construction.
                if (m_contentReference != null)
                    return m_contentReference.SegmentId;

                if (m_segmentBasic != null)
                    return m_segmentBasic.Id;

                throw new PresenterModelException("PISegment.Id: No data");
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Name of the item (segment without annotation)
        /// </summary>
        public override string Name
        {
            get
            {
                if (m_segmentBasic != null)
                    return m_segmentBasic.Name;

                throw new PresenterModelException("PISegment.Name: No data");
            }
            set
            {
                if (m_segmentBasic != null)
                {
                    m_segmentBasic.Name = value;
                    RaisePropertyChanged("Name");
                }
                else
                    throw new PresenterModelException("PISegment.Name.set: m_segmentBasic==null");
            }
        }


        /// <summary>
        /// Description of the item (segment without annotation)
        /// </summary>
        public override string Description
        {
            get
            {
                if (m_segmentBasic != null)
                    return m_segmentBasic.Description;

                throw new PresenterModelException("PISegment.Description: No data");
            }
            set
            {
                if (m_segmentBasic != null)
                {
                    m_segmentBasic.Description = value;
                    RaisePropertyChanged("Description");
                }
                else
                    throw new PresenterModelException("PISegment.Description.set: m_segmentBasic==null");
            }
        }


        public override string Thumbnail
        {
            get
            {
                if (m_segmentBasic != null)
                    return m_segmentBasic.Thumbnail;

                throw new PresenterModelException("PISegment.Thumbnail: No data");
            }
            set
            {
                if (m_segmentBasic != null)
                {
                    m_segmentBasic.Thumbnail = value;
                    RaiseViewPropertyChanged(CommonViewIndex, "Thumbnail");
                }
                else
                    throw new PresenterModelException("PISegment.Thumbnail.set: m_segmentBasic==null");
            }
        }

        public override string GetThumbnail(int viewIndex)
        {
            if (viewIndex == CommonViewIndex)
                return Thumbnail;
            else
                return null;
        }

        public override void SetThumbnail(int viewIndex, Uri imageMedia)
        {
            if (imageMedia != null)
            {
                if (viewIndex == CommonViewIndex)
                    Thumbnail = imageMedia.OriginalString;
            }
            else
                ResetThumbnail(viewIndex);
        }

        public override void ResetThumbnail(int viewIndex)
        {
            if (viewIndex == CommonViewIndex)
                Thumbnail = null;
        }

        public override void ResetAllThumbnails()
        {
            // The loop calls ResetThumbnail for each view; only view 0 holds a thumbnail.
            foreach (int viewIndex in ViewIndices)
                ResetThumbnail(viewIndex);
        }




        /// <summary>
        /// Creation date of the item
        /// </summary>
        public override DateTime CreatedDate
        {
            get
            {
                if (m_segmentBasic != null)
                    return m_segmentBasic.CreationDate;

                throw new PresenterModelException("PISegment.CreatedDate: No data");
            }
        }


        /// <summary>
        /// Modified date of the item
        /// </summary>
        public override DateTime ModifiedDate
        {
            get
            {
                if (m_segmentBasic != null)
                    return m_segmentBasic.ModifiedDate;

                throw new PresenterModelException("PISegment.ModifiedDate: No data");
            }
            set
            {
                if (m_segmentBasic != null)
                {
                    m_segmentBasic.ModifiedDate = value;
                    RaisePropertyChanged("ModifiedDate");
                }
                else
                    throw new PresenterModelException("PISegment.ModifiedDate.set: m_segmentBasic==null");
            }
        }


        /// <summary>
        /// List of keywords
        /// </summary>
        public override KeywordList KeywordList
        {
            get
            {
                if (m_keywordList != null)
                    return m_keywordList;

                // A null result here can mean "still loading"; the fetch is started by this read.
                return GetSegmentExtended() ? m_segmentExtended.KeywordList : null;
            }
            set
            {
                InternalKeywordList = value;
            }
        }

        public override bool IsKeywordListNull
        {
            // True only while neither a separate keyword list nor the extended info is loaded;
            // reading this flag does not start a fetch.
            get { return m_keywordList == null && m_segmentExtended == null; }
        }

        public override bool HasViewDrawingDocument(int viewIndex)
        {
            return false;
        }


        public override IDocument GetViewDrawingDocument(int viewIndex)
        {
            if (viewIndex != CommonViewIndex)
                return null;

            PISegmentView view = GetTempView(viewIndex, true);

            // Only Generate drawings of the segment duration is not 0 or if we ignore the extra Durations 0 draw in events
            bool forbidDurationZeroDrawingImage = IgnoreDrawingImageForEvents && IsDurationNotZero;
            if (view.m_drawingDocumentForDrawingImage == null && !forbidDurationZeroDrawingImage)
                CreateDrawingDocumentForDrawingImage(viewIndex, view, (m_segmentExtended == null) ? null : m_segmentExtended.DrawingUrl);

            return view.m_drawingDocumentForDrawingImage;
        }


        public override void SetViewDrawingDocument(int viewIndex, IDocument document)
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Segment Extended properties. 
        /// If extended properties are not yet retrieved, this 
        /// triggers a download for extended properties.
        /// retieval is slightly different for music... see UpdateMusicItemSignature((IMusicItemContentSpecifier...
        /// June 2010 , In music there is no more annotation or view cound, only used PIMusicItemExtendedProperties for audio comments and signature
        /// </summary>
        public override AudioCommentList AudioCommentList
        {
            get { return GetSegmentExtended() ? m_segmentExtended.AudioCommentList : null; }
            set { throw new NotImplementedException(); }
        }

        #region Annotation API

        public override int AnnotationCount
        {
            get
            {
                // With annotations turned off in the configuration, the count reads as 0 whatever
                // the basic info holds.
                if (!IsFeatureEnabled(Configuration.Annotations))
                    return 0;

                return m_segmentBasic == null ? 0 : m_segmentBasic.AnnotationCount;
            }
            set
            {
                if (m_segmentBasic != null)
                {
                    m_segmentBasic.AnnotationCount = value;
                    RaisePropertyChanged("AnnotationCount");
                }
                else
                    throw new PresenterModelException("PISegment.AnnotationCount.set: m_segmentBasic==null");
            }
        }


        public override TextualAnnotationList AnnotationList
        {
            get
            {
                // With annotations turned off, null is returned and no fetch is started.
                if (!IsFeatureEnabled(Configuration.Annotations))
                    return null;

                return GetAnnotations() ? m_annotations : null;
            }
            set
            {
                m_annotations = value;
                RaisePropertyChanged("AnnotationList");
                RaisePropertyChanged("AnnotationCount");
            }
        }

        public override void AddAnnotation(TextualAnnotation annotation, bool updateDB)
        {
            if (updateDB)
                AddAnnotationToDB(annotation);
            else     // update GUI & model
            {
                // While the list has not been fetched yet there is nothing to keep in step, so the
                // local add is dropped; the later fetch supplies the full list from the service.
                if (m_annotations == null) return;
                // The Contains check keeps a second add of the same annotation from raising the
                // segment and match counts twice.
                if (!m_annotations.Contains(annotation))
                {
                    m_annotations.Add(annotation);
                    AnnotationCount = AnnotationCount + 1;
                    if (ParentScene != null)
                    {
                        IAnnotatableItem match = ParentScene.ParentMatch as IAnnotatableItem;
                        if (match != null)
                            match.AnnotationCount = match.AnnotationCount + 1;
                    }
                    RaisePropertyChanged("AnnotationList");
                }
            }
        }

        public override void RemoveAnnotation(TextualAnnotation annotation, bool updateDB)
        {
            if (updateDB)
                RemoveAnnotationFromDB(annotation);
            else
            {
                // Same rule as the add path: with no list loaded, the local remove and the count
                // changes are skipped.
                if (m_annotations == null) return;

                m_annotations.Remove(annotation);

                // update annotationCount
                AnnotationCount = AnnotationCount - 1;

                // update also annotation count for the current match
                if (ParentScene != null)
                {
                    IAnnotatableItem match = ParentScene.ParentMatch as IAnnotatableItem;
                    if (match != null)
                        match.AnnotationCount--;
                }

                RaisePropertyChanged("AnnotationList");
            }
        }

        public override void UpdateAnnotation(TextualAnnotation annotation, bool updateDB)
        {
            if (updateDB)
                UpdateAnnotationOnDB(annotation);
            else     // update GUI & model
            {
                RaisePropertyChanged("AnnotationList");
            }

        }

        #endregion // Annotation API

        /// <summary>
        /// This method we'll call only when the
        /// segment is selected, so we are sure the extended version
        /// is downloaded.
        /// There is no set, since PISegmentSignature is set together
        /// with PISegmentExtendedProperties.
        /// </summary>
        public override AuthorSignature Signature
        {
            get
            {
                return GetSegmentExtended() ? m_segmentExtended.Signature : null;
            }
            set
            {
                throw new NotImplementedException();
            }
        }



        /// <summary>
        /// Overall PresenterItem State, calculated from PresentationDuration, SegmentBasic, SegmentExtended, AnnotationList
        /// </summary>
        public override PresenterItemStateEnum State
        {
            get
            {
                // A negative SegmentId marks an item that is not yet a saved segment; it is always
                // reported as Invalid, whatever data it holds.
                if (m_contentReference.SegmentId < 0)
                {
                    System.Diagnostics.Debug.WriteLine("PISegment.State: it is AddSegment, in multiple selection some properties are not correct, in single selection it always must be invalid");
                    return PresenterItemStateEnum.Invalid;
                }

                // A fetch in progress takes priority over missing data, so the UI shows loading
                // rather than empty.
                if (m_isRetrievingSegmentExtended || m_isRetrievingAnnotations)
                    return PresenterItemStateEnum.RetrievingData;

                // Complete needs all three parts loaded: basic info, extended info and annotations.
                if (m_segmentBasic == null || m_segmentExtended == null || m_annotations == null)
                    return PresenterItemStateEnum.Incomplete;

                return PresenterItemStateEnum.Complete;
            }
        }

        public override bool IsUpdatingData
        {
            get
            {
                return m_isAddingAnnotation || m_isRemovingAnnotation || m_isUpdatingAnnotation || m_isUpdatingBaseInfo
                    || m_isUpdatingColor || m_isUpdatingCueInCueOut || m_isUpdatingBaseInfoAndCueInCueOut
                    || m_isUpdatingKeywordList || m_isUpdatingTotalViewCount;
            }
        }

        public override void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination)
        {
            bool baseInfoRequired = ((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.Name) != 0) ||
                                                 ((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.Description) != 0);
            bool cuesRequired = ((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.CueIn) != 0) ||
                                            ((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.CueOut) != 0);

            // where possible, use service that updates base info and cues in a single query
            if (baseInfoRequired && cuesRequired)
                UpdateBaseInfoAndCueInCueOut();
            else if (baseInfoRequired)
                UpdateBaseInfo();
            else if (cuesRequired)
                UpdateCueInCueOut();

            // Colour, keywords and view count each go out as their own service call, in addition
            // to any base info or cue call made above.
            if ((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.Color) != 0)
                UpdateColor();

            if ((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.KeywordList) != 0)
                UpdateKeywordList();

            if ((presenterItemPropertyEnumCombination & PresenterItemPropertyEnum.TotalViewCount) != 0)
                UpdateTotalViewCount();

            // NotifyPresenterItemUpdated runs as soon as the calls have been started, before any
            // of them finishes; completion is reported separately by each callback.
            if (presenterItemPropertyEnumCombination != PresenterItemPropertyEnum.None)
                NotifyPresenterItemUpdated(this);
        }

        public override void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint)
        {
            throw new NotImplementedException();
        }

        public override void AddKeyword(Keyword keyword)
        {
            throw new NotImplementedException();
        }

        public override void RemoveKeyword(Keyword keyword)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Ms-based cut-in of the segment
        /// </summary>
        public override long CueIn
        {
            get
            {
                if (m_segmentBasic != null)
                    return m_segmentBasic.CueIn;

                throw new PresenterModelException("PISegment.CueIn: m_segmentBasic==null");
            }
            set
            {
                if (m_segmentBasic != null)
                {
                    m_segmentBasic.CueIn = value;
                    RaisePropertyChanged("CueIn");
                    RaisePropertyChanged("Duration");
                }
                else
                    throw new PresenterModelException("PISegment.CueIn.set: m_segmentBasic==null");
            }
        }

        /// <summary>
        /// Ms-based cut-out of the segment
        /// </summary>
        public override long CueOut
        {
            get
            {
                if (m_segmentBasic != null)
                    return m_segmentBasic.CueOut;

                throw new PresenterModelException("PISegment.CueOut: m_segmentBasic==null");
            }
            set
            {
                if (m_segmentBasic != null)
                {
                    m_segmentBasic.CueOut = value;
                    RaisePropertyChanged("CueOut");
                    RaisePropertyChanged("Duration");
                }
                else
                    throw new PresenterModelException("PISegment.CueOut.set: m_segmentBasic==null");
            }
        }


        /// <summary>
        /// presentation duration
        /// presentation duration info is deprecated
        /// </summary>
        public override long PresentationDuration
        {
            // Fixed at 50,000,000; the setter is not supported.
            get { return 50000000L; }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Type of the segment (events/drawing segment)
        /// </summary>
        public override SegmentTypeEnum SegmentType
        {
            get
            {
                if (m_segmentBasic != null)
                {
                    switch (m_segmentBasic.SegmentType)
                    {
                        case SegmentBasic.SegmentTypeEnum.Normal:
                            return SegmentTypeEnum.Normal;

                        case SegmentBasic.SegmentTypeEnum.Annotation:
                            return SegmentTypeEnum.Annotation;

                        default:
                            throw new PresenterModelException("PISegment.SegmentType: invalid SegmentType");
                    }
                }
                else
                    throw new PresenterModelException("PISegment.SegmentType: m_segmentBasic==null");
            }
            set
            {
                if (m_segmentBasic != null)
                {
                    switch (value)
                    {
                        case SegmentTypeEnum.Normal:
                            m_segmentBasic.SegmentType = SegmentBasic.SegmentTypeEnum.Normal;
                            break;

                        case SegmentTypeEnum.Annotation:
                            m_segmentBasic.SegmentType = SegmentBasic.SegmentTypeEnum.Annotation;
                            break;

                        default:
                            throw new PresenterModelException("PISegment.SegmentType: invalid SegmentType");
                    }

                    RaisePropertyChanged("SegmentType");
                }
                else
                    throw new PresenterModelException("PISegment.SegmentType.set: m_segmentBasic==null");
            }
        }

        private string DrawingUrlForView0
        {
            get
            {
                return GetSegmentExtended() ? m_segmentExtended.DrawingUrl : null;
            }
            set
            {
                if (m_segmentExtended != null)
                {
                    m_segmentExtended.DrawingUrl = value;

                    // refresh drawing image mediaNode (if exists) and notify UI of the change
                    PISegmentView view0 = GetTempView(CommonViewIndex, false);
                    if (view0 != null && view0.m_drawingImageNode != null)
                        view0.m_drawingImageNode.Path = m_segmentExtended.DrawingUrl;

                    RaiseViewPropertyChanged(CommonViewIndex, "DrawingUrl");
                }
                else
                    throw new PresenterModelException("PISegment.DrawingUrl.set: m_segmentExtended==null");
            }
        }

        public override string GetDrawingImage(int viewIndex)
        {
            if (viewIndex == CommonViewIndex)
                return DrawingUrlForView0;
            else
                return null;
        }

        public override void SetDrawingImage(int viewIndex, Uri imageMedia)
        {
            if (imageMedia != null)
            {
                if (viewIndex == CommonViewIndex)
                    DrawingUrlForView0 = imageMedia.OriginalString;
            }
            else
                ResetDrawingImage(viewIndex);
        }

        public override void ResetDrawingImage(int viewIndex)
        {
            if (viewIndex == CommonViewIndex)
                DrawingUrlForView0 = null;
        }

        public override void ResetAllDrawingImages()
        {
            foreach (int viewIndex in ViewIndices)
                ResetDrawingImage(viewIndex);
        }
        public override void CreateViews(int[] viewIndices)
        {
            throw new NotImplementedException();
        }

        public override int[] ViewIndices
        {
            get
            {
                IPresenterItemSection parentSection = ParentSection;
                if (parentSection != null && parentSection.State == PresenterItemStateEnum.Complete)
                    return parentSection.ViewIndices;

                // When there is no valid parent section, the single view index 0 is used, which is
                // CommonViewIndex in the checks throughout this class.
                return g_viewIndices0;
            }
        }

        //Analysis disable once InconsistentNaming Reason: StyleCop.Analyzers.Readability
        private static readonly int[] g_viewIndices0 = new int[1];

        public override int TotalViewCount
        {
            get
            {
                if (m_segmentBasic != null)
                    return m_segmentBasic.ViewCount;

                throw new PresenterModelException("PISegment.TotalViewCount: No data");
            }
            protected set
            {
                if (m_segmentBasic != null)
                {
                    m_segmentBasic.ViewCount = value;
                    RaisePropertyChanged("TotalViewCount");
                }
                else
                    throw new PresenterModelException("PISegment.TotalViewCount.set: m_segmentBasic==null");
            }
        }

        public override bool HasDefaultName
        {
            get
            {
                return false;
            }
        }

        public override bool HasColor
        {
            get { return Color != ColorTag.ColorUndefined; }
        }

        public override void ResetColor()
        {
            if (m_segmentBasic == null)
                throw new PresenterModelException("PISegment.Name.set: m_segmentBasic==null");

            // Nothing is done when no colour is stored, so no change event is raised.
            if (string.IsNullOrEmpty(m_segmentBasic.Color))
                return;

            Color = ColorTag.ColorUndefined;
        }

        public override ColorTag Color
        {
            get
            {
                ColorTag col = ColorTag.ColorUndefined;

                // The backend may have assigned a wrong color name, if backend does not recognize it.
                // In this case we do not want the ParseEnum functions to throw, we simply use 'None'.
                if (m_segmentBasic != null && !string.IsNullOrEmpty(m_segmentBasic.Color) && !Enum.TryParse(m_segmentBasic.Color, out col))
                    col = ColorTag.ColorUndefined;

                return col;
            }
            set
            {
                if (m_segmentBasic == null)
                    throw new PresenterModelException("PISegment.Name.set: m_segmentBasic==null");

                // None is stored as null, so an unset colour and a cleared colour both look the
                // same to ResetColor and to the backend.
                m_segmentBasic.Color = (value == ColorTag.ColorUndefined) ? null : value.ToString();

                RaisePropertyChanged("Color");
            }
        }

        #region Segment extended retrieval
        /// <summary>
        /// Gets Segment Extended. If Segment Extended is null, and we not already in 
        /// fetching process, it initializes the fetching of the SegmentExtended.
        /// It is done only one time in the first getter call.
        /// </summary>
        /// <returns>true if GetSegmentExtended is set, false if fetch is triggered</returns>
        protected bool GetSegmentExtended()
        {
            // Lazy load: the first read of any extended property starts one service call and
            // returns false, and the callback later sets SegmentExtended and raises change events,
            // so callers see null until then.
            if (m_segmentExtended != null)	// already retrieved, no need for service call, return true for: Extended property retrieved
                return true;

            // A second read while the call is pending returns false without starting another
            // request; the flag is cleared only in the completion callback.
            if (m_isRetrievingSegmentExtended)	// already retrieving for the same reason: no service call needed, but extended property not retrieved. Return false.
                return false;

            // start data retrieving....
            m_isRetrievingSegmentExtended = true;
            // Keywords are loaded as part of the extended info, so the keyword list is marked as
            // loading for the same span.
            IsRetrievingKeywordList = true;

            //Analysis disable once PresenterModelUnknownSender Reason: the sender parameter is not used
            //Analysis disable once PresenterModelUnknownParameter Reason: this is the wcf registration
            WebServiceClient service = WebServiceClient.Create();
            service.GetSegmentExtendedInfoCompleted += service_GetSegmentExtendedInfoCompleted;
            service.GetSegmentExtendedInfoAsync(ContentReference.SegmentId, PresenterContext.SessionManager.SecurityToken);

            return false;	// Extended property not retrieved.
        }


        void service_GetSegmentExtendedInfoCompleted(object sender, AsyncCompletedEventArgs<SegmentExtended> e)
        {
            Exception ex = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            // On failure SegmentExtended stays null, so the next read of an extended property
            // starts a fresh fetch.
            if (ex == null)
                this.SegmentExtended = e.Result;

            // The flags are cleared after SegmentExtended is assigned, so State moves from
            // RetrievingData straight to its final value and no read in between starts a duplicate
            // fetch.
            m_isRetrievingSegmentExtended = false;
            IsRetrievingKeywordList = false;

            // Notify retrieve completed (successfully or not)
            NotifyPresenterItemRetrieveCompleted(this, ex, "KeywordList", "IsKeywordListNull", "AudioCommentList", "Signature");

            // Notify drawingUrl update for GUI thumbnail refreshing. 
            //See binding done in PISegmentViewModel.AssignThumbnail()
            RaiseAllViewPropertyChanged("DrawingUrl");
        }
        #endregion // Segment extended retrieval


        #region Annotation retrieval
        /// <summary>
        /// Same lazy pattern as GetSegmentExtended: true when the list is loaded, false while the
        /// fetch is pending or has just been started.
        /// </summary>
        protected bool GetAnnotations()
        {
            // already initialized?
            if (m_annotations != null)
                return true;

            // retrieving has started?
            if (m_isRetrievingAnnotations)
                return false;

            // start retrieving
            m_isRetrievingAnnotations = true;

            //Analysis disable once PresenterModelUnknownSender Reason: the sender parameter is not used
            //Analysis disable once PresenterModelUnknownParameter Reason: this is the wcf registration
            WebServiceClient service = WebServiceClient.Create();

            service.GetAnnotationListCompleted += service_GetAnnotationListCompleted;
            service.GetAnnotationListAsync(ContentReference.MatchId,
                                ContentReference.SegmentId,
                                PresenterContext.SessionManager.SecurityToken);

            return false;
        }


        void service_GetAnnotationListCompleted(object sender, AsyncCompletedEventArgs<TextualAnnotation[]> e)
        {
            Exception ex = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            // On failure m_annotations stays null, so the next read of AnnotationList starts the
            // fetch again.
            if (ex == null)
            {
                TextualAnnotationList annotationList = new TextualAnnotationList();
                // Each item is copied into a new TextualAnnotationList rather than keeping the
                // returned array, because the add and remove paths change this list in place.
                foreach (var item in e.Result)
                    annotationList.Add(item);

                // Going through the property setter raises AnnotationList and AnnotationCount for
                // bound views.
                AnnotationList = annotationList;
            }

            // Cleared only after the list is set, so State does not briefly show NoData between
            // the two steps.
            m_isRetrievingAnnotations = false;

            NotifyPresenterItemRetrieveCompleted(this, ex, "AnnotationList", "AnnotationCount");
        }
        #endregion // Annotation retrieval


        #region Base Info update

        protected void UpdateBaseInfo()
        {
            if (IsTemporary)
                throw new PresenterModelException("PISegment.UpdateBaseInfo: not allowed for temp segment");

            if (m_segmentBasic == null)
                throw new PresenterModelException("PISegment.UpdateBaseInfo: m_segmentBasic == null");

            //Analysis disable once PresenterModelUnknownSender Reason: the sender parameter is not used
            //Analysis disable once PresenterModelUnknownParameter Reason: this is the wcf registration
            WebServiceClient service = WebServiceClient.Create();
            service.ModifySegmentInfoCompleted += service_ModifySegmentInfoCompleted;
            service.ModifySegmentInfoAsync(
                PresenterContext.EditionContextFactory.CreateMatchEditionContext(ParentScene.ParentMatch),
                m_contentReference.SceneId,
                m_contentReference.SegmentId,
                Name,
                Description);

            // The busy flag is set right after the asynchronous call is started and cleared in its
            // callback, which also lifts the freeze set below.
            m_isUpdatingBaseInfo = true;
            RaisePropertyChanged("State");

            // Every Freeze in this class has a matching Unfreeze with the same context as the
            // first step of the matching callback, so the pair stays balanced even when the call
            // fails.
            PresenterContext.FreezeManager.Freeze(FreezeContext.PresenterItem);
        }

        // Callback method called when result is back from Web Service Query
        void service_ModifySegmentInfoCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Unfreeze comes first so the UI is released even if a later step in this callback
            // throws.
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.PresenterItem);

            Exception ex = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            m_isUpdatingBaseInfo = false;
            RaisePropertyChanged("State");

            NotifyPresenterItemUpdateCompleted(this, ex, "Name", "Description");
        }
        #endregion // Base Info update



        #region Color update
        protected void UpdateColor()
        {
            if (IsTemporary)
                throw new PresenterModelException("PISegment.UpdateColor: not allowed for temp segment");

            if (m_segmentBasic == null)
                throw new PresenterModelException("PISegment.UpdateColor: m_segmentBasic == null");

            //Analysis disable once PresenterModelUnknownSender Reason: the sender parameter is not used
            //Analysis disable once PresenterModelUnknownParameter Reason: this is the wcf registration
            WebServiceClient service = WebServiceClient.Create();
            service.ModifySegmentColorCompleted += service_ModifySegmentColorCompleted;
            service.ModifySegmentColorAsync(
                PresenterContext.EditionContextFactory.CreateMatchEditionContext(ParentScene.ParentMatch),
                m_contentReference.SceneId,
                m_contentReference.SegmentId,
                m_segmentBasic.Color);

            m_isUpdatingColor = true;
            RaisePropertyChanged("State");

            PresenterContext.FreezeManager.Freeze(FreezeContext.PresenterItem);
        }

        // Callback method called when result is back from Web Service Query
        void service_ModifySegmentColorCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.PresenterItem);

            Exception ex = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            m_isUpdatingColor = false;
            RaisePropertyChanged("State");

            NotifyPresenterItemUpdateCompleted(this, ex, "Color");
        }
        #endregion // Color update


        #region Cues update
        protected void UpdateCueInCueOut()
        {
            if (IsTemporary)
                throw new PresenterModelException("PISegment.UpdateCueInCueOut: not allowed for temp segment");

            if (m_segmentBasic == null)
                throw new PresenterModelException("PISegment.UpdateCueInCueOut: m_segmentBasic == null");

            //Analysis disable once PresenterModelUnknownSender Reason: the sender parameter is not used
            //Analysis disable once PresenterModelUnknownParameter Reason: this is the wcf registration
            WebServiceClient service = WebServiceClient.Create();
            service.ModifySegmentCueInCueOutCompleted += service_ModifySegmentCueInCueOutCompleted;
            service.ModifySegmentCueInCueOutAsync(
                PresenterContext.EditionContextFactory.CreateMatchEditionContext(ParentScene.ParentMatch),
                m_contentReference.SceneId,
                m_contentReference.SegmentId,
                CueIn,
                CueOut);

            m_isUpdatingCueInCueOut = true;
            RaisePropertyChanged("State");

            PresenterContext.FreezeManager.Freeze(FreezeContext.PresenterItem);
        }

        // Callback method called when result is back from Web Service Query
        void service_ModifySegmentCueInCueOutCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.PresenterItem);

            Exception ex = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            m_isUpdatingCueInCueOut = false;
            RaisePropertyChanged("State");

            // HasValidCues and Duration are reported along with the cues because both are derived
            // from CueIn and CueOut.
            NotifyPresenterItemUpdateCompleted(this, ex, "CueIn", "CueOut", "HasValidCues", "Duration");
        }

        #endregion // Cues update


        #region CombinedBaseInfo&Cues update
        protected void UpdateBaseInfoAndCueInCueOut()
        {
            if (IsTemporary)
                throw new PresenterModelException("PISegment.UpdateBaseInfoAndCueInCueOut: not allowed for temp segment");

            if (m_segmentBasic == null)
                throw new PresenterModelException("PISegment.UpdateBaseInfoAndCueInCueOut: m_segmentBasic == null");

            //Analysis disable once PresenterModelUnknownSender Reason: the sender parameter is not used
            //Analysis disable once PresenterModelUnknownParameter Reason: this is the wcf registration
            WebServiceClient service = WebServiceClient.Create();
            service.ModifySegmentAllInfoCompleted += service_ModifySegmentAllInfoCompleted;
            service.ModifySegmentAllInfoAsync(
                PresenterContext.EditionContextFactory.CreateMatchEditionContext(ParentScene.ParentMatch),
                m_contentReference.SceneId,
                m_contentReference.SegmentId,
                Name,
                Description,
                CueIn,
                CueOut);

            m_isUpdatingBaseInfoAndCueInCueOut = true;
            RaisePropertyChanged("State");

            PresenterContext.FreezeManager.Freeze(FreezeContext.PresenterItem);
        }

        // Callback method called when result is back from Web Service Query
        void service_ModifySegmentAllInfoCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.PresenterItem);

            Exception ex = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            m_isUpdatingBaseInfoAndCueInCueOut = false;
            RaisePropertyChanged("State");

            NotifyPresenterItemUpdateCompleted(this, ex, "Name", "Description", "CueIn", "CueOut", "HasValidCues", "Duration");
        }

        #endregion // CombinedBaseInfo&Cues update


        #region TotalViewCount (single usage) update
        /// <summary>
        /// This update is very special... it updates the total view count info. 
        /// Very few checks are done: mainly to avoid too high frequencey service calls
        /// </summary>
        protected void UpdateTotalViewCount()
        {
            // Only one increment request may be pending; further requests during that time are
            // dropped, not queued, so rapid views count once.
            if (m_isUpdatingTotalViewCount)		// Don't update Total View Count twice
                return;

            //Analysis disable once PresenterModelUnknownSender Reason: the sender parameter is not used
            //Analysis disable once PresenterModelUnknownParameter Reason: this is the wcf registration
            WebServiceClient service = WebServiceClient.Create();
            service.IncrementSegmentViewCountCompleted += service_IncrementSegmentViewCountCompleted;
            service.IncrementSegmentViewCountAsync(
                        ContentReference.CollectionId,
                        ContentReference.MatchId,
                        ContentReference.SegmentId,
                        PresenterContext.SessionManager.SecurityToken);

            // Unlike the other update methods, this one neither checks IsTemporary nor freezes the
            // UI.
            m_isUpdatingTotalViewCount = true;
            RaisePropertyChanged("State");
        }

        // Callback method called when result is back from Web Service Query
        void service_IncrementSegmentViewCountCompleted(object sender, AsyncCompletedEventArgs e)
        {
            Exception ex = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            m_isUpdatingTotalViewCount = false;
            RaisePropertyChanged("State");

            NotifyPresenterItemUpdateCompleted(this, ex, "TotalViewCount");
        }
        #endregion // TotalViewCount update



        #region KeywordList update
        protected void UpdateKeywordList()
        {
            if (IsTemporary)
                throw new PresenterModelException("PISegment.UpdateKeywordList: not allowed for temp segment");

            //Analysis disable once PresenterModelUnknownSender Reason: the sender parameter is not used
            //Analysis disable once PresenterModelUnknownParameter Reason: this is the wcf registration
            WebServiceClient service = WebServiceClient.Create();
            service.ModifySegmentKeywordsCompleted += service_ModifySegmentKeywordsCompleted;

            service.ModifySegmentKeywordsAsync(
                PresenterContext.EditionContextFactory.CreateMatchEditionContext(ParentScene.ParentMatch),
                m_contentReference.SceneId,
                m_contentReference.SegmentId,
                KeywordList);

            // enter 'being updated' state
            m_isUpdatingKeywordList = true;
            RaisePropertyChanged("State");

            // Keyword edits freeze their own context rather than the whole item.
            PresenterContext.FreezeManager.Freeze(FreezeContext.SegmentKeywordList);
        }

        // Callback method called when result is back from Web Service Query
        void service_ModifySegmentKeywordsCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.SegmentKeywordList);

            Exception ex = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            // restore 'being updated' state
            m_isUpdatingKeywordList = false;
            RaisePropertyChanged("State");

            NotifyPresenterItemUpdateCompleted(this, ex, "KeywordList");
        }
        #endregion // KeywordList update



        #region Annotation add update
        protected void AddAnnotationToDB(TextualAnnotation annotation)
        {
            if (IsTemporary)
                throw new PresenterModelException("PISegment.AddAnnotationToDB: not allowed for temp segment");

            //Analysis disable once PresenterModelUnknownSender Reason: the sender parameter is not used
            //Analysis disable once PresenterModelUnknownParameter Reason: this is the wcf registration
            WebServiceClient service = WebServiceClient.Create();
            service.AddSegmentAnnotationCompleted += service_AddSegmentAnnotationCompleted;
            service.AddSegmentAnnotationAsync(
                PresenterContext.EditionContextFactory.CreateMatchEditionContext(ParentScene.ParentMatch),
                m_contentReference.SceneId,
                m_contentReference.SegmentId,
                annotation,
                annotation); // the annotation is passed as state, as is common in PresenterItems

            m_isAddingAnnotation = true;
            RaisePropertyChanged("State");

            PresenterContext.FreezeManager.Freeze(FreezeContext.SegmentAnnotationAdd);
        }

        // Callback method called when result is back from Web Service Query
        void service_AddSegmentAnnotationCompleted(object sender, AsyncCompletedEventArgs<long> e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.SegmentAnnotationAdd);
            Exception ex = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (ex == null)
            {
                long id = e.Result;
                // UserState carries back the annotation given to AddSegmentAnnotationAsync, which
                // is how this callback knows which object to update.
                TextualAnnotation annotation = e.UserState as TextualAnnotation;

                // The id handed back by the service is written onto the same object that was
                // passed as user state, so the local copy matches the server record before it
                // joins the list.
                annotation.Id = id;
                // it will keep both "signatureCreationDate" and "signatureModificationDate" up-to-date
                annotation.Signature.ModifiedDate = DateTime.UtcNow;

                //Add the annotation to the segment without updating the DB
                AddAnnotation(annotation, false);
            }

            m_isAddingAnnotation = false;
            RaisePropertyChanged("State");

            NotifyPresenterItemUpdateCompleted(this, ex, "AnnotationList", "AnnotationCount");
        }
        #endregion // Annotation add update



        #region Annotation remove update
        protected void RemoveAnnotationFromDB(TextualAnnotation annotation)
        {
            if (IsTemporary)
                throw new PresenterModelException("PISegment.RemoveAnnotationFromDB: not allowed for temp segment");

            //Analysis disable once PresenterModelUnknownSender Reason: the sender parameter is not used
            //Analysis disable once PresenterModelUnknownParameter Reason: this is the wcf registration
            WebServiceClient service = WebServiceClient.Create();
            service.DeleteSegmentAnnotationCompleted += this.service_DeleteSegmentAnnotationCompleted;
            service.DeleteSegmentAnnotationAsync(
                PresenterContext.EditionContextFactory.CreateMatchEditionContext(ParentScene.ParentMatch),
                m_contentReference.SceneId,
                m_contentReference.SegmentId,
                annotation.Id,
                annotation); // the annotation itself is passed as state so that the callback knows which one was removed

            m_isRemovingAnnotation = true;
            RaisePropertyChanged("State");

            PresenterContext.FreezeManager.Freeze(FreezeContext.SegmentAnnotationRemove);
        }

        // Callback method called when result is back from Web Service Query
        void service_DeleteSegmentAnnotationCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.SegmentAnnotationRemove);
            Exception ex = ErrorHelper.ValidateDataServiceWCFClientResult(e);
            if (ex == null)
            {
                TextualAnnotation annotation = e.UserState as TextualAnnotation;
                // Passing false keeps this from issuing another delete call; the local branch
                // removes the item and lowers both this segment's and the parent match's
                // AnnotationCount.
                RemoveAnnotation(annotation, false);   // Update the GUI without updating the DB

                // Segment is empty, want's to remove it anyway (Bug 33771)
                if (SegmentType == SegmentTypeEnum.Annotation && m_annotations.Count == 0)
                    ParentScene.RemoveChild(this, true);  // update GUI & model
            }

            m_isRemovingAnnotation = false;
            RaisePropertyChanged("State");

            NotifyPresenterItemUpdateCompleted(this, ex, "AnnotationList", "AnnotationCount");
        }
        #endregion // Annotation remove update



        #region Annotation update

        protected void UpdateAnnotationOnDB(TextualAnnotation annotation)
        {
            if (IsTemporary)
                throw new PresenterModelException("PISegment.UpdateAnnotationOnDB: not allowed for temp segment");

            //Analysis disable once PresenterModelUnknownSender Reason: the sender parameter is not used
            //Analysis disable once PresenterModelUnknownParameter Reason: this is the wcf registration
            WebServiceClient service = WebServiceClient.Create();
            service.EditSegmentAnnotationCompleted += this.service_EditSegmentAnnotationCompleted;
            service.EditSegmentAnnotationAsync(
                PresenterContext.EditionContextFactory.CreateMatchEditionContext(ParentScene.ParentMatch),
                m_contentReference.SceneId,
                m_contentReference.SegmentId,
                annotation,
                annotation); // the annotation is passed as state, as is common in PresenterItems

            m_isUpdatingAnnotation = true;
            RaisePropertyChanged("State");

            PresenterContext.FreezeManager.Freeze(FreezeContext.SegmentAnnotationUpdate);
        }
        // Callback method called when result is back from Web Service Query
        void service_EditSegmentAnnotationCompleted(object sender, AsyncCompletedEventArgs e)
        {
            PresenterContext.FreezeManager.Unfreeze(FreezeContext.SegmentAnnotationUpdate);
            Exception ex = ErrorHelper.ValidateDataServiceWCFClientResult(e);

            if (ex == null)
            {
                TextualAnnotation annotation = e.UserState as TextualAnnotation;
                // Passing false only raises AnnotationList; the edited annotation object is
                // already the one held in the list.
                UpdateAnnotation(annotation, false);   // Update the GUI without updating the DB
            }

            m_isUpdatingAnnotation = false;
            RaisePropertyChanged("State");

            NotifyPresenterItemUpdateCompleted(this, ex, "AnnotationList");
        }
        #endregion // Annotation update


        public static NewSegmentCreationInfo CreateNewSegmentCreationInfo(IPresenterItemSegment segment)
        {
            NewSegmentCreationInfo creationInfo = new NewSegmentCreationInfo();

            creationInfo.SceneId = segment.ContentReference.SceneId;
            creationInfo.CueIn = segment.CueIn;
            creationInfo.CueOut = segment.CueOut;
            creationInfo.Name = segment.Name;
            creationInfo.Description = segment.Description;

            // Other segment types leave SegmentType at its default value on the creation info.
            if (segment.SegmentType == SegmentTypeEnum.Normal)
                creationInfo.SegmentType = SegmentBasic.SegmentTypeEnum.Normal;
            else if (segment.SegmentType == SegmentTypeEnum.Annotation)
                creationInfo.SegmentType = SegmentBasic.SegmentTypeEnum.Annotation;

            creationInfo.Keywords = segment.KeywordList;

            return creationInfo;
        }

        protected SegmentBasic m_segmentBasic;

        protected SegmentExtended m_segmentExtended;

        protected TextualAnnotationList m_annotations;

        protected KeywordList m_keywordList;
        #region Retrieving flags
        private bool m_isRetrievingSegmentExtended;
        private bool m_isRetrievingAnnotations;
        #endregion // Retrieving flags

        #region Updating flags
        bool m_isUpdatingBaseInfo;
        bool m_isUpdatingColor;
        bool m_isUpdatingCueInCueOut;
        bool m_isUpdatingBaseInfoAndCueInCueOut;
        bool m_isUpdatingTotalViewCount;
        bool m_isUpdatingKeywordList;

        bool m_isAddingAnnotation;
        bool m_isRemovingAnnotation;
        bool m_isUpdatingAnnotation;
        #endregion // Updating flags

        protected Configuration m_configuration;

        #region Configuration width juggling

        [Flags]
        public enum Configuration
        {
            /// <summary>
            /// Flags: each feature is one bit; All sets the low 16 bits.
            /// </summary>
            Annotations = 1,
            All = 65535,
        }


        private bool IsFeatureEnabled(Configuration feature)
        {
            // Non-zero means at least one requested bit is set.
            return (m_configuration & feature) != 0;
        }

        #endregion
    }
}
