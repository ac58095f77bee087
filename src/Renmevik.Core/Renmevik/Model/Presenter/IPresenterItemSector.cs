using System;
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// PresenterItemSegment
    /// </summary>
    public interface IPresenterItemSector
        : IPresenterItem
        , ICloneable
        , IPresenterItemState
        , System.ComponentModel.INotifyPropertyChanged
        , IMultiViewDrawingDocumentOwner
    {
        #region Events

        /// <summary>
        /// Event wrt drawing document view property changed
        /// </summary>
        event SectorViewPropertyChangedHandler ViewPropertyChanged;
        #endregion

        #region Properties

        /// <summary>
        /// Reference to the parent section
        /// </summary>
        IPresenterItemSection ParentSection { get; }

        /// <summary>
        /// Whether the user may play the sector (sharing, rights); players skip it otherwise.
        /// </summary>
        bool IsPlayable { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>CreateViews</summary>
        /// <param name="viewIndices">viewIndices</param>
        void CreateViews( int[] viewIndices );
        /// <summary>
        /// Cue in
        ///
        /// </summary>
        long CueIn { get; set; }

        /// <summary>
        /// Cue out
        ///
        /// </summary>
        long CueOut { get; set; }

        /// <summary>
        /// Duration
        ///
        /// </summary>
        long Duration { get; }

        /// <summary>
        /// Presentation duration. Durations in dtp are piece-wise continuous
        /// </summary>
        long PresentationDuration { get; set; }

        /// <summary>IsDurationNotZero</summary>
        bool IsDurationNotZero { get; }

        /// <summary>PresenterItem has valid cue in and cue out</summary>
        bool HasValidCues { get; set; }

        /// <summary>
        /// True if there is no segment
        /// </summary>
        bool IsMedialess { get; }

        #endregion

        #region Methods

        /// <summary>SetClippedCueIn</summary>
        /// <param name="clippedCueIn">clippedCueIn</param>
        void SetClippedCueIn( long clippedCueIn );

        /// <summary>SetClippedCueOut</summary>
        /// <param name="clippedCueOut">clippedCueOut</param>
        void SetClippedCueOut( long clippedCueOut );

        #endregion
    }
}
