/*
 * Holds a document's scenes, adding lookups by database id and reference id, a summed cue
 * duration, and database saving and synchronisation. The same elements are also exposed as
 * IList<IScene> through explicit members that cast between IScene and Base.Scene.
 * SynchWithDatabase needs a Document as parent: it loads a map of that document's stored scenes,
 * lets each scene synchronise against the map, then deletes every entry still left. Visitors are
 * passed to each scene in list order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Renmevik.Library.Data;
using Renmevik.Library.Base;
using Microsoft.Data.Sqlite;

namespace Renmevik.Library
{
    internal class SceneList : Base.SceneList, ISceneList, IList<IScene>, ILibraryEntityVisitable
    {

        #region Ordering
    

        /// <summary>
        /// Since scene id are unique within a collection of scenes (and for efficiency), 
        /// we use the scene id instead of its index into the collection.
        /// </summary>
        /// <param name="id">The scene id for which we need its collection index</param>
        internal int IndexOfByDbId(long id)
        {
            // Linear scan that returns the first matching index, so with duplicate ids the
            // earliest wins; an empty list or no match gives -1.
            for (int i = 0; i < Count; ++i )
            {
                if (((Scene)this[i]).Id == id)
                    return i;
            }
            //Not found
            return -1;
        }


        internal Int64 GetOveralVideoDuration()
        {
            Int64 total = 0;
            for (int i = 0; i < Count; ++i)
            {
                // Adds CueOut minus CueIn for each scene into an Int64; for example, cues 100 to
                // 250 and 0 to 50 give 150 + 50 = 200, and an empty list gives 0.
                total += this[i].CueOut - this[i].CueIn;
            }
            return total;
        }
        #endregion // Ordering

        /// <summary>
        /// Save all the scenes in the collection to the database. 
        /// This call is used to create scenes that do not exist yet in the database.
        /// </summary>
        internal void SaveNewToDatabase(IDatabaseConnection connection)
        {
            // Saves every scene whether or not it already has an Id, unlike
            // CreateNonExistingInDatabase, which skips stored scenes.
            foreach (Scene scene in this)
                scene.SaveNewToDatabase(connection);
        }

        internal void SynchWithDatabase(IDatabaseConnection connection)
        {
            Document importingDocument = Parent as Document;
            // The parent's Id picks which stored scenes are compared, so a null or non-Document
            // parent throws before any database call.
            if (importingDocument == null) 
            {
                throw new LibraryCoreException(LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, "SceneList instance has not a document as parent");
            }

            // The document Id is narrowed to int for this query.
            Dictionary<int, int> existingScenes = Scene.GetExistingSceneRefIdIdFromDocument(connection, (int)importingDocument.Id);
            foreach (Scene importingScene in this)
            {
                importingScene.SynchWithDatabase(connection, existingScenes);
            }

            //The scenes that were not used anymore need to be removed from the database
            foreach (KeyValuePair<int, int> remainingScenePair in existingScenes)
            {
                Scene.DeleteFromId(connection, remainingScenePair.Value);
            }
        }

        internal void CreateNonExistingInDatabase(IDatabaseConnection connection)
        {
            foreach (Scene scene in this)
            {
                // An Id of 0 marks a scene that has not been stored yet, so only those are
                // inserted.
                if (scene.Id == 0)
                {
                    scene.SaveNewToDatabase(connection);
                }
            }
        }

        /// <summary>
        /// Same scan as IndexOfByDbId, but it returns the scene itself, or null when no Id matches.
        /// </summary>
        private Scene LocateSceneByDBId(Int64 id)
        {
            foreach (Scene element in this)
            {
                if (element.Id == id)
                {
                    return element;
                }
            }
            return null;
        }
   
        /// <summary>
        /// Elements of a list built this way are created through the shared DocumentFactory
        /// instance.
        /// </summary>
        public SceneList() : base(DocumentFactory.Instance)
        {
        }

        #region Scene interaction

        /// <summary>
        /// Get a scene accordign to its reference id. A zero value returns a NULL result
        /// </summary>
        internal Scene LocateSceneByRefId(int id)
        {
            // Zero never matches, so a scene with ReferenceId 0 cannot be found; otherwise the
            // first matching scene or null is returned.
            if (id == 0)
            {
                return null;
            }

            foreach (Scene element in this)
            {
                if (element.ReferenceId == id)
                {
                    return element;
                }
            }
            return null;
        }
        #endregion // Scene interaction

        #region IList<IScene> Members

        IEnumerator<IScene> IEnumerable<IScene>.GetEnumerator()
        {
            // Reads Count on every step, so it yields by index over the current contents.
            for (int i = 0; i < this.Count; i++)
            {
                yield return (IScene)this[i];
            }
        }

        void ICollection<IScene>.Add(IScene item)
        {
            // A direct cast, so an IScene that is not a Base.Scene throws InvalidCastException.
            base.Add((Base.Scene)item);
        }

        void ICollection<IScene>.Clear()
        {
            base.Clear();
        }

        bool ICollection<IScene>.Contains(IScene item)
        {
            return base.Contains((Base.Scene)item);
        }

        void ICollection<IScene>.CopyTo(IScene[] array, int arrayIndex)
        {
            // Writes Count elements starting at arrayIndex; if the array is too short, it throws
            // after copying the earlier elements.
            for (int i = 0; i < this.Count; i++)
            {
                array[arrayIndex + i] = (IScene)this[i];
            }
        }

        int ICollection<IScene>.Count
        {
            get { return base.Count; }
        }

        bool ICollection<IScene>.IsReadOnly
        {
            get { return base.IsReadOnly; }
        }

        bool ICollection<IScene>.Remove(IScene item)
        {
            return base.Remove((Base.Scene)item);
        }

        int IList<IScene>.IndexOf(IScene item)
        {
            return base.IndexOf((Base.Scene)item);
        }

        void IList<IScene>.Insert(int index, IScene item)
        {
            base.Insert(index, (Base.Scene)item);
        }

        void IList<IScene>.RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        IScene IList<IScene>.this[int index]
        {
            get
            {
                return (IScene)this[index];
            }
            set
            {
                // The setter casts like Add, so only Base.Scene values can be stored.
                this[index] = (Base.Scene)value;
            }
        }
        #endregion

        #region ILibraryEntityVisitable Members

        public void Accept(ILibraryEntityVisitor visitor)
        {
            // The foreach casts each element to ILibraryEntityVisitable and throws if one does not
            // implement it.
            foreach (ILibraryEntityVisitable scene in this)
                scene.Accept(visitor);
        }

        #endregion

    }
}
