using System;
using Renmevik.Model.Tagging;

namespace Renmevik.Model.Presenter
{
    /// <summary>PresenterItemTaggingTemplate</summary>
    public interface IPresenterItemTaggingTemplate
        : IPresenterItem
        , ICloneable
        , IPresenterItemState
        , System.ComponentModel.INotifyPropertyChanged
        , IPresenterItemKeyword
        , IPresenterItemPersist
    {
        #region Properties

        /// <summary>
        /// Reference to the parent channel
        /// </summary>
        IPresenterItemChannel ParentChannel { get; }

        #endregion Properties

		#region Methods

        /// <summary>SetThumbnail</summary>
        /// <param name="imageMedia">imageMedia</param>
		void SetThumbnail( Uri imageMedia );

        /// <summary>
        /// Resets the thumbnail so no media
        /// </summary>
		void ResetThumbnail( );

        /// <summary>
        /// MediaRootDir
        /// </summary>
		string MediaRootDir { get; }

        /// <summary>
        /// Deletes the tagging template and all its media
        /// </summary>
		void DeleteTaggingTemplate( );


        /// <summary>
        /// TaggingPanel
        /// </summary>
        ITaggingPanel TaggingPanel { get; set; }

        /// <summary>
        /// TaggingPanelSerialized
        /// </summary>
        string TaggingPanelSerialized { get; }


        /// <summary>
        /// Language
        /// </summary>
        string Language { get; set; }

		/// <summary>
		/// Loads the current tagging template
		/// </summary>
		void LoadTaggingTemplate( );

		/// <summary>
		/// Unload the current tagging template
		/// </summary>
		void UnloadTaggingTemplate( );

		#endregion Methods
    }
}
