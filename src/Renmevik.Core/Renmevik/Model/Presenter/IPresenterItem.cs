using System;
using Renmevik.Common;
using Renmevik.Library;
using Renmevik.Library.Base;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// Base node of the presenter item tree: channel, collection, match, scene, segment and so on.
    /// </summary>
    public interface IPresenterItem
        : ICloneable
        , IPresenterItemState
        , System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>Reference to presenter context</summary>
        IPresenterContext PresenterContext { get; }

        /// <summary>Parent</summary>
        IPresenterItem Parent { get; set; }

        /// <summary>Child Count</summary>
        /// <returns>Child count</returns>
        int GetChildCount( );

        /// <summary>Get Child from index</summary>
        /// <param name="index">child index</param>
        /// <returns>Child</returns>
        IPresenterItem GetChild( int index );

        /// <summary>Add child using default reference ie 0</summary>
        /// <param name="item">Child</param>
        void AddChild( IPresenterItem item );

        /// <summary>Add child at defined position</summary>
        /// <param name="index">Index</param>
        /// <param name="item">Child</param>
        void InsertChild( int index, IPresenterItem item );

        /// <summary>Remove child</summary>
        /// <param name="item">Child</param>
        /// <returns>True when success</returns>
        bool RemoveChild( IPresenterItem item );

        /// <summary>Move child</summary>
        /// <param name="child">Child</param>
        /// <param name="newIndex">The index to move to</param>
        /// <returns>True when success</returns>
        bool MoveChild( IPresenterItem child, int newIndex );

        /// <summary>
        /// Add Child to the children collection
        /// </summary>
        /// <param name="item">the item to add as parent</param>
        /// <param name="updateDB">
        /// Update database if true else dont update database (use only when sync)
        /// </param>
        void AddChild( IPresenterItem item, bool updateDB );

        /// <summary>RemoveChild</summary>
        /// <param name="item">Child</param>
        /// <param name="updateDB">
        /// Update database if true else dont update database (use only when sync)
        /// </param>
        /// <returns>True when success</returns>
        bool RemoveChild( IPresenterItem item, bool updateDB );

        /// <summary>MoveChild</summary>
        /// <param name="child">Child</param>
        /// <param name="newIndex">The index to move to</param>
        /// <param name="updateDB">
        /// Update database if true else dont update database (use only when sync)
        /// </param>
        /// <returns>True when success</returns>
        bool MoveChild( IPresenterItem child, int newIndex, bool updateDB );

        /// <summary>InvalidateDataAndNotify</summary>
        /// <param name="invalidateFlags">
        /// The data to invalidate and the notification flags
        /// </param>
        void InvalidateData( PresenterItemInvalidateEnum invalidateFlags );

        /// <summary>Extension</summary>
        IAggregatedObject Extension { get; set; }

        /// <summary>Content reference</summary>
        DCPReference ContentReference { get; set; }

        /// <summary>WebUrl</summary>
        string WebUrl { get; set; }

        /// <summary>Print Url</summary>
        string PrintUrl { get; }

        /// <summary>Id</summary>
        long Id { get; set; }

        /// <summary>Name</summary>
        string Name { get; set; }

        /// <summary>Description</summary>
        string Description { get; set; }

        ///<summary>Thumbnail path</summary>
        string Thumbnail { get; set; }

        /// <summary>Creation date</summary>
        DateTime CreatedDate { get; }

        /// <summary>ModificationDate</summary>
        DateTime ModifiedDate { get; set; }

        /// <summary>KeywordList</summary>
        KeywordList KeywordList { get; set; }

        /// <summary>
        /// IsKeywordListNull
        /// </summary>
        bool IsKeywordListNull { get; }

        /// <summary>True if in progress of list retrieve</summary>
        bool IsRetrievingKeywordList { get; }

        /// <summary>True if PresenterItem is local</summary>
        bool IsTemporary { get; }

        /// <summary>True if Current user is owner</summary>
        bool IsEditable { get; }

        /// <summary>ChildAdded</summary>
        event PresenterItemAddedHandler ChildAdded;

        /// <summary>ChildRemoved</summary>
        event PresenterItemRemovedHandler ChildRemoved;

        /// <summary>ChildMoved</summary>
        event PresenterItemMovedHandler ChildMoved;
    }
}
