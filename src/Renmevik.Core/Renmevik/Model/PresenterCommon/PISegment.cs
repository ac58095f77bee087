/*
 * Defines the shared base for segment items in the presenter tree: a leaf item with a time range
 * given by CueIn and CueOut, a parent scene, and per-view data keyed by view index. Most
 * properties, persistence and view handling are abstract and supplied by subclasses. This class
 * derives the duration, the medialess flag and the parent lookups from those members. Cloning goes
 * through the global cache manager's factory and then DeepCopyTo, which adds HasValidCues to
 * whatever the base class copies. Subclasses fill m_viewMap lazily through GetTempView and can
 * give a view a hidden drawing document through CreateDrawingDocumentForDrawingImage.
 */
using System;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Math;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;

namespace Renmevik.Model.PresenterCommon
{
    public abstract class PISegment : PresenterItemSectorBase, IPresenterItemSegment
    {
        #region Constructors

        protected PISegment()
        {

        }

        #endregion

        #region View Level
        /// <summary>
        /// This Invalidate splits the presenter item
        /// into multiple
        /// </summary>
        /// <param name="segmentBasic"></param>
        public abstract bool IsInvalidateRequired(SegmentBasic segmentBasic);

        public abstract void Invalidate(SegmentBasic segmentBasic);

        /// <summary>
        /// Splits the cache item into multiple items.
        /// Resets to one view, with the correct views
        /// </summary>
        /// <param name="invalidateFlags"></param>
        public abstract void InvalidateData(PresenterItemInvalidateEnum invalidateFlags);
		
        #endregion

        #region IPresenterItemSegment Members

        public abstract long Id { get; set; }

        public abstract string Name { get; set; }

        public abstract string Description { get; set; }

        public abstract string Thumbnail { get; set; }

        public abstract DateTime CreatedDate { get; }

        public abstract DateTime ModifiedDate { get; set; }
        
        public abstract KeywordList KeywordList { get; set; }

        public abstract bool IsKeywordListNull { get; }

        public abstract bool HasViewDrawingDocument(int viewIndex);

        public abstract IDocument GetViewDrawingDocument(int viewIndex);

        public abstract void SetViewDrawingDocument(int viewIndex, IDocument document);

        public abstract AudioCommentList AudioCommentList { get; set; }
        public abstract int AnnotationCount { get; set; }
        public abstract TextualAnnotationList AnnotationList { get; set; }

        public abstract void AddAnnotation(TextualAnnotation annotation, bool updateDB);
        public abstract void RemoveAnnotation(TextualAnnotation annotation, bool updateDB);
        public abstract void UpdateAnnotation(TextualAnnotation annotation, bool updateDB);

        public abstract AuthorSignature Signature { get; set; }
        public abstract PresenterItemStateEnum State { get; }
        public abstract bool IsUpdatingData { get; }

        public abstract void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination);
        public abstract void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint);

		public abstract void AddKeyword(Keyword keyword);
        
        public abstract void RemoveKeyword(Keyword keyword);

		public abstract SegmentTypeEnum SegmentType { get; set; }

        /// <summary>
        /// The setter is protected, so code outside the class hierarchy can raise the count only
        /// through IncrementTotalViewCount.
        /// </summary>
        public abstract int TotalViewCount { get; protected set; }

        public IPresenterItemScene ParentScene
        {
            // The as cast yields null when there is no parent or the parent is not a scene, so
            // callers must handle null; IsMedialess and ParentSection both rely on this lookup.
            get { return Parent as IPresenterItemScene; }
        }

        public bool IsNormalSegment
        {
            get { return SegmentType == SegmentTypeEnum.Normal; }
        }

        public bool IsAnnotationSegment
        {
            get { return SegmentType == SegmentTypeEnum.Annotation; }
        }

        public bool IsMedialess
        {
            get
            {
                // A segment with no scene parent is treated as medialess; otherwise the value
                // comes from the scene, not from anything stored on the segment.
                if (ParentScene == null)
                {
                    return true;
                }

                return ParentScene.IsMedialess;
            }
        }

        public abstract bool HasDefaultName { get; }

        public abstract ColorTag Color { get; set; }
        public abstract void ResetColor();

        public abstract bool HasColor { get; }
        #endregion

        public object Clone()
        {
            // The new segment comes from the factory rather than a constructor, so its concrete
            // type is whatever the factory produces; DeepCopyTo below casts it to PISegment, which
            // throws if it is some other type.
            var segmentTarget = PresenterContext.GlobalCacheManager.PresenterItemFactory.CreateTempSegment(false);

            // Deep copy all properties
            // but not the parent or id info
            this.DeepCopyTo(segmentTarget);

            return segmentTarget;
        }

        public override void DeepCopyTo(IPresenterItem target)
        {
            // The base copy runs first so the shared item state is in place, and only HasValidCues
            // is added on top of it.
            base.DeepCopyTo(target);

            ((PISegment)target).HasValidCues = HasValidCues;
        }

        #region IPresenterItem Members

        /// <summary>
        /// Returns 0 for segment
        /// </summary>
        /// <returns></returns>
        public int GetChildCount()
        {
            // A segment is a leaf: it reports no children, and GetChild returns null for any
            // index, including negative or out-of-range ones.
            return 0;
        }

        public IPresenterItem GetChild(int index)
        {
            return null;
        }

        /// <summary>
        /// Not Implemented
        /// </summary>
        /// <param name="item"></param>
        public void AddChild(IPresenterItem item)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not Implemented
        /// </summary>
        /// <param name="index"></param>
        /// <param name="item"></param>
        public void InsertChild(int index, IPresenterItem item)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Not Implemented
        /// </summary>
        /// <param name="item"></param>
        public bool RemoveChild(IPresenterItem item)
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Not Implemented
        /// </summary>
        /// <param name="item"></param>
        /// <param name="newIndex"></param>
        public bool MoveChild(IPresenterItem item, int newIndex)
        {
            throw new NotImplementedException();
        }

        public void AddChild(IPresenterItem item, bool updateDB)
        {
            throw new NotImplementedException();
        }

        public bool RemoveChild(IPresenterItem item, bool updateDB)
        {
            throw new NotImplementedException();
        }

        public bool MoveChild(IPresenterItem item, int newIndex, bool updateDB)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IPresenterItemSector members

        public abstract int[] ViewIndices { get; }

        public abstract void CreateViews(int[] viewIndices);

        #endregion

        #region IPresenterItemAnnotatable

        public virtual void AddAudioComment(AudioComment audioComment, bool updateDB)
        {
            throw new NotImplementedException();
        }

        public virtual void RemoveAudioComment(AudioComment audioComment, bool updateDB)
        {
            // This mmethod is virtual so that
            // timeline can call this method on 
            // PISegment objects, eventhough the objects are actually TimelineItems
            throw new NotImplementedException();
        }

        public virtual int ReferenceId
        {
            get { throw new NotImplementedException(); }
        }
        
        #endregion

        #region View distinction

        public virtual void IncrementTotalViewCount(bool updateDB)
        {
            int totalViewCount = this.TotalViewCount;
            // The count is read, pre-incremented in a local and written back, so the setter runs
            // once with the new value; for example, 4 becomes 5.
            this.TotalViewCount = ++totalViewCount;
            if (updateDB)
            {
                // Only the TotalViewCount property is flagged for persistence; with updateDB false
                // the change stays in memory only.
                UpdateDB(PresenterItemPropertyEnum.TotalViewCount);
            }
        }

        #endregion

        #region IPresenterItem Temp view utility code

        public IPresenterItemSection ParentSection
        {
            // Returns the parent scene typed as a section, so it is null whenever ParentScene is
            // null, which CreateDrawingDocumentForDrawingImage checks before it reads media
            // properties.
            get { return ParentScene; }
        }

        protected PISegmentView GetTempView(int viewIndex, bool createIfMissing)
        {
            PISegmentView viewSegment;
            // Views are created lazily. A miss with createIfMissing false returns null and leaves
            // the map unchanged. A miss with true creates a view for that index and stores it, so
            // later calls with the same index return the same instance.
            if (!m_viewMap.TryGetValue(viewIndex, out viewSegment))
            {
                if (!createIfMissing)
                {
                    return null;
                }

                viewSegment = new PISegmentView(viewIndex);
                m_viewMap.Add(viewIndex, viewSegment);
            }
            return viewSegment;
        }

        protected void CreateDrawingDocumentForDrawingImage(
            int viewIndex,
            PISegmentView segmentView,
            string drawingUrl)
        {
            // The document is built hidden, and the image node created next is given the drawing
            // URL as its path and added as the document's child.
            segmentView.m_drawingDocumentForDrawingImage = new Renmevik.Model.Drawing.Document();
            segmentView.m_drawingDocumentForDrawingImage.IsVisible = false;

            // Create image node which loads the drawing image path in 
            // the drawing image document
            segmentView.m_drawingImageNode = new Renmevik.Model.Drawing.ImageNode();
            segmentView.m_drawingImageNode.Path = drawingUrl;

            // Get the rectangles to set the current view rectangle
            Rect2 viewRectangle = new Rect2(false);
            // A rectangle constructed with false is tested for validity. If it is invalid and a
            // parent section exists, it is replaced by a view box computed from media properties;
            // without a parent section the rectangle is used as constructed.
            if (viewRectangle.IsValid == false)
            {
                if (ParentSection != null)
                {
                    // For external members
                    // of an external presentation
                    // This is not the right mediaproperties
                    // It could be the mediaproperties of some
                    // other member
                    MediaProperties mediaProperties = ParentSection.MediaProperties;
                    // The section view for this view index takes precedence, and the section's own
                    // media properties are kept only when no section view exists for that index.
                    SectionView sectionView = ParentSection.GetSectionView(viewIndex);
                    if (sectionView != null)
                    {
                        mediaProperties = sectionView.MediaProperties;
                    }

                    viewRectangle = ViewBoxHelper.ComputeViewBoxFromMediaProperties(mediaProperties);
                }
            }

            // The destination rectangle is set before the node is added to the document, so the
            // node enters the document already sized to the view box.
            segmentView.m_drawingImageNode.DestRect = new Rect2ConstData(viewRectangle);

            segmentView.m_drawingDocumentForDrawingImage.AddChild(segmentView.m_drawingImageNode);
        }

        #endregion

        #region Duration

        public long Duration
        {
            // Computed from the abstract cues on every read; for example, CueIn 1000 and CueOut
            // 4000 give 3000 in the same time units, and the result is negative if CueOut lies
            // before CueIn.
            get { return this.CueOut - this.CueIn; }
        }

        /// <summary>
        /// Static, so the conversion runs once for the type and is shared by the IsDurationNotZero
        /// check of every segment.
        /// </summary>
        private static long One100thSecond =
            TimeConversion.SecondsToReferenceTime(0.01); // 0.01 seconds

        /// <summary>
        /// Returns true if Duration is greater than 1/100th sec
        /// </summary>
        public bool IsDurationNotZero
        {
            // The comparison is strict, so a duration exactly equal to the threshold counts as
            // zero, as do zero and negative durations.
            get { return this.Duration > One100thSecond; }
        }

        #endregion

        #region HasValidCues

        // By default all segment have valid cues
        protected bool m_hasValidCues = true;

        /// <summary>
        /// If after clipping the cut in and cut out are
        /// the same, then this segment is no longer valid
        /// </summary>
        public bool HasValidCues
        {
            get { return m_hasValidCues; }
            // Nothing here derives this flag from CueIn and CueOut; it changes only through this
            // setter or the protected field, and DeepCopyTo carries it to clones.
            set { m_hasValidCues = value; }
        }

        public virtual void SetClippedCueIn(long clippedCueIn)
        {
            // Virtual so subclasses can add work when a cue is clipped; the base version only
            // assigns CueIn and leaves HasValidCues untouched, even if the cues become equal.
            this.CueIn = clippedCueIn;
        }

        public virtual void SetClippedCueOut(long clippedCueOut)
        {
            // Mirrors SetClippedCueIn for the out point; an out point at or before CueIn makes
            // Duration zero or negative.
            this.CueOut = clippedCueOut;
        }

        #endregion

        // All the views for this segment
        protected System.Collections.Generic.Dictionary<int, PISegmentView> m_viewMap =
			new System.Collections.Generic.Dictionary<int, PISegmentView>();

        #region HasChanged

        /// <summary>
        /// Ignore the drawing image url if created by the event renderer
        /// </summary>
        public static bool IgnoreDrawingImageForEvents = true;

        #endregion

        #region Color Support
        /// <summary>
        /// Thumbnails and drawing images are addressed per view index, each with a reset for one
        /// view and another for all views.
        /// </summary>
        public abstract string GetThumbnail(int viewIndex);
        public abstract void SetThumbnail(int viewIndex, System.Uri imageMedia);
        public abstract void ResetThumbnail(int viewIndex);
        public abstract void ResetAllThumbnails();

        public abstract string GetDrawingImage(int viewIndex);
        public abstract void SetDrawingImage(int viewIndex, System.Uri imageMedia);

        public abstract void ResetDrawingImage(int viewIndex);
        public abstract void ResetAllDrawingImages();
        #endregion

        #region Cues

        public abstract long CueIn { get; set; }

        public abstract long CueOut { get; set; }

        public abstract long PresentationDuration { get; set; }
        #endregion
    }
}
