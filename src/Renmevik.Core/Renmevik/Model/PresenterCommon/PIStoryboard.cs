/*
 * Keeps a presenter-side copy of a drawing document's storyboard. The copy is a list of storyboard
 * items, and each item holds its sectors. On construction it takes the container match's drawing
 * document and finds the first storyboard node in it. It then subscribes to that node's add,
 * remove and move events and builds one PIStoryboardItem per child node, plus one
 * PIStoryboardSector per sector child of that node. Later changes in the drawing tree arrive
 * through the private event handlers and are applied to two parallel lists, which keep the same
 * items at the same indices. Descriptive data and state are read from and written to the container
 * match.
 */
using System;
using Renmevik.Model.Presenter;
using Renmevik.Model.Drawing;
using Renmevik.Library.Base;
using System.Collections.ObjectModel;

using IStoryboard = Renmevik.Model.Presenter.IStoryboard;
using IStoryboardItem = Renmevik.Model.Presenter.IStoryboardItem;
using DrawingModel = Renmevik.Model.Drawing;

namespace Renmevik.Model.PresenterCommon
{
    /// <summary>
    /// Presenter item for a match's storyboard. It relies on the inherited m_contentReference and
    /// m_presenterContext, which the constructor fills in.
    /// </summary>
    public class PIStoryboard : PresenterItemBase, IStoryboard
	{
		#region  Private Members

        // the id factory for the storyboard's content reference
        // NOTE: small detail: in the context of stand-alone storyboards this might be
        //       not unique since another item in the match node tree might have that
        //       same id
        private static long g_nextId = 1100000001; 

		/// <summary>
		/// The match this storyboard belongs to. It supplies the drawing document, the presenter
		/// context, the state and every descriptive property forwarded below.
		/// </summary>
		protected IPresenterItemMatch           m_container;

		/// <summary>
		/// Assigned only in CreateFromContainer, once a storyboard node has been found. State
		/// reports Incomplete while this is null.
		/// </summary>
		protected IDocument                     m_drawingDocument;
		/// <summary>
		/// The drawing storyboard node whose child events this object listens to. The finalizer
		/// detaches those handlers and clears the field.
		/// </summary>
		protected DrawingModel.IStoryboard      m_storyboardNode;

		/// <summary>
		/// One presenter item per child of m_storyboardNode, in the node's child order. The removal
		/// and move handlers index into this list with the drawing node's indices.
		/// </summary>
		protected ObservableCollection<IStoryboardItem>			m_storyboardItems;
		/// <summary>
		/// Read-only view over m_storyboardItems handed out by StoryboardItemList, so callers see
		/// changes live but cannot edit the list.
		/// </summary>
		protected ReadOnlyObservableCollection<IStoryboardItem>	m_readOnlyStoryboardItems;

        /// <summary>
        /// Holds the same objects as m_storyboardItems, viewed as sections. Add, remove and move
        /// change both lists together, so an index is valid in both or in neither.
        /// </summary>
        protected ObservableCollection<IPresenterItemSection> m_sections;
        /// <summary>
        /// Read-only view over m_sections returned by SectionList.
        /// </summary>
        protected ReadOnlyObservableCollection<IPresenterItemSection> m_readOnlySections;
        

		#endregion

		#region  Constructors / Destructor

		/// <summary>
		/// Always builds the items at once, so the container must already have a drawing document
		/// with a storyboard node. Otherwise the PresenterModelException from CreateFromContainer
		/// leaves the constructor.
		/// </summary>
		public PIStoryboard(IPresenterItemMatch container)
            : this(container, true)
		{
		}

        private PIStoryboard(IPresenterItemMatch container, bool createStoryboardItems)
        {
            // The reference reuses the container's pool and collection ids and takes its match id
            // from the static counter. The first storyboard built gets 1100000001 and the next one
            // gets 1100000002.
            m_contentReference = new DCPReference(container.ContentReference.PoolId, container.ContentReference.CollectionId, g_nextId);

            // The counter moves on only after its value has been used, so this instance keeps the
            // value it read.
            g_nextId++;

			m_container				= container;
			m_presenterContext		= container.PresenterContext;

			// Both collections must exist before CreateFromContainer runs, because it reaches
			// AddChild, which writes to them.
			m_storyboardItems		= new ObservableCollection<IStoryboardItem>();
			m_readOnlyStoryboardItems = new ReadOnlyObservableCollection<IStoryboardItem>(m_storyboardItems);

            m_sections = new ObservableCollection<IPresenterItemSection>();
            m_readOnlySections = new ReadOnlyObservableCollection<IPresenterItemSection>(m_sections);

            // When this is true, items and sectors are created from the drawing tree and the event
            // handlers are attached.
            if (createStoryboardItems)
            {
                CreateFromContainer();
            }
		}

        /// <summary>
        /// Detaches the handlers attached in CreateFromContainer and AddChild: the three on the
        /// storyboard node and the two on each of its item nodes. Each child is cast to a drawing
        /// storyboard item.
        /// </summary>
        ~PIStoryboard()
        {
            if (m_storyboardNode != null)
            {
                for (int i = 0; i < m_storyboardNode.ChildCount; i++)
                {
                    DrawingModel.IStoryboardItem storyboardItemNode = m_storyboardNode.Children[i] as DrawingModel.IStoryboardItem;

                    // A newly built delegate still removes the earlier subscription, because
                    // delegates compare equal when they have the same target and method.
                    storyboardItemNode.ChildAdded -= new GroupChildAddedHandler(storyboardItemNode_ChildAdded);
                    storyboardItemNode.ChildRemoved -= new GroupChildRemovedHandler(storyboardItemNode_ChildRemoved);
                }

                m_storyboardNode.ChildAdded -= new GroupChildAddedHandler(m_storyboardNode_ChildAdded);
                m_storyboardNode.ChildRemoved -= new GroupChildRemovedHandler(m_storyboardNode_ChildRemoved);
                m_storyboardNode.ChildMoved -= new GroupChildMovedHandler(m_storyboardNode_ChildMoved);

                m_storyboardNode = null;
            }
        }
        #endregion

		#region  IStoryboard implementation
	
		public IPresenterItemMatch PresenterItemContainer
		{
			get
			{
				return m_container;
			}
		}

		/// <summary>
		/// Live, read-only view of the items in drawing-tree order.
		/// </summary>
		public ReadOnlyObservableCollection<IStoryboardItem> StoryboardItemList
		{
			get
			{
				return m_readOnlyStoryboardItems;
			}
		}

        #endregion

        #region StoryboardNode
        /// <summary>
        /// Set whenever the public constructor returns, since CreateFromContainer throws rather
        /// than leave it null.
        /// </summary>
        public Renmevik.Model.Drawing.IStoryboard StoryboardNode
        {
            get { return m_storyboardNode; }
        }
        #endregion   

		#region  IPresenterItem containment implementation

		public int GetChildCount( )
		{
			return m_storyboardItems.Count;
		}

		/// <summary>
		/// An out-of-range index gives null instead of an exception. For example, with 2 items,
		/// GetChild(2) and GetChild(-1) both return null.
		/// </summary>
		public Renmevik.Model.Presenter.IPresenterItem GetChild(int index)
		{
            // this assures we never get garbage
            if (index < 0 || index >= m_storyboardItems.Count)
            {
                return null;
            }

			return m_storyboardItems[index];
		}

		/// <summary>
		/// Accepts only an unparented IStoryboardItem that already has a drawing node. It appends
		/// the item to both lists, subscribes to the item node's child events and then raises the
		/// added notification.
		/// </summary>
		public void AddChild( IPresenterItem item )
		{
			IStoryboardItem piStoryboardItem = item as IStoryboardItem;
			if( piStoryboardItem == null )
			{
				throw new PresenterModelException("PIStoryboard.AddChild: PIStoryboardItem expected");
			}

			if( item.Parent != null )
			{
				throw new PresenterModelException("PIStoryboard.AddChild: item.Parent != null");
			}

            if (piStoryboardItem.StoryboardItemNode == null)
            {
                throw new PresenterModelException("PIStoryboard.AddChild: piStoryboardItem.StoryboardItemNode == null");
            }

			item.Parent = this;
			m_storyboardItems.Add( piStoryboardItem );
            // The item is also stored as a section, at the same index as in m_storyboardItems.
            m_sections.Add(piStoryboardItem);

            // These subscriptions send later sector additions and removals in the drawing tree to
            // the handlers below. The finalizer removes them.
            piStoryboardItem.StoryboardItemNode.ChildAdded += new GroupChildAddedHandler(storyboardItemNode_ChildAdded);
            piStoryboardItem.StoryboardItemNode.ChildRemoved += new GroupChildRemovedHandler(storyboardItemNode_ChildRemoved);

			NotifyPresenterItemAdded( item );
		}

		public void InsertChild( int index, IPresenterItem item)
		{
			if( !( item is IStoryboardItem ) )
			{
				throw new PresenterModelException("PIStoryboard.InsertChild: PIStoryboardItem expected");
			}

			if( item.Parent != null)
			{
				throw new PresenterModelException("PIStoryboard.InsertChild: item.Parent != null");
			}

			throw new NotImplementedException();

		}

		public bool RemoveChild( IPresenterItem item )
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Finds the item's index in m_storyboardItems and removes that same index from m_sections.
		/// This depends on the two lists being aligned.
		/// </summary>
		private bool RemoveChildPrivate( IPresenterItem item )
		{
			IStoryboardItem piStoryboardItem = item as IStoryboardItem;
			if( piStoryboardItem == null )
			{
				throw new PresenterModelException("PIStoryboard.RemoveChild: PIStoryboard expected");
			}

			int index = m_storyboardItems.IndexOf( piStoryboardItem );
			if( index < 0 )
			{
				throw new PresenterModelException("PIStoryboard.RemoveChild: item not in list");
			}
            
			m_storyboardItems.RemoveAt( index );
            m_sections.RemoveAt( index );
            // The parent is cleared so that AddChild, which rejects parented items, would accept
            // the item again.
            item.Parent = null;
            
			// The notification carries the index the item had before removal.
			NotifyPresenterItemRemoved( item, index );
            
			return true;
		}

		public bool MoveChild( IPresenterItem item, int newIndex )
		{
            throw new PresenterModelException("PIStoryboard.MoveChild shouldn't be called by clients (?)");
		}

		/// <summary>
		/// Moves an item by removing it and inserting it again, in both lists. Valid targets are 0
		/// to Count-1. For example, with [A,B,C], moving A to 2 removes it to give [B,C], then
		/// inserts it at 2 to give [B,C,A].
		/// </summary>
		private bool MoveChildPrivate( IPresenterItem item, int newIndex )
		{
			IStoryboardItem piStoryboardItem = item as IStoryboardItem;
			if( piStoryboardItem == null )
			{
				throw new PresenterModelException("PIStoryboard.MoveChild: PIStoryboard expected");
			}

			int index = m_storyboardItems.IndexOf( piStoryboardItem );
			if( index < 0 )
			{
				throw new PresenterModelException("PIStoryboard.MoveChild: item not in list");
			}

            if (newIndex < 0 || newIndex >= m_storyboardItems.Count)
            {
                throw new PresenterModelException("PIStoryboard.MoveChild: newIndex invalid");
            }

            // A move to the item's own position returns true and raises no notification.
            if (newIndex == index)
            {
                // nothing to do
                return true;
            }

			m_storyboardItems.RemoveAt( index );
            m_sections.RemoveAt(index);

			m_storyboardItems.Insert(
                newIndex,
                piStoryboardItem);

            m_sections.Insert(
                newIndex,
                piStoryboardItem);


            // The notification carries both the old and the new index.
            NotifyPresenterItemMoved( item, index, newIndex );

			return true;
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

        #region IPresenterItemData Members

        public void InvalidateData(PresenterItemInvalidateEnum invalidateFlags)
        {
            throw new NotImplementedException();
        }

		#region IPresenterItemData implementation

		public override string WebUrl
		{
			get
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Returns the match id of this storyboard's own content reference, which is the counter
		/// value taken in the constructor.
		/// </summary>
		public long Id
		{
			get
			{
                return this.m_contentReference.MatchId;
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Name and the descriptive properties after it read and write the container match, so a
		/// change made through either object shows in both.
		/// </summary>
		public string Name
		{
			get
			{
                return m_container.Name;
			}
			set
			{
                m_container.Name = value;
			}
		}

		public string Description
		{
			get
			{
                return m_container.Description;
			}
			set
			{
                m_container.Description = value;
			}
		}

		public string Thumbnail
		{
			get
			{
                return m_container.Thumbnail;
			}
			set
			{
                m_container.Thumbnail = value;
			}
		}

		/// <summary>
		/// Read-only here; the value comes straight from the container.
		/// </summary>
		public DateTime CreatedDate
		{
			get
			{
                return m_container.CreatedDate;
			}
		}
        
		public DateTime ModifiedDate
		{
			get
			{
                return m_container.ModifiedDate;
			}
			set
			{
                m_container.ModifiedDate = value;
			}
		}

		public KeywordList KeywordList
		{
			get
			{
                return m_container.KeywordList;
			}

			set
			{
                m_container.KeywordList = value;
			}
		}

        public bool IsKeywordListNull
        {
            get
            {
                return m_container.IsKeywordListNull;
            }
        }

		public Object Clone()
		{
			throw new NotImplementedException();
		}
		#endregion

		#endregion
  
        #region IPresenterItemState implementations

        /// <summary>
        /// Reports Incomplete until CreateFromContainer has captured the drawing document. After
        /// that it reports the container's state.
        /// </summary>
        public PresenterItemStateEnum State
        {
            get
            {
                if (m_drawingDocument == null)
                {
                    return PresenterItemStateEnum.Incomplete;
                }
                else
                {
                    return m_container.State;
                }
            }
        }

        /// <summary>
        /// Passes the container's flag through unchanged.
        /// </summary>
        public bool IsUpdatingData
        {
            get
            {
                return m_container.IsUpdatingData;
            }
        }

        #endregion

        #region  IPresenterDocument implementation

        public IDocument DrawingDocument
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool HasDrawingDocument
        {
            get 
            { 
                throw new NotImplementedException(); 
            }
        }

        #endregion

        
		#region IPresenterItemSection implementation

		/// <summary>
		/// returns the section collection
		/// </summary>
        public ReadOnlyObservableCollection<IPresenterItemSection> SectionList
		{
			get
			{
                return m_readOnlySections;
			}
		}

        /// <summary>
        /// Always reports zero sectors, whatever sectors the items hold.
        /// </summary>
        public int SectorCount
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Always false for a storyboard.
        /// </summary>
        public bool IsMedialess
        {
            get
            {
                return false;
            }
        }


		public void SetThumbnailPosition(IPresenterItemSection section, Int64 videoPosition)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region IPresenterItemPersist

        #region UpdateDB
        public void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination)
        {
            throw new NotImplementedException();
        }

        public void UpdateDB(PresenterItemPropertyEnum presenterItemPropertyEnumCombination, IDocumentFastUpdateHint hint)
        {
            throw new NotImplementedException();
        }
        #endregion

		#endregion

        #region Audio Comments

        public AudioCommentList AudioCommentList
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public void AddAudioComment(AudioComment audioComment, bool updateDB)
        {
            throw new NotImplementedException();
        }

        public void RemoveAudioComment(AudioComment audioComment, bool updateDB)
        {
            throw new NotImplementedException();
        }


        #endregion

		#region IAnnotatableItem

        public int AnnotationCount
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public TextualAnnotationList AnnotationList
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public void AddAnnotation(TextualAnnotation annotation, bool updateDB)
        {
            throw new NotImplementedException();
        }

        public void RemoveAnnotation(TextualAnnotation annotation, bool updateDB)
        {
            throw new NotImplementedException();
        }

        public void UpdateAnnotation(TextualAnnotation annotation, bool updateDB)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IAnnotatableItem Members


        public AuthorSignature Signature
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        #endregion

		#region Storyboard Data

        /// <summary>
        /// Takes the container's drawing document, finds its storyboard node, keeps the node and
        /// the document, and attaches the node's events. It then builds an item for each child in
        /// order. Any missing piece throws PresenterModelException, which the constructor does not
        /// catch.
        /// </summary>
        private bool CreateFromContainer()
        {
            if (m_container == null)
            {
                throw new PresenterModelException("PIStoryboard.CreateFromContainer: m_container == null");
            }

            IDocument storyboardDrawingDocument = m_container.DrawingDocument;
			if( storyboardDrawingDocument == null )
			{
                // this may happen for example in this scenario: user creates match / copy & pastes a
                // match from an other file (or creates a new match and attaches file as archive from
                // where to copy paste) &lt; then adds storyboard items &lt; then adds audio &lt; saves.
                // when the match is loaded later it won't have a storyboard drawing doc (if the copy / 
                // paste came from  an archive - since the container will not attach the associated storyboard
                // drawing document) but it will have storyboard items
				throw new PresenterModelException("PIStoryboard.CreateFromContainer: storyboardDrawingDocument == null");
			}

            // get the storyboard node
            DrawingModel.IStoryboard storyboard = null;

            // Only the first child that is a storyboard node is used; any later ones are ignored.
            foreach (INode node in storyboardDrawingDocument.Children)
            {
                storyboard = node as DrawingModel.IStoryboard;
                if (storyboard != null)
                {
                    break;
                }
            }

			if( storyboard == null )
			{
                // this may happen for example when the archive goes missing
				throw new PresenterModelException("PIStoryboard.CreateFromContainer: storyboardNode == null");
			}

            // keep the storyboard node
            m_storyboardNode = storyboard;
            // The document is stored only after a storyboard node has been found, so a failed
            // lookup leaves State at Incomplete.
            m_drawingDocument = storyboardDrawingDocument;

            // These handlers keep m_storyboardItems in step with the node's children after
            // construction.
            m_storyboardNode.ChildAdded += new GroupChildAddedHandler(m_storyboardNode_ChildAdded);
            m_storyboardNode.ChildRemoved += new GroupChildRemovedHandler(m_storyboardNode_ChildRemoved);
            m_storyboardNode.ChildMoved += new GroupChildMovedHandler(m_storyboardNode_ChildMoved);

            for (int i = 0; i < storyboard.ChildCount; i++)
            {
                // access the node (don't insert it - rather we get notified about added children
                // storyboard items
                DrawingModel.IStoryboardItem storyboardItemNode = storyboard.Children[i] as DrawingModel.IStoryboardItem;
                // A child that is not a storyboard item ends construction with an exception. Items
                // created for earlier children remain in the lists.
                if (storyboardItemNode == null)
                {
                    throw new PresenterModelException("PIStoryboard.CreateFromContainer: storyboardItemNode == null");
                }

                CreateStoryboardItem(storyboardItemNode);
            }
            
            return true;
        }

        /// <summary>
        /// Linear search that compares each item's drawing node by reference. It returns null when
        /// no item wraps the given node.
        /// </summary>
        private IStoryboardItem FindStoryboardItem(DrawingModel.IStoryboardItem storyboardItemNode)
        {
            for (int i = 0; i < m_storyboardItems.Count; i++)
            {
                IStoryboardItem storyboardItem= m_storyboardItems[i];
                if (storyboardItemNode == storyboardItem.StoryboardItemNode)
                {
                    return storyboardItem;
                }
            }

            return null;
        }


        /// <summary>
        /// Wraps one drawing item node and adds it through AddChild. It then creates a sector for
        /// each sector child of that node. Children of other types are skipped here, but the live
        /// ChildAdded handler throws on them.
        /// </summary>
        private void CreateStoryboardItem(DrawingModel.IStoryboardItem storyboardItemNode)
        {
            // The item shares this storyboard's content reference rather than taking a new id.
            PIStoryboardItem storyboardItem = new PIStoryboardItem(m_contentReference, storyboardItemNode);
            storyboardItem.PresenterContext = m_container.PresenterContext;

            // The item's cue range starts at zero and lasts as long as the node. For example, a
            // node with Start 40 and End 100 gives CueIn 0 and CueOut 60.
            storyboardItem.CueIn = 0;
            storyboardItem.CueOut = storyboardItemNode.End - storyboardItemNode.Start;

            // The item is added before its sectors. This way the item node's events are already
            // subscribed and the item is in the lists when the sectors are attached.
            AddChild(storyboardItem);

            for (int i = 0; i < storyboardItemNode.ChildCount; i++)
            {
                DrawingModel.INode node = storyboardItemNode.Children[i];
                if (node is ISectorNode)
                {
                    ISectorNode sectorNode = node as ISectorNode;
                    CreateStoryboardSector(storyboardItem, sectorNode);
                }
            }
        }

        private void CreateStoryboardSector(IStoryboardItem storyboardItem, ISectorNode sectorNode)
        {
            // Each sector uses its item's content reference, and its cue values copy the node's
            // Start and End unchanged.
            PIStoryboardSector storyboardSector = new PIStoryboardSector(storyboardItem.ContentReference, sectorNode);
            storyboardSector.PresenterContext = m_container.PresenterContext;
            storyboardSector.CueIn = sectorNode.Start;
            storyboardSector.CueOut = sectorNode.End;
            
            // The sector is attached through the item's own AddChild, not through this
            // storyboard's lists.
            storyboardItem.AddChild(storyboardSector);
        }

        #region private event handlers
        /// <summary>
        /// Runs when a child is added to the storyboard node. Every new child must be a drawing
        /// storyboard item; it is wrapped and appended through CreateStoryboardItem.
        /// </summary>
        void m_storyboardNode_ChildAdded(IGroup group, INode node, int index)
        {
            if (!(node is DrawingModel.IStoryboardItem))
            {
                throw new PresenterModelException("PIStoryboard.m_storyboardNode_ChildAdded: !(node is Model.Drawing.IStoryboardItem)");
            }

            CreateStoryboardItem(node as DrawingModel.IStoryboardItem);
        }

        /// <summary>
        /// The event arrives after the node has lost the child, so the presenter list should still
        /// hold one more entry. For example, 3 items with a group now holding 2 passes the check.
        /// Any other difference throws.
        /// </summary>
        void m_storyboardNode_ChildRemoved(IGroup group, INode node, int index)
        {
            if (m_storyboardItems.Count != group.ChildCount + 1)
            {
                throw new PresenterModelException("PIStoryboard.m_storyboardNode_ChildRemoved: m_storyboardItems.Count != group.ChildCount");
            }

            if (index < 0 || index >= m_storyboardItems.Count)
            {
                throw new PresenterModelException("PIStoryboard.m_storyboardNode_ChildRemoved: index invalid");
            }

            // The drawing node's index is used directly as the list index, which depends on both
            // being in the same order.
            IStoryboardItem storyboardItem = m_storyboardItems[index];

            RemoveChildPrivate(storyboardItem);
        }

        /// <summary>
        /// A move does not change the child count, so both counts must be equal before the item at
        /// oldIndex is moved to newIndex.
        /// </summary>
        void m_storyboardNode_ChildMoved(IGroup group, INode node, int oldIndex, int newIndex)
        {
            if (m_storyboardItems.Count != group.ChildCount)
            {
                throw new PresenterModelException("PIStoryboard.m_storyboardNode_ChildMoved: m_storyboardItems.Count != group.ChildCount");
            }

            if (oldIndex < 0 || oldIndex >= m_storyboardItems.Count)
            {
                throw new PresenterModelException("PIStoryboard.m_storyboardNode_ChildMoved: oldIndex invalid");
            }

            IStoryboardItem storyboardItem = m_storyboardItems[oldIndex];

            // MoveChildPrivate checks newIndex itself and throws when it is out of range.
            MoveChildPrivate(storyboardItem, newIndex);
        }

        /// <summary>
        /// Runs when a sector is added under one of the item nodes subscribed in AddChild. It finds
        /// the presenter item by node identity and attaches a new sector built from the added node.
        /// </summary>
        void storyboardItemNode_ChildAdded(IGroup group, INode node, int index)
        {
            if (!(node is ISectorNode))
            {
                throw new PresenterModelException("PIStoryboard.storyboardItemNode_ChildAdded: !(node is Model.Drawing.ISectorNode)");
            }

            if (!(group is DrawingModel.IStoryboardItem))
            {
                throw new PresenterModelException("PIStoryboard.storyboardItemNode_ChildAdded: !(group is Model.Drawing.IStoryboardItem)");
            }

            // The group must map to an item already in the list; an unknown node throws rather
            // than creating an item.
            IStoryboardItem storyboardItem = FindStoryboardItem(group as DrawingModel.IStoryboardItem);
            if (storyboardItem == null)
            {
                throw new PresenterModelException("PIStoryboard.storyboardItemNode_ChildAdded: storyboardItem == null");
            }

            CreateStoryboardSector(storyboardItem, node as ISectorNode);
		}

        /// <summary>
        /// Runs when a sector leaves an item node. It finds the presenter item, then finds the
        /// sector whose SectorNode is the removed node by reference, and removes it from that item.
        /// </summary>
        void storyboardItemNode_ChildRemoved(IGroup group, INode node, int index)
        {
            if (!(node is ISectorNode))
            {
                throw new PresenterModelException("PIStoryboard.storyboardItemNode_ChildRemoved: !(node is Model.Drawing.ISectorNode)");
            }

            if (!(group is DrawingModel.IStoryboardItem))
            {
                throw new PresenterModelException("PIStoryboard.storyboardItemNode_ChildRemoved: !(group is Model.Drawing.IStoryboardItem)");
            }

            IStoryboardItem storyboardItem = FindStoryboardItem(group as DrawingModel.IStoryboardItem);
            if (storyboardItem == null)
            {
                throw new PresenterModelException("PIStoryboard.storyboardItemNode_ChildRemoved: storyboardItem == null");
            }

            IStoryboardSector storyboardSector = null;
            
            // Each child of the item is treated as an IStoryboardSector. The first one whose node
            // matches ends the search.
            for (int i = 0; i < storyboardItem.GetChildCount(); i++)
            {
                IStoryboardSector sector = storyboardItem.GetChild(i) as IStoryboardSector;

                if (sector.SectorNode == node)
                {
                    storyboardSector = sector;
                    break;
                }
            }

            // Throws when no sector of the item wraps the removed node, so the item is left
            // unchanged.
            if (storyboardSector == null)
            {
                throw new PresenterModelException("PIStoryboard.storyboardItemNode_ChildRemoved: storyboardSector == null");
            }

            // Removal goes through the item's own RemoveChild; this storyboard's lists do not
            // change.
            storyboardItem.RemoveChild(storyboardSector);
        }

        #endregion  		

		#endregion
	}
}
