using System;
using Renmevik.Library.Base;
using Renmevik.Model.Drawing;

namespace Renmevik.Model.Presenter
{
    /// <summary>Tagging Library adapter interface for PresenterItem Document</summary>
    public interface IPresenterItemDocument
		: IPresenterItem
		, ICloneable
		, IPresenterItemState
        , System.ComponentModel.INotifyPropertyChanged
	{
        #region Properties

        /// <summary>SectionList</summary>
        System.Collections.ObjectModel.ReadOnlyObservableCollection<
            IPresenterItemSection
        > SectionList { get; }

        /// <summary>The number of sectors across all defined sections</summary>
        int SectorCount { get; }

        /// <summary>
        /// True if there is no segment
        /// </summary>
        bool IsMedialess { get; }

        /// <summary>DrawingDocument</summary>
        IDocument DrawingDocument { get; set; }

        /// <summary>HasDrawingDocument</summary>
        bool HasDrawingDocument { get; }

        #endregion

        #region Methods

        /// <summary>SetThumbnailPosition</summary>
        /// <param name="section">IPresenterItemSection</param>
        /// <param name="videoPosition">videoPosition</param>
        void SetThumbnailPosition( IPresenterItemSection section, long videoPosition );

        #endregion
    }
}
