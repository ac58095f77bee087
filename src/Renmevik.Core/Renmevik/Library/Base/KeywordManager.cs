using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Renmevik.Library.Base
{
	/// <summary>
	/// Owns the root KMKeywordList of the keyword tree and acts as the top of its parent chain.
	/// Store-side work for delete and rename goes to the processor, and persistence goes to the
	/// updater. Both are optional.
	/// </summary>
	public class KeywordManager : IParentHood, IXmlSerializable
	{
		/// <summary>
        /// Signature of the method that may be attached to the Modified event
		/// </summary>
		public delegate void ModifiedHandler(object sender, EventArgs fe);
		/// <summary>
        /// Event raised when the object has been modified from within the application
		/// </summary>
		public event ModifiedHandler OnModified;

		/// <summary>
        /// Default constructor, uses the default factory
		/// </summary>
        public KeywordManager()
            : this(DefaultFactory.Instance)
		{
        }

        /// <summary>
        /// May be called at any time. Until it is called, both collaborators stay null, and the
        /// edit methods then change only the in-memory tree.
        /// </summary>
        public void Initialize(IKeywordProcessor processor, IKeywordManagerUpdater updater)
        {
            m_processor = processor;
            m_updater = updater;
        }

        public void ClearAllCounts()
        {
            this.KeywordList.ClearAllCount();
            this.NotifyModified();
        }

        /// <summary>
        /// Explicitely adds a keyword without updating counts
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public KMKeyword AddKeywordNoCount(Keyword keyword)
        {
            // An empty keyword has no level to insert, so the call returns null instead of
            // creating an empty node.
            if (keyword == null || keyword.Count == 0)
            {
                return null;
            }
            return m_keywordList.AddKeywordNoCountWithIndex(keyword, 0);
        }
        
        /// <summary>
        /// The factory must not be null, because it creates the root list. The list gets this
        /// manager as its parent so that walking up the tree ends here.
        /// </summary>
        protected internal KeywordManager(IKeywordManagerFactory factory)
        {
            if (factory == null)
            {
                throw new System.ArgumentNullException("factory is null in KeywordManager ctor");
            }
            m_factory = factory;
            m_keywordList = factory.CreateKMKeywordList();
            m_keywordList.SetParent(this);
        }

        /// <summary>
		/// Gives the class that will be used to lookup with a prefix -> does not lookup by itself
		/// </summary>
		protected IKeywordProcessor Processor
		{
			get 
			{ 
				return m_processor; 
			}
		}

		/// <summary>
        /// The keyword list owned by this class instance.
		/// </summary>
		public KMKeywordList KeywordList
		{
			get 
			{ 
				return m_keywordList; 
			}
		}

		/// <summary>
		/// Build the Keyword manager from a list of navigation groups
		/// </summary>
		/// <param name="navigationGroups"></param>
		public void Create(IEnumerable<NavigationGroup> navigationGroups)
		{
            // Existing nodes and counts are dropped first. Otherwise AddNavigationGroups would add
            // on top of the old counts.
            m_keywordList.Clear();
            AddNavigationGroups(navigationGroups);
		}

        /// <summary>
        /// Adds the Root keywords for a list of navigationGroups.  Assumes
        /// that no keyword with the same topic already exists
        /// </summary>
        /// <param name="navigationGroups"></param>
        public void AddNavigationGroups(IEnumerable<NavigationGroup> navigationGroups)
        {
            if (navigationGroups == null)
            {
                throw new ArgumentNullException("navigationsGroups is null in KeywordManager.Create");
            }
            foreach (NavigationGroup ng in navigationGroups)
            {
                // Each group topic becomes a node whose count is the group's total item count,
                // starting at level 0.
                m_keywordList.AddKeywordAndUpdateCount(ng.GroupTopic, ng.TotalItemCount, 0);
            }
        }

        /// <summary>
		/// Update the counts. The new keywords supersede the old keywords
		/// </summary>
		/// <param name="oldKeywords"></param>
		/// <param name="newKeywords"></param>
        public void UpdateCount(KeywordList oldKeywords, KeywordList newKeywords)
		{
            // Either list may be null. A null old list means nothing is decremented, and a null
            // new list means nothing is incremented.
            if (oldKeywords != null )
            {
                // Keywords present in both lists are removed from both, so an unchanged keyword is
                // neither decremented nor incremented. This mutates the caller's lists.
                oldKeywords.RemoveBothIntersect(newKeywords);    //remove common leaf
                foreach (Keyword keyword in oldKeywords)    //remove remaining leaf
                {
                    KeywordList.DecCountAndDelKeywordIfRequired(keyword, 0);
                }
            }

            if( newKeywords != null )
            {
                foreach (Keyword keyword in newKeywords)
                {
                    // A count argument of -1 is passed here, whereas group topics pass a real
                    // total. Its meaning lies in AddKeywordAndUpdateCount.
                    KeywordList.AddKeywordAndUpdateCount(keyword, -1, 0);
                }
            }
		}
		
		/// <summary>
		/// Serialization of the object -> converts the members into blob field.
		/// </summary>
		/// <returns></returns>
		public byte[] ToBytes()
		{
			// The Stream will be used to write the serialized data
			MemoryStream s = new MemoryStream();
			
			// XMLwriter to the stream
			XmlWriterSettings settings = new XmlWriterSettings();
			// The output is a single well-formed document with one km root element.
			settings.ConformanceLevel = ConformanceLevel.Document;  // Make sure it will accept any document format
            settings.Encoding = System.Text.Encoding.UTF8;
            XmlWriter writer = XmlWriter.Create(s, settings);
            try
			{
                // Flush must happen before ToArray. Otherwise data still buffered in the writer
                // would be missing from the returned bytes.
                WriteXml(writer);
                writer.Flush();
                return s.ToArray();
			}
			finally
			{
				writer.Close();
            }
		}
		
		/// <summary>
		/// Deserialization of the object
		/// </summary>
		/// <param name="data"></param>
		public void FromBytes(byte[] data)
		{
			// Null and empty input are both rejected, because an empty buffer cannot hold the
			// required km element.
			if (data == null || data.Length == 0)
			{
                throw new ArgumentException("data parameter is null or length == 0 in KeywordManager.Frombytes");
			}
			MemoryStream s = new MemoryStream(data, /*writable=*/false);
            XmlReaderSettings settings = new XmlReaderSettings();
			settings.ConformanceLevel = ConformanceLevel.Document; // Make sure to accept any format 
            XmlReader xmlReader = XmlReader.Create(s, settings); 
            try
			{
                // ReadXml clears the current tree before parsing. If the data is invalid, the tree
                // may be left empty or only partly loaded when the exception propagates.
                ReadXml(xmlReader);
			}
			finally
			{
				xmlReader.Close();
            }
            // Listeners are notified only after a successful load, because an exception from
            // ReadXml skips this line.
            this.NotifyModified();
		}

        /// <summary>
        /// Gives the keyword "attached" to this keywordList
        /// </summary>
        /// <param name="keyToSearch"></param>
        /// <returns>Null if the keyword is not located in this keywordList</returns>
        public KMKeyword Lookup(Keyword keyToSearch)
        {
            // An empty keyword matches no node, so the method returns null without searching.
            if (keyToSearch == null || keyToSearch.Count == 0)
            {
                return null;
            }
            return m_keywordList.Lookup(keyToSearch, 0);
        }


        /// <summary>
        /// Gives the keywords ("attached" to this keywordList) with a RequiredOption=REQUIRED or CHILD_REQUIRED, recursively from any levels of the KWTree 
        /// The keywords are returned from the leaf item to the top
        /// </summary>
        public IEnumerable<KMKeyword> RequiredKeyword
        {
            // This walks the tree depth-first, pre-order, with an explicit stack. Siblings are
            // pushed in reverse so that they pop in list order. A parent is yielded before its
            // children.
            get
            {
                Stack<KMKeyword> kwstack = new Stack<KMKeyword>();
                for(int i= m_keywordList.Count-1; i>= 0; --i)
                {
                    kwstack.Push(m_keywordList[i]);
                }
                while (kwstack.Count != 0)
                {
                    KMKeyword current = kwstack.Pop();
                    if (current.Required != KMKeyword.RequiredEnum.None)
                    {
                        yield return current;
                    }
                    // Childs may be null on a node, so it is checked before its children are
                    // pushed.
                    if (current.Childs != null && current.Childs.Count != 0)
                    {
                        for (int i = current.Childs.Count - 1; i >= 0; --i)
                        {
                            kwstack.Push(current.Childs[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives the keywords  that are located at the terminal node of the KW Tree
        /// </summary>
        public IEnumerable<KMKeyword> GetLeafNodesEnumerator()
        {
            // This uses the same pre-order stack walk as RequiredKeyword, but yields only nodes
            // for which HasChild is false.
            Stack<KMKeyword> kwstack = new Stack<KMKeyword>();
            for (int i = m_keywordList.Count - 1; i >= 0; --i)
            {
                kwstack.Push(m_keywordList[i]);
            }
            while (kwstack.Count != 0)
            {
                KMKeyword current = kwstack.Pop();
                if (!current.HasChild)
                {
                    yield return current;
                }
                if (current.Childs != null && current.Childs.Count != 0)
                {
                    for (int i = current.Childs.Count - 1; i >= 0; --i)
                    {
                        kwstack.Push(current.Childs[i]);
                    }
                }
            }
        }

		/// <summary>
		/// Make a deep copy of the object to the target
		/// </summary>
		/// <param name="target"></param>
		public void DeepCopyTo(KeywordManager target)
		{
			if (target == null)
			{
                throw new ArgumentNullException("target parameter is null in KeywordManager.DeepCopyTo");
			}
			// Only the keyword tree is copied. The target keeps its own processor, updater and
			// event handlers.
			KeywordList.DeepCopyTo(target.KeywordList);
		}
		
		public void NotifyModified()
        {
			if (OnModified != null)
			{
				// The event args are always null, so handlers must not dereference them.
				OnModified(this, null);
			}
		}

		/// <summary>
		/// Delete a given keyword and all the child nodes.
		/// </summary>
		/// <param name="itemToDelete"></param>
		public int EditDeleteKeyword(KMKeyword itemToDelete)
		{
            // Only nodes that sit in a KMKeywordList can be removed. Anything else returns 0 and
            // changes nothing.
            if (itemToDelete == null || itemToDelete.Parent == null )
            {
                return 0;
            }
            KMKeywordList parent = itemToDelete.Parent as KMKeywordList;
            if (parent == null)
            {
                return 0;
            }
            Keyword complete = new Keyword();
            // The full path is captured before the node is removed. It is then used as the prefix
            // for the store deletion.
            itemToDelete.FillKeyword(complete);

			// Remove it from the KeywordList -> deletes the child nodes as well
            parent.Remove(itemToDelete);

			// Fire up the processor to do the actual work to erase from the database
            int numTotalDeleted = 0;
	        if (m_processor != null)
	        {
                // The return value is the store's count of deleted entries. It is 0 when no
                // processor is set.
                numTotalDeleted = m_processor.DeleteWithPrefix(complete);
	        }
	
			// Fire up the updater
	        if (m_updater != null)
			{
				m_updater.UpdatePersistence(this, false);
			}
	
	        NotifyModified();
            return numTotalDeleted;
		}
		
		/// <summary>
		/// Add a given keyword and father until the grand father.
        /// The count of korgs attached is not updated
		/// </summary>
		/// <param name="keyword"></param>
		public void EditAddKeyword(Keyword keyword)
		{
			// Insert it into the KeywordList - the count is not updated
			AddKeywordNoCount(keyword);
	
			// Fire up the updater
	        if (m_updater != null)
			{
				// Unlike delete and rename, this method raises no OnModified event.
				m_updater.UpdatePersistence(this, false);
			}
		}

		/// <summary>
		/// Change the root naming of the keyword passed in.
		/// </summary>
		/// <param name="oldPrefix"></param>
		/// <param name="newPrefix"></param>
		public int EditRenamePrefix(Keyword oldPrefix, Keyword newPrefix)
		{
			if (oldPrefix == null || oldPrefix.Count == 0)
            {
				return 0;
            }

            // Renaming needs an existing node. If the path is unknown, the method returns 0
            // without touching the store.
            KMKeyword oldKM = Lookup(oldPrefix);
            if (oldKM == null)
            {
                return 0;
            }
	
            //test if the renaming is a simple change
            bool isRootTopicChanged = oldPrefix.CompareTo(newPrefix) == 0;

			// Change the name of the node or do a move merge of the subtrees
            if (isRootTopicChanged)
            {
                oldKM.RenameUpToParent(newPrefix);
            }
            else
            {
                MoveMergeSubtree(oldKM, newPrefix);
            }

            int numTotalRenamed = 0;
	        if (m_processor != null)
	        {
                numTotalRenamed = m_processor.RenamePrefix(oldPrefix, newPrefix);
	        }
	
            // Persistence => resynch only if name is changed -> might point to new counts
            if (m_updater != null)
            {
                // The second argument is true only on the move-merge path. The manager that comes
                // back is used to resync counts, so the updater must return a non-null manager.
                KeywordManager newKeywordManager = m_updater.UpdatePersistence(this, !isRootTopicChanged);
                Resynch(newKeywordManager);
            }
            return numTotalRenamed;
		}
		
		/// <summary>
		/// Synchronize the count only
		/// </summary>
		/// <param name="km"></param>
		public void Resynch(KeywordManager km)
		{
            // km must not be null, because its KeywordList is read straight away.
            KeywordList.SynchWith(km.KeywordList);
		}


        #region implightment iParentHood (rarely used!)
        /// <summary>
        /// This is always null, which makes the manager the root of the parent chain.
        /// </summary>
        public IParentHood Parent
        {
            get { return null; }
        }
        #endregion

        #region xsd
        internal const string TOP_ELEMENT_NAME = "km";
        internal const string XSD_TYPE_NAME = "km";
        /// <summary>
        /// This holds the km type definition on its own, separate from the full LOCAL_SCHEMA below.
        /// </summary>
        internal const string LOCAL_SCHEMA_CORE = "<xs:complexType name='km'><xs:sequence>" +
            "<xs:element name='kl' type='tns:kl' />" +
            "</xs:sequence></xs:complexType>";

        private const string LOCAL_SCHEMA =
            "<xs:schema xmlns:tns='" + NAMESPACE + "' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='" + NAMESPACE + "' elementFormDefault='qualified' attributeFormDefault='unqualified'>" +
                "<xs:complexType name='km'><xs:sequence>" +
                    "<xs:element name='kl' type='tns:kl' />" +
                "</xs:sequence></xs:complexType>" +

                "<xs:complexType name='kl'><xs:sequence>" +
                    "<xs:element minOccurs='0' maxOccurs='unbounded' name='e' type='tns:ke' />" +
                "</xs:sequence></xs:complexType>" +

                "<xs:complexType name='ke'><xs:sequence>" +
                    "<xs:element name='n' type='xs:string' />" +
                    "<xs:element name='c' type='xs:int' />" +
                    "<xs:element minOccurs='0' name='r' type='xs:boolean' />" +
                    "<xs:element minOccurs='0' maxOccurs='1' name='kl' type='tns:kl' />" +
                "</xs:sequence></xs:complexType>" +

                "<xs:element name='km' nillable='true' type='tns:km' />" +

            "</xs:schema>";





        /// <summary>
        /// This static method supplies the schema for XML serialization. It adds the local schema
        /// to the set and names km as the top element.
        /// </summary>
        static public System.Xml.XmlQualifiedName GetSchema(System.Xml.Schema.XmlSchemaSet schemaSet)
        {
            XmlSchema localSchema = XmlSchema.Read(new StringReader(LOCAL_SCHEMA), null);

            schemaSet.XmlResolver = new XmlUrlResolver();
            schemaSet.Add(localSchema);

            return new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
        }
        private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(TOP_ELEMENT_NAME);
            WriteXmlAsEmbedded(writer);
            writer.WriteEndElement();
        }
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            throw new NotImplementedException("IXmlSerializable.GetSchema() is not implemented. Use static GetSchema() instead.");
        }
        private const string KEYWORD_LIST_ELEMENT_NAME = "kl";
        /// <summary>
        /// The reader must be positioned on the km start element. Otherwise an XmlException is
        /// thrown before anything is cleared.
        /// </summary>
        public void ReadXml(XmlReader xmlReader)
        {
            if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME)) throw new XmlException(String.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
            xmlReader.ReadStartElement(TOP_ELEMENT_NAME); // Start element <km>
            ReadXmlAsEmbedded(xmlReader);
            xmlReader.ReadEndElement(); // End element </km>
        }

        internal void WriteXmlAsEmbedded(XmlWriter writer)
        {
            writer.WriteStartElement(KEYWORD_LIST_ELEMENT_NAME);
            m_keywordList.WriteXmlAsEmbedded(writer);
            // A full end element is written so that an empty list still produces an explicit
            // closing tag.
            writer.WriteFullEndElement();
        }
        internal void ReadXmlAsEmbedded(XmlReader xmlReader)
        {
            // The tree is cleared before reading, so the loaded data replaces the current tree
            // instead of merging into it.
            InitializeMembers();

            // Each kl element is read into the same list. Other elements are skipped so that
            // unknown content does not stop the load. The loop ends at the first non-element node,
            // normally the closing km tag.
            while (true)
            {
                if (xmlReader.IsStartElement(KEYWORD_LIST_ELEMENT_NAME))
                {
                    xmlReader.ReadStartElement();
                    m_keywordList.ReadXmlAsEmbedded(xmlReader);
                    xmlReader.ReadEndElement();
                }
                else if (xmlReader.IsStartElement())
                {
                    // unknown element -> skip
                    xmlReader.Skip(); 
                }
                else break;
            }
            
        }
        
        #endregion


        #region xsd Update
        private void InitializeMembers()
        {
            m_keywordList.Clear();
        }

        /// <summary>
        /// Used only to rename a keyword from one root to a different new one.
        /// Move in the structural sense rather than DnDish one : means that only ONE subtree is considered, no range on siblings or other levels
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        private void MoveMergeSubtree(KMKeyword source, Keyword destination)
        {
            // This may create the intermediate nodes of the destination path. It assumes the
            // destination is not empty, because a null result would fail on the next line.
            KMKeyword destNode = AddKeywordNoCount(destination);
            destNode.Required = source.Required;
            // The children move under the destination before the source is detached, so they are
            // not removed along with it.
            source.Childs.MoveItemsTo(destNode.Childs);
            ((KMKeywordList)source.Parent).Remove(source);
        }
        #endregion

	    // These members are persisted
	    private KMKeywordList m_keywordList;
	
	    // These members are not persisted
        private IKeywordProcessor m_processor;
        private IKeywordManagerUpdater m_updater;
        private IKeywordManagerFactory m_factory;
    }

}
