using System;
using System.Collections.Generic;
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// PresenterItemSection
    /// </summary>
    public interface IPresenterItemSection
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
        event SectionViewPropertyChangedHandler ViewPropertyChanged;
        #endregion

        #region Properties

        /// <summary>
        /// Reference to the parent document
        /// </summary>
        IPresenterItemDocument ParentDocument { get; }

        /// <summary>SectorList</summary>
        System.Collections.ObjectModel.ReadOnlyObservableCollection<
            IPresenterItemSector
        > SectorList { get; }

        /// <summary>Media properties in the section</summary>
        MediaProperties MediaProperties { get; set; }

        /// <summary>SectionViewMap</summary>
        SectionViewMap SectionViewMap { get; }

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
        /// True if there is no segment
        /// </summary>
        bool IsMedialess { get; }

        #endregion

        #region Methods

        /// <summary>Get sectionvew</summary>
        /// <param name="viewIndex">ViewIndex</param>
        SectionView GetSectionView( int viewIndex );

        /// <summary>InvalidateSectionViewMap</summary>
        void InvalidateSectionViewMap( );


        /// <summary>Reposition a sector</summary>
        /// <param name="sector">IPresenterItemSector</param>
        void RepositionSector( IPresenterItemSector sector );

        /// <summary>
        /// Return the sector Insertion index from position,
        /// simulate the list was completed
        /// </summary>
        /// <param name="position">position</param>
        /// <returns>Segment Insertion index</returns>
        int GetSectorInsertionIndexFromPosition( long position );

        /// <summary>
        /// Return the sector Insertion index from position,
        /// simulate the list was completed
        /// </summary>
        /// <param name="position">position</param>
        /// <returns>Segment Insertion index</returns>
        int GetSectorInsertionIndexFromPosition(
            IList<IPresenterItemSector> sectorList,
            long position
        );
        
        /// <summary>
        /// Re-clip all the sectors in the scene as per scene's clips
        /// </summary>
        void ClipSectors( );

        /// <summary>
        /// Clip the specified sector as per scene's clips
        /// </summary>
        void ClipSector( IPresenterItemSector sector );

        /// <summary>SetClippedCueIn</summary>
        /// <param name="clippedCueIn">clippedCueIn</param>
        void SetClippedCueIn( long clippedCueIn );

        /// <summary>SetClippedCueOut</summary>
        /// <param name="clippedCueOut">clippedCueOut</param>
        void SetClippedCueOut( long clippedCueOut );

        #endregion
    }
}
