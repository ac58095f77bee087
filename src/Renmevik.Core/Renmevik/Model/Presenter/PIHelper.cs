/*
 * Static helpers for locating presenter items. FindPresenterItem forwards to the item's presenter
 * context; FindParentPresenterItem climbs Parent links to the ancestor whose content reference
 * equals a given one; FindSegment scans a match's scenes and their segments by segment id;
 * GetParentChannel walks from a playlist, playlist section, playlist sector or plain item up to
 * the nearest channel. GetTreeItemContentReference normalizes references by clearing position and
 * textual comment id.
 */
using System;

using Renmevik.Library.Base;

namespace Renmevik.Model.Presenter
{
    public class PIHelper
    {
        /// <summary>Searches for the presenter item which matches the given content reference by delegating back to the presenter model</summary>
        public static IPresenterItem FindPresenterItem(DCPReference contentReference, IPresenterItem item)
        {
            return item.PresenterContext.PIHelperInternal.FindPresenterItem(contentReference, item);
        }

        public static IPresenterItem FindParentPresenterItem(DCPReference parentContentReference, IPresenterItem item)
        {
            // Normalizing first lets a reference that points at a position or textual comment
            // still match its tree item.
            parentContentReference  = GetTreeItemContentReference(parentContentReference);
            if (item == null)
                throw new PresenterModelException("PIHelper.FindParentPresenterItem: item == null");

            // Items outside the parent's subtree return null at once; inside it, the loop climbs
            // until ContentReference compares equal and throws if it runs out of parents first.
            if (parentContentReference.IsEqualOrParentOf(item.ContentReference))
            {
                while (item.ContentReference != parentContentReference)
                {
                    item    = item.Parent;
                    if (item == null)
                        throw new PresenterModelException("PIHelper.FindParentPresenterItem: item == null unexpectedly");
                }
                return item;
            }
            return null;
        }

        public static IPresenterItemSegment FindSegment(long segmentId, IPresenterItemMatch match)
        {
            // iterate on scenes
            foreach (IPresenterItemScene scene in match.SceneList)
            {
                // iterate on segments
                foreach (IPresenterItemSegment item in scene.SegmentList)
                {
                    // The first segment with that id is returned; null if no scene holds it.
                    if (item.ContentReference.SegmentId == segmentId)
                        return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a reference with position==-1 iif the object is tree item compatible
        /// </summary>
        public static DCPReference GetTreeItemContentReference(DCPReference contentReference)
        {
            if (contentReference != null)
            {
                // The edits go to a new DCPReference built from the argument, e.g. Position 5
                // gives Position -1 and TextualCommentId 0 on the result; null and
                // already-normalized references come back as given.
                if (contentReference.Position >= 0 || contentReference.TextualCommentId > 0)
                {
                    contentReference            = new DCPReference(contentReference);
                    contentReference.Position   = -1;
                    contentReference.TextualCommentId   = 0;
                }
            }
            return contentReference;
        }

        public static IPresenterItemChannel GetParentChannel(IPresenterItem presenterItem)
        {
            // A smart playlist or playlist section is resolved through its first child only; an
            // empty or null list yields null.
            ISmartPlaylist spl  = presenterItem as ISmartPlaylist;
            if (spl != null)
            {
                if (spl.PlaylistSectionList != null && spl.PlaylistSectionList.Count > 0)
                    presenterItem   = spl.PlaylistSectionList[0];
                else
                    return null;
            }

            IPlaylistSection sect   = presenterItem as IPlaylistSection;
            if (sect != null)
            {
                if (sect.PlaylistSectorList != null && sect.PlaylistSectorList.Count > 0)
                    presenterItem   = sect.PlaylistSectorList[0];
                else
                    return null;
            }
            
            IPlaylistSector sector  = presenterItem as IPlaylistSector;
            if (sector != null)
                presenterItem   = sector.PresenterItem;

            // The first channel on the Parent chain is returned; reaching the root without one
            // gives null.
            while (presenterItem != null)
            {
                IPresenterItemChannel chan  = presenterItem as IPresenterItemChannel;
                if (chan != null)
                    return chan;
                presenterItem   = presenterItem.Parent;
            };
            try
            {
                throw new Exception();
            }
            catch (Exception exc)
            {}

            return null;
        }
    }
}
