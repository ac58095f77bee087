using System;
using System.Collections.Generic;

using Renmevik.Library.Base;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;

using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.PresenterCommon
{
  public class PresenterDataGlobalCache : ICommonPresenterDataGlobalCache, IPresenterDataGlobalCache
  {
    #region public events
    /// <summary>
    /// Notification that presenter item has been added successfully
    /// </summary>
    public event PresenterItemAddedHandler PresenterItemAdded;
    /// <summary>
    /// Notification that presenter item has been removed
    /// </summary>
    public event PresenterItemRemovedHandler PresenterItemRemoved;
    /// <summary>
    /// Notification that presenter item has been updated
    /// </summary>
    public event PresenterItemUpdatedHandler PresenterItemUpdated;
    /// <summary>
    /// Notification that presenter item has been moved
    /// </summary>
    public event PresenterItemMovedHandler PresenterItemMoved;
    /// <summary>
    /// Notification that presenter item properties have been modified
    /// </summary>
    public event PresenterItemPropertiesUpdatedHandler PresenterItemPropertiesUpdated;
    /// <summary>
    /// Notification that presenter item match has been added successfully
    /// </summary>
    public event PresenterItemMatchAddedHandler PresenterItemMatchAdded;
    /// <summary>
    /// Notification that presenter item match has been removed
    /// </summary>
    public event PresenterItemMatchRemovedHandler PresenterItemMatchRemoved;
    /// <summary>
    /// Notification that presenter item match has been moved to/from a collection
    /// </summary>
    public event PresenterItemMatchMovedToHandler PresenterItemMatchMovedTo; 
    #endregion

    #region public methods
    /// <summary>
    /// Find a global cache presenter item by its unique content reference in any nesting level
    /// </summary>
    /// <param name="contentReference"></param>
    public IPresenterItem FindPresenterItem(DCPReference contentReference)
    {
      // The search runs channel by channel, in the order they were added, and returns the first
      // hit. It costs one tree walk per call, and AddPresenterItemPrivate calls it once for each
      // level it checks.
      foreach (IPresenterItem presenterItem in m_presenterItemList)
      {
        IPresenterItem result = PIHelper.FindPresenterItem(contentReference, presenterItem);
        if (result != null)
        {
          return result;
        }
      }

      return null;
    }

    /// <summary>
    /// Finds or creates a global cache presenter item by its unique content reference in any nesting level 
    /// without item context
    /// </summary>
    public IPresenterItem FindOrCreatePresenterItem(DCPReference contentReference)
    {
      return FindOrCreatePresenterItem(contentReference, null);
    }

    /// <summary>
    /// Finds or creates a global cache presenter item by its unique content reference in any nesting level
    /// </summary>
    public virtual IPresenterItem FindOrCreatePresenterItem(DCPReference contentReference, object itemContext)
    {
      IPresenterItem result = FindPresenterItem(contentReference);
      if (result == null)
      {
        // The item is created and then placed by its content reference, so parents that do not
        // exist yet are built as placeholders, not reported as an error.
        result = m_presenterItemFactory.CreatePresenterItem(contentReference, true, itemContext);
        AddPresenterItemPrivate(result);
      }
      return result;
    }
    /// <summary>
    /// Add a global cache presenter item in tree by its content reference match in any nesting level
    /// Create all parents in tree if required
    /// </summary>
    /// <param name="presenterItem"></param>
    public virtual void AddPresenterItemAndCreateParentsIfRequired(IPresenterItem presenterItem)
    {
      // Only matches are accepted. Other item types are still placed by AddPresenterItemPrivate
      // when they reach it through the find-or-create and update-or-create methods.
      if (!(presenterItem is IPresenterItemMatch))
      {
        throw new NotImplementedException("AddPresenterItemAndCreateParentsIfRequired: presenterItem must be a match"); 
      }
      AddPresenterItemPrivate(presenterItem);
    }

    /// <summary>
    /// Add presenter item to presenter tree
    /// </summary>
    /// <remarks>Channel, collection, match and scene can't be added</remarks>
    /// <param name="presenterItem"></param>
    /// <param name="updateDB"></param>
    public virtual void AddPresenterItem(IPresenterItem presenterItem, bool updateDB)
    {
      if (presenterItem == null)
      {
        throw new PresenterModelException("AddPresenterItem: presenterItem == null");
      }
      // Only items below scene level, or kinds not tested here such as tagging templates, can be
      // added through this public path. Parents must already exist, unlike in
      // AddPresenterItemPrivate, which builds them.
      if (presenterItem.ContentReference.IsPool)
      {
        throw new NotImplementedException("AddPresenterItem: Can't add channel");
      }
      if (presenterItem.ContentReference.IsCollection || presenterItem.ContentReference.IsMatch || presenterItem.ContentReference.IsScene)
      {
        throw new NotImplementedException("AddPresenterItem: Can't add collection, match or scene (yet)");
      }
      // An item must not already hang under another parent. Otherwise it would be attached twice
      // and the tree would no longer match the references.
      if (presenterItem.Parent != null)
      {
        throw new PresenterModelException("AddPresenterItem: presenterItem has already parent");
      }
      // The parent is found from the reference alone, so the item's ContentReference has to be set
      // before it is added.
      IPresenterItem parent = FindPresenterItem(presenterItem.ContentReference.ParentOf());
      if (parent == null)
      {
        throw new PresenterModelException("AddPresenterItem: no parent in tree");
      }
      // updateDB is passed on to the parent, so this class never writes to storage itself.
      parent.AddChild(presenterItem, updateDB);
    }

    /// <summary>
    /// Remove presenter item from presenter tree
    /// </summary>
    /// <remarks>Channel, collection, match and scene can't be removed</remarks>
    /// <param name="presenterItem"></param>
    /// <param name="updateDB"></param>
    public void RemovePresenterItem(IPresenterItem presenterItem, bool updateDB)
    {
      if (presenterItem == null)
      {
        throw new PresenterModelException("RemovePresenterItem: presenterItem == null");
      }
      if (presenterItem.ContentReference.IsPool)
      {
        throw new NotImplementedException("RemovePresenterItem: Can't remove channel");
      }
      if (presenterItem.ContentReference.IsCollection || presenterItem.ContentReference.IsMatch || presenterItem.ContentReference.IsScene)
      {
        throw new NotImplementedException("RemovePresenterItem: Can't remove collection, match or scene (yet)");
      }
      if (presenterItem.Parent == null)
      {
        throw new PresenterModelException("RemovePresenterItem: presenterItem has no parent");
      }
      presenterItem.Parent.RemoveChild(presenterItem, updateDB);
    }
    /// <summary>
    /// This overload does not check the type of item, and it does nothing when the item has no
    /// parent. It returns false in that case and whatever RemoveChild returns otherwise. A null
    /// item throws NullReferenceException.
    /// </summary>
    public bool RemovePresenterItem(IPresenterItem presenterItem)
    {
      bool result = false;

      if (presenterItem.Parent != null)
      {
        result = presenterItem.Parent.RemoveChild(presenterItem);
      }

      return result;
    }


    /// <summary>
    /// Remove match from PresenterDataGlobalCache
    /// </summary>
    /// <param name="presenterItemMatchList"></param>
    public void RemovePresenterItemMatchList(IEnumerable<IPresenterItemMatch> presenterItemMatchList)
    {
      // Each match is removed on its own, and any exception is swallowed, so one failure does not
      // stop the rest of the list. Null entries and matches with no collection are skipped.
      foreach (IPresenterItemMatch presenterItemMatch in presenterItemMatchList)
      {
        if (presenterItemMatch != null && presenterItemMatch.ParentCollection != null)
        {
          try
          {
            //remove match from its collection
            presenterItemMatch.ParentCollection.RemoveChild(presenterItemMatch);
          }
          catch (Exception)
          {
          }
        }
      }
    }

    /// <summary>
    /// Add collection to the owner collection list of each match
    /// </summary>
    /// <param name="presenterItemMatchList"></param>
    /// <param name="collectionReference"></param>
    public void AddPresenterItemMatchListOwnerCollection(IEnumerable<IPresenterItemMatch> presenterItemMatchList, DCPReference collectionReference)
    {
      foreach (IPresenterItemMatch presenterItemMatch in presenterItemMatchList)
      {
        if (presenterItemMatch != null && presenterItemMatch.OwnerCollectionList != null)
        {
          try
          {
            //add collection to match list of owner collection
            IPresenterItemCollection presenterItemCollection = GetOrCreatePresenterItemCollection(collectionReference);
            // The Contains check keeps each collection at most once per match, so calling this
            // again with the same reference changes nothing.
            if (!presenterItemMatch.OwnerCollectionList.Contains(presenterItemCollection))
            {
              presenterItemMatch.OwnerCollectionList.Add(presenterItemCollection);
            }
          }
          catch (Exception)
          {
          }
        }
      }
    }

    /// <summary>
    /// Invalidate all channels and their children with specific invalidate flags
    /// </summary>
    /// <param name="invalidateFlags"></param>
    public void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
    {
      // Only top-level channels are walked. An entry that is not an IPresenterItemChannel becomes
      // null after the cast and is skipped inside the per-item overload.
      for (int i = 0; i < m_presenterItemList.Count; i++)
      {
        IPresenterItemChannel presenterItem = m_presenterItemList[i] as IPresenterItemChannel;
        InvalidateData(presenterItem, invalidateFlags);
      }
    }

    /// <summary>
    /// Visit all tree
    /// </summary>
    /// <param name="visitor"></param>
    public void VisitTree(IPresenterItemVisitor visitor)
    {
      for (int i = 0; i < m_presenterItemList.Count; i++)
      {
        // As in InvalidateData, the visit goes depth first, parent before children, channel by
        // channel.
        IPresenterItemChannel presenterItem = m_presenterItemList[i] as IPresenterItemChannel;
        Visit(presenterItem, visitor);
      }
    }

    /// <summary>
    /// Update (or create if doesn't exist) any content presenter item in tree from its ContentBase
    /// </summary>
    /// <param name="contentBase"></param>
    public IPresenterItem UpdateOrCreatePresenterItem(ContentBase contentBase)
    {
      if (contentBase == null)
      {
        throw new ArgumentNullException("Cannot UpdateOrCreatePresenterItem with null contentBase.");
      }
      // Scenes and segments are rejected here because building their reference needs ids that a
      // SceneBasic or SegmentBasic does not carry. They go through the scene and segment list
      // methods, which take those ids as parameters.
      if (!(contentBase is MatchBasic || contentBase is CollectionBasic || contentBase is ChannelBasic || contentBase is TaggingTemplateBasic))
      {
        throw new ArgumentException(@"Cannot UpdateOrCreatePresenterItem for contentBase
          different than match/collection/channel/taggingTemplate. Argument(s) are misssing.");
      }

      DCPReference contentReference = CreateDCPReference(contentBase);
      IPresenterItem result = FindPresenterItem(contentReference);
      if (result == null)
      {
        result = m_presenterItemFactory.CreatePresenterItem(contentBase, true);
        AddPresenterItemPrivate(result);
      }
      else
      {
        // An item that already exists keeps its identity, and its content is only invalidated when
        // the server copy differs. That way references held by listeners stay valid.
        UpdateLocalPresenterItem(result, contentBase);
      }

      return result;
    }

    /// <summary>
    /// Update (or create if doesn't exist) presenter item match from a match basic list
    /// </summary>
    /// <param name="matchBasicList"></param>
    public IEnumerable<IPresenterItemMatch> UpdateOrCreatePresenterItemMatchList(IEnumerable<MatchBasic> matchBasicList)
    {
      List<IPresenterItemMatch> result = new List<IPresenterItemMatch>();
      if (matchBasicList != null)
      {
        foreach (MatchBasic matchBasic in matchBasicList)
        {
          if (matchBasic != null)
          {
            IPresenterItem item = UpdateOrCreatePresenterItem(matchBasic);
            if (item is IPresenterItemMatch)
            {
              result.Add(item as IPresenterItemMatch);
            }
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Update (or create if doesn't exist) presenter item collection from a collection basic list
    /// </summary>
    /// <param name="collectionBasicList"></param>
    public IEnumerable<IPresenterItemCollection> UpdateOrCreatePresenterItemCollectionList(IEnumerable<CollectionBasic> collectionBasicList)
    {
      List<IPresenterItemCollection> result = new List<IPresenterItemCollection>();
      if (collectionBasicList != null)
      {
        foreach (CollectionBasic collectionBasic in collectionBasicList)
        {
          if (collectionBasic != null)
          {
            IPresenterItem item = UpdateOrCreatePresenterItem(collectionBasic);
            if (item is IPresenterItemCollection)
            {
              ((IPresenterItemCollection)item).IsBrowsable = true;
              result.Add(item as IPresenterItemCollection);
            }
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Update (or create if doesn't exist) presenter item scene from a scene basic list
    /// </summary>
    /// <param name="sceneBasicList"></param>
    public IEnumerable<IPresenterItemScene> UpdateOrCreatePresenterItemSceneList(IEnumerable<SceneBasic> sceneBasicList, long channelId, long collectionId, long matchId)
    {
      List<IPresenterItemScene> result = new List<IPresenterItemScene>();
      if (sceneBasicList != null)
      {
        foreach (SceneBasic sceneBasic in sceneBasicList)
        {
          if (sceneBasic != null)
          {
            IPresenterItem item = UpdateOrCreatePresenterItemScene(sceneBasic, channelId, collectionId, matchId);
            if (item is IPresenterItemScene)
            {
              result.Add(item as IPresenterItemScene);
            }
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Update (or create if doesn't exist) presenter item segment from a segment search info list
    /// </summary>
    /// <param name="segmentSearchInfoList"></param>
    public IEnumerable<IPresenterItemSegment> UpdateOrCreatePresenterItemSegmentList(IEnumerable<SegmentSearchInfo> segmentSearchInfoList,
      long channelId)
    {
      List<IPresenterItemSegment> result = new List<IPresenterItemSegment>();
      if (segmentSearchInfoList != null)
      {
        foreach (SegmentSearchInfo segmentSearchInfo in segmentSearchInfoList)
        {
          if (segmentSearchInfo != null)
          {
            // Channel and collection come from the caller and the segment's own CollectionId.
            // Match and scene come from DocumentId and SceneId inside the helper.
            IPresenterItem item = UpdateOrCreatePresenterItemSegment(segmentSearchInfo, channelId, segmentSearchInfo.CollectionId);
            if (item is IPresenterItemSegment)
            {
              result.Add(item as IPresenterItemSegment);
            }
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Update (or create if doesn't exist) presenter item segment from a segment basic list
    /// </summary>
    /// <param name="segmentBasicList"></param>
    public IEnumerable<IPresenterItemSegment> UpdateOrCreatePresenterItemSegmentList(IEnumerable<SegmentBasic> segmentBasicList,
      long channelId, long collectionId)
    {
      List<IPresenterItemSegment> result = new List<IPresenterItemSegment>();
      if (segmentBasicList != null)
      {
        foreach (SegmentBasic segmentBasic in segmentBasicList)
        {
          if (segmentBasic != null)
          {
            IPresenterItem item = UpdateOrCreatePresenterItemSegment(segmentBasic, channelId, collectionId);
            if (item is IPresenterItemSegment)
            {
              result.Add(item as IPresenterItemSegment);
            }
          }
        }
      }

      return result;
    }


    /// <summary>
    /// Update (or create if doesn't exist) presenter item template from a template basic list
    /// </summary>
    /// <param name="templateBasicList"></param>
    public IEnumerable<IPresenterItemTaggingTemplate> UpdateOrCreatePresenterItemTaggingTemplateList(IEnumerable<TaggingTemplateBasic> templateBasicList)
    {
      List<IPresenterItemTaggingTemplate> result = new List<IPresenterItemTaggingTemplate>();
      if (templateBasicList != null)
      {
        foreach (TaggingTemplateBasic templateBasic in templateBasicList)
        {
          if (templateBasic != null)
          {
            IPresenterItem item = UpdateOrCreatePresenterItem(templateBasic);
            if (item is IPresenterItemTaggingTemplate)
            {
              result.Add(item as IPresenterItemTaggingTemplate);
            }
          }
        }
      }

      return result;
    }


    /// <summary>
    /// Notify object that presenter item added has been done and send events
    /// </summary>
    /// <param name="presenterItem"></param>
    public void NotifyPresenterItemAdded(IPresenterItem presenterItem)
    {
      // The delegate is copied to a local first, so a listener that unsubscribes between the null
      // check and the call cannot cause a NullReferenceException.
      PresenterItemAddedHandler handler = PresenterItemAdded;
      if (handler != null)
      {
        handler(presenterItem);
      }
      // Matches raise the general added event first and the match-specific event second, so
      // listeners of both receive the same item twice, in that order.
      IPresenterItemMatch presenterItemMatch = presenterItem as IPresenterItemMatch;
      if (presenterItemMatch != null)
      {
        PresenterItemMatchAddedHandler handler2 = PresenterItemMatchAdded;
        if (handler2 != null)
        {
          handler2(presenterItemMatch);
        }
      }
    }

    /// <summary>
    /// Notify object that presenter item removed has been done and send events
    /// </summary>
    /// <param name="presenterItem"></param>
    /// <param name="index"></param>
    public void NotifyPresenterItemRemoved(IPresenterItem presenterItem, int index)
    {
      PresenterItemRemovedHandler handler = PresenterItemRemoved;
      if (handler != null)
      {
        handler(presenterItem, index);
      }
      // The index is passed through unchanged; this class does not check it.
      IPresenterItemMatch presenterItemMatch = presenterItem as IPresenterItemMatch;
      if (presenterItemMatch != null)
      {
        PresenterItemMatchRemovedHandler handler2 = PresenterItemMatchRemoved;
        if (handler2 != null)
        {
          handler2(presenterItemMatch, index);
        }
      }
    }

    /// <summary>
    /// Notify object that presenter item updated has been done and send events
    /// </summary>
    /// <param name="presenterItem"></param>
    public void NotifyPresenterItemUpdated(IPresenterItem presenterItem)
    {
      PresenterItemUpdatedHandler handler = PresenterItemUpdated;
      if (handler != null)
      {
        handler(presenterItem);
      }
    }

    /// <summary>
    /// Notify object that presenter item moved has been done
    /// </summary>
    /// <param name="presenterItem"></param>
    /// <param name="oldIndex"></param>
    /// <param name="newIndex"></param>
    public void NotifyPresenterItemMoved(IPresenterItem presenterItem, int oldIndex, int newIndex)
    {
      PresenterItemMovedHandler handler = PresenterItemMoved;
      if (handler != null)
      {
        handler(presenterItem, oldIndex, newIndex);
      }
    }

    /// <summary>
    /// Notify object that presenter item properties updated has been done
    /// </summary>
    /// <param name="presenterItem"></param>
    /// <param name="exception"></param>
    /// <param name="updatedProperties"></param>
    public void NotifyPresenterItemPropertiesUpdated(IPresenterItem presenterItem, Exception exception, string[] updatedProperties)
    {
      PresenterItemPropertiesUpdatedHandler handler = PresenterItemPropertiesUpdated;
      if (handler != null)
      {
        handler(presenterItem, exception, updatedProperties);
      }
    }

    /// <summary>
    /// Notify object that presenter item match has been moved to/from a collection
    /// </summary>
    public void NotifyPresenterItemMatchMovedTo(IPresenterItemMatch presenterItemMatch, IPresenterItemCollection fromCollection, IPresenterItemCollection toCollection)
    {
      PresenterItemMatchMovedToHandler handler = PresenterItemMatchMovedTo;
      if (handler != null)
      {
        handler(presenterItemMatch, fromCollection, toCollection);
      }
    }
    #endregion

    #region private methods
    /// <summary>
    /// Add presenter item 
    /// </summary>
    /// <remarks>
    /// Parent presenter items (channel/collection/match/scene) are created if required</remarks>
    /// <param name="presenterItem"></param>
    protected void AddPresenterItemPrivate(IPresenterItem presenterItem)
    {
      //channel case
      if (presenterItem is IPresenterItemChannel)
      {
        // Channels are the roots of the tree: they go straight into the top-level list and need no
        // parent lookup. Only this branch raises PresenterItemAdded from here; other items are
        // handed to AddChild, so any notification for them has to come from the parent's AddChild.
        m_presenterItemList.Add(presenterItem);
        NotifyPresenterItemAdded(presenterItem);
        return;
      }

      //parent channel
      DCPReference channelReference = presenterItem.ContentReference.PoolOf();
      // The channel is searched for before anything below it, because every lower level is
      // attached under the channel that is found or created here. An item whose channel is not in
      // the tree yet still gets added, under a placeholder channel that holds only its reference.
      IPresenterItem channelItem = FindPresenterItem(channelReference);
      if (channelItem == null)
      {
        // The placeholder channel is added to the top-level list without calling
        // NotifyPresenterItemAdded, so listeners are not told about it. The cast assumes the
        // factory returns a PIChannel; anything else gives null and the next line throws
        // NullReferenceException.
        PIChannel channel = m_presenterItemFactory.CreateChannel(true) as PIChannel;
        channel.ContentReference = channelReference;
        m_presenterItemList.Add(channel);
        channelItem = channel;
      }

      //collection or tagging template case
      if (presenterItem is IPresenterItemCollection || presenterItem is IPresenterItemTaggingTemplate)
      {
        // Collections and tagging templates both hang directly off the channel. Tagging templates
        // return here, so the template check further down is never reached by this path.
        channelItem.AddChild(presenterItem);
        return;
      }

      //parent collection
      DCPReference collectionReference = presenterItem.ContentReference.CollectionOf();
      IPresenterItem collectionItem = FindPresenterItem(collectionReference);
      if (collectionItem == null)
      {
        // As with the channel, the cast assumes the factory returns the matching concrete type.
        // These placeholders are attached through AddChild, so whether they are announced depends
        // on the parent's AddChild.
        PICollection collection = m_presenterItemFactory.CreateCollection(true) as PICollection;
        collection.ContentReference = collectionReference;
        channelItem.AddChild(collection);
        collectionItem = collection;
      }

      //PITaggingTemplate case
      if(presenterItem is IPresenterItemTaggingTemplate)
      {
        return;
      }

      //match case
      if (presenterItem is IPresenterItemMatch)
      {
        // A match stops at the collection level. Its parent is worked out from the content
        // reference alone, not from any owner collection list.
        collectionItem.AddChild(presenterItem);
        return;
      }

      //parent match
      DCPReference matchReference = presenterItem.ContentReference.MatchOf();
      IPresenterItem matchItem = FindPresenterItem(matchReference);
      if (matchItem == null)
      {
        PIMatch match = m_presenterItemFactory.CreateMatch(true) as PIMatch;
        match.ContentReference = matchReference;
        collectionItem.AddChild(match);
        matchItem = match;
      }

      //scene case
      if (presenterItem is IPresenterItemScene)
      {
        matchItem.AddChild(presenterItem);
        return;
      }

      //parent scene
      DCPReference sceneReference = presenterItem.ContentReference.SceneOf();
      IPresenterItem sceneItem = FindPresenterItem(sceneReference);
      if (sceneItem == null)
      {
        PIScene scene = m_presenterItemFactory.CreateScene(true) as PIScene;
        scene.ContentReference = sceneReference;
        matchItem.AddChild(scene);
        sceneItem = scene;
      }

      //segment case
      if (presenterItem is IPresenterItemSegment)
      {
        sceneItem.AddChild(presenterItem);
        return;
      }

      // Reached only by an item that is not a channel, collection, tagging template, match, scene
      // or segment. By this point placeholder parents may already have been added to the tree, and
      // they stay there after the throw.
      throw new PresenterModelException("AddPresenterItem: unexpected");
    }


    /// <summary>
    /// Update local presenter item with server changes
    /// </summary>
    private void UpdateLocalPresenterItem(IPresenterItem presenterItem, ContentBase contentBase)
    {
      // The concrete PI* types are tested, not the interfaces, so an item of any other class is
      // silently left alone. The id check guards against applying server data to the wrong node
      // when a reference lookup hits an item with a different id.
      if (presenterItem is PIMatch)
      {
        PIMatch localMatch = presenterItem as PIMatch;
        if (!(contentBase is MatchBasic))
        {
          throw new ArgumentException("Cannot UpdateLocalPresenterItem : invalid ContentBase for PIMatch");
        }
        MatchBasic serverMatch = contentBase as MatchBasic;
        if (serverMatch.Id != localMatch.Id)
        {
          throw new ArgumentException("Cannot UpdateLocalPresenterItem : invalid ContentBase for PIMatch");
        }
        // Invalidate runs only when the item reports a difference, so repeated refreshes that
        // return the same server data leave the local state and its listeners alone.
        if (localMatch.IsInvalidateRequired(serverMatch))
        {
          localMatch.Invalidate(serverMatch);
        }
      }
      else if (presenterItem is PIScene)
      {
        PIScene localScene = presenterItem as PIScene;
        if (!(contentBase is SceneBasic))
        {
          throw new ArgumentException("Cannot UpdateLocalPresenterItem : invalid ContentBase for PIScene");
        }
        SceneBasic serverScene = contentBase as SceneBasic;
        if (serverScene.Id != localScene.Id)
        {
          throw new ArgumentException("Cannot UpdateLocalPresenterItem : invalid ContentBase for PIScene");
        }
        if (localScene.IsInvalidateRequired(serverScene))
        {
          localScene.Invalidate(serverScene);
        }
      }
      else if (presenterItem is PISegment)
      {
        PISegment localSegment = presenterItem as PISegment;
        if (!(contentBase is SegmentBasic))
        {
          throw new ArgumentException("Cannot UpdateLocalPresenterItem : invalid ContentBase for PISegment");
        }
        SegmentBasic serverSegment = contentBase as SegmentBasic;
        if (serverSegment.Id != localSegment.Id)
        {
          throw new ArgumentException("Cannot UpdateLocalPresenterItem : invalid ContentBase for PISegment");
        }
        if (localSegment.IsInvalidateRequired(serverSegment))
        {
          localSegment.Invalidate(serverSegment);
        }
      }
      else if (presenterItem is PICollection)
      {
        PICollection localCollection = presenterItem as PICollection;
        if (!(contentBase is CollectionBasic))
        {
          throw new ArgumentException("Cannot UpdateLocalPresenterItem : invalid ContentBase for PICollection");
        }
        CollectionBasic serverCollection = contentBase as CollectionBasic;
        if (serverCollection.Id != localCollection.Id)
        {
          throw new ArgumentException("Cannot UpdateLocalPresenterItem : invalid ContentBase for PICollection");
        }
        if (localCollection.IsInvalidateRequired(serverCollection))
        {
          localCollection.Invalidate(serverCollection);
        }
      }
      else if (presenterItem is PIChannel)
      {
        PIChannel localChannel = presenterItem as PIChannel;
        if (!(contentBase is ChannelBasic))
        {
          throw new ArgumentException("Cannot UpdateLocalPresenterItem : invalid ContentBase for PIChannel");
        }
        ChannelBasic serverChannel = contentBase as ChannelBasic;
        if (serverChannel.Id != localChannel.Id)
        {
          throw new ArgumentException("Cannot UpdateLocalPresenterItem : invalid ContentBase for PIChannel");
        }
        if (localChannel.IsInvalidateRequired(serverChannel))
        {
          localChannel.Invalidate(serverChannel);
        }
      }
      else if (presenterItem is PITaggingTemplate)
      {
        PITaggingTemplate localTaggingTemplate = presenterItem as PITaggingTemplate;
        if (!(contentBase is TaggingTemplateBasic))
        {
          throw new ArgumentException("Cannot UpdateLocalPresenterItem : invalid ContentBase for PITaggingTemplate");
        }
        TaggingTemplateBasic serverTaggingTemplate = contentBase as TaggingTemplateBasic;
        if (serverTaggingTemplate.Id != localTaggingTemplate.Id)
        {
          throw new ArgumentException("Cannot UpdateLocalPresenterItem : invalid ContentBase for PITaggingTemplate");
        }
        if (localTaggingTemplate.IsInvalidateRequired(serverTaggingTemplate))
        {
          localTaggingTemplate.Invalidate(serverTaggingTemplate);
        }
      }
    }

    /// <summary>
    /// Get or create presenter item collection from a collection content reference
    /// </summary>
    /// <param name="contentReference"></param>
    private IPresenterItemCollection GetOrCreatePresenterItemCollection(DCPReference contentReference)
    {
      // Throws ArgumentNullException even when the reference is not null but is not a collection.
      if (contentReference == null || !contentReference.IsCollection)
      {
        throw new ArgumentNullException("Cannot GetOrCreatePresenterItemCollection with null or invalid contentReference in PresenterDataGlobalCache");
      }
      IPresenterItem item = FindPresenterItem(contentReference);
      if (item == null)
      {
        item = m_presenterItemFactory.CreatePresenterItem(contentReference, true, null);
        AddPresenterItemPrivate(item);
      }

      // If an item is found at this reference but it is not a collection, the result is null.
      return item as IPresenterItemCollection;
    }

    /// <summary>
    /// Update or create a presenter item scene from a scene basic
    /// </summary>
    /// <param name="sceneBasic"></param>
    private IPresenterItem UpdateOrCreatePresenterItemScene(SceneBasic sceneBasic, long channelId, long collectionId, long matchId)
    {
      if (sceneBasic == null)
      {
        throw new ArgumentNullException("Cannot UpdateOrCreatePresenterItemScene with null sceneBasic in PresenterDataGlobalCache");
      }

      // The scene reference is built from the ids the caller supplies. If they differ from the
      // scene's real parents, a duplicate node is created under a placeholder chain instead of
      // updating the existing scene.
      DCPReference contentReference = new DCPReference(channelId, collectionId, matchId, sceneBasic.Id);
      IPresenterItem result = FindPresenterItem(contentReference);
      if (result == null)
      {
        result = m_presenterItemFactory.CreateScene(sceneBasic, channelId, collectionId, matchId, true);
        AddPresenterItemPrivate(result);
      }
      else
      {
        UpdateLocalPresenterItem(result, sceneBasic);
      }
      return result;
    }

    /// <summary>
    /// Update or create a presenter item segment from a segment basic
    /// </summary>
    /// <param name="segmentBasic"></param>
    private IPresenterItem UpdateOrCreatePresenterItemSegment(SegmentBasic segmentBasic,
      long channelId, long collectionId)
    {
      if (segmentBasic == null)
      {
        throw new ArgumentNullException("Cannot UpdateOrCreatePresenterItemSegment with null segmentBasic in PresenterDataGlobalCache");
      }

      // Uses the five-part reference of channel, collection, document, scene and segment, so it
      // must match how the factory sets the ContentReference of the segment it creates. If not,
      // each call would create a new segment.
      DCPReference contentReference = new DCPReference(channelId, collectionId, segmentBasic.DocumentId, segmentBasic.SceneId, segmentBasic.Id);
      IPresenterItem result = FindPresenterItem(contentReference);
      if (result == null)
      {
        result = m_presenterItemFactory.CreateSegment(segmentBasic, channelId, collectionId, true);
        AddPresenterItemPrivate(result);
      }
      else
      {
        UpdateLocalPresenterItem(result, segmentBasic);
      }
      return result;
    }

    /// <summary>
    /// Create DCPReference from MatchBasic, CollectionBasic, ChannelBasic, TaggingTemplateBasic
    /// </summary>
    /// <param name="contentBase"></param>
    private DCPReference CreateDCPReference(ContentBase contentBase)
    {
      if (contentBase is MatchBasic)
      {
        MatchBasic match = contentBase as MatchBasic;
        return new DCPReference(match.ContentPoolId, match.CollectionId, match.Id);
      }
      else if (contentBase is CollectionBasic)
      {
        CollectionBasic collection = contentBase as CollectionBasic;
        return new DCPReference(collection.ContentPoolId, collection.Id);
      }
      else if (contentBase is ChannelBasic)
      {
        ChannelBasic pool = contentBase as ChannelBasic;
        return new DCPReference(pool.Id);
      }
      else if (contentBase is TaggingTemplateBasic)
      {
        TaggingTemplateBasic tag = contentBase as TaggingTemplateBasic;
        // Tagging templates have no collection. CollectionId is set to -1 so the reference does
        // not point at any real collection, while PoolId still leads AddPresenterItemPrivate to
        // the right channel.
        return new DCPReference { PoolId = tag.ContentPoolId, CollectionId = -1L, TaggingTemplateId = tag.Id };
      }
      throw new ArgumentException(@"Cannot CreateDCPReference for contentBase 
          different than match/collection/channel/taggingTemplate. Argument(s) are misssing.");
    }

    /// <summary>
    /// SessionManager.LogOut successfull's handler
    /// </summary>
    private void OnSessionManagerLoggedOut(object sender)
    {
      // Logging out and logging in both mark all data stale. The nodes stay in the tree, so items
      // that listeners hold remain usable and reload later.
      InvalidateData(PresenterItemInvalidateEnum.UserDependentData);
    }

    /// <summary>
    /// SessionManager.Login successfull's handler
    /// </summary>
    private void OnSessionManagerLoggedIn(object sender, CreateSecurityTokenResult loginResponse)
    {
      InvalidateData(PresenterItemInvalidateEnum.UserDependentData);
    }

    /// <summary>
    /// Overloaded method
    /// Invalidate given presenter item and its children with specific invalidate flags
    /// </summary>
    /// <param name="presenterItem"></param>
    /// <param name="invalidateFlags"></param>
    private void InvalidateData(IPresenterItem presenterItem, PresenterItemInvalidateEnum invalidateFlags)
    {
      if (presenterItem == null)
      {
        return;
      }
      //invalidate data on current node
      presenterItem.InvalidateData(invalidateFlags);

      //invalidate data on children
      for (int i = 0; i < presenterItem.GetChildCount(); i++)
      {
        IPresenterItem child = presenterItem.GetChild(i);
        if (child != null)
        {
          InvalidateData(child, invalidateFlags);
        }
      }
    }

    /// <summary>
    /// Visit tree from given presenter item 
    /// </summary>
    /// <param name="visitor"></param>
    private void Visit(IPresenterItem presenterItem, IPresenterItemVisitor visitor)
    {
      if (presenterItem == null)
      {
        return;
      }
      //visit current node
      visitor.Visit(presenterItem);

      //visit children
      for (int i = 0; i < presenterItem.GetChildCount(); i++)
      {
        IPresenterItem child = presenterItem.GetChild(i);
        if (child != null)
        {
          Visit(child, visitor);
        }
      }
    }
    #endregion

    #region private fields
    private List<IPresenterItem> m_presenterItemList;
    protected ICommonPresenterItemFactory m_presenterItemFactory;
    #endregion

    #region constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public PresenterDataGlobalCache(ISessionManager sessionManager, IPresenterItemFactory presenterItemFactory)
    {
      // A factory that does not also implement ICommonPresenterItemFactory is rejected, even
      // though the exception type says null.
      if (presenterItemFactory == null || !(presenterItemFactory is ICommonPresenterItemFactory))
      {
        throw new ArgumentNullException("Cannot create PresenterDataGlobalCache with null PresenterItemFactory");
      }
      if (sessionManager == null)
      {
        throw new ArgumentNullException("Cannot create PresenterDataGlobalCache with null SessionManager");
      }
      // The handlers are attached for the whole life of the session manager and are never detached
      // here, so the session manager keeps this cache alive.
      sessionManager.LoggedIn += OnSessionManagerLoggedIn;
      sessionManager.LoggedOut += OnSessionManagerLoggedOut;

      m_presenterItemFactory = presenterItemFactory as ICommonPresenterItemFactory;
      m_presenterItemList = new List<IPresenterItem>();
    }
    #endregion
  }
}
