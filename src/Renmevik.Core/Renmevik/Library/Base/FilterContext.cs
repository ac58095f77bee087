#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

#endregion

namespace Renmevik.Library.Base
{
	/// <summary>
	/// A context keeps an ordered list of filters. Every public mutator drops null filters and
	/// filters without HasFilter, then raises PropertyChanged for HasFilter and FormattedFilter.
	/// The XML and binary readers add filters directly and raise no notification.
	/// </summary>
	[DataContract]
	public class FilterContext : INotifyPropertyChanged, IEquatable<FilterContext>, IDeepCloneable
	{
		#region Member variables

        /// <summary>
        /// Separator between multiple filter.
        /// </summary>
        private const string QUERY_SEPARATOR = " + ";

		private const string TOP_ELEMENT_NAME = "FCxt";

		internal const string XSD_TYPE_NAME = "FCxt";

		private const string FILTER_ITEM_ELEMENT_NAME = "i";

		private const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";

		private const string LOCAL_SCHEMA = "<xs:schema xmlns:tns='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace='http://schema.renmevik.com/2007/10/DCPLibraryCoreBase' elementFormDefault='qualified' attributeFormDefault='unqualified'><xs:complexType name='FCxt'><xs:sequence><xs:choice minOccurs='0' maxOccurs ='unbounded'><xs:element name='KwFlt' nillable='true' type='tns:KwFlt' /><xs:element name='StrFtr' nillable='true' type='tns:StrFtr' /><xs:choice></xs:sequence></xs:complexType><xs:element name='FCxt' nillable='true' type='tns:FCxt' /></xs:schema>";

		#endregion Member variables

		#region OnDeserializing

		/// <summary>
		/// Creates the list before any data members are read, so the FilterList setter can Clear it
		/// without depending on the constructor.
		/// </summary>
		[OnDeserializing]
        public void Deserializing(StreamingContext sc)
		{
            m_filterList = new List<IFilter>();
		}

		#endregion OnDeserializing

		#region Constructors

		public FilterContext()
		{
            m_filterList = new List<IFilter>();
        }

		#endregion Constructors

		#region Public properties

		/// <summary>
		/// This internal property is the data contract member. Its setter replaces the contents in
		/// place, drops null and empty filters, and notifies listeners.
		/// </summary>
		[DataMember]
        internal List<IFilter> FilterList
		{
			get
			{
				return m_filterList;
			}
            set
			{
                m_filterList.Clear();
                AddFilterList(value);
				NotifyNewFilterList();
			}
        }

        private void NotifyNewFilterList()
        {
            RaisePropertyChanged("HasFilter");
            RaisePropertyChanged("FormattedFilter");
        }

		/// <summary>
		/// false if the RefinementContext does not hold any filter 
		/// (context is empty)
		/// </summary>
		public bool HasFilter
		{
			// False for an empty list and for a list holding only null or empty filters.
			get
			{
                foreach (IFilter filter in m_filterList)
				{
					if (filter != null && filter.HasFilter)
					{
						return true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// The formatted filter is the combination of all
        /// filters' formatted filter.
		/// </summary>
		public string FormattedFilter
		{
			get
			{
				string ret = string.Empty;
                // Only non-null filters with HasFilter contribute, so no doubled separators
                // appear. For example, filters formatted as "x", an empty one, and "y" give "x +
                // y". An empty context gives an empty string.
                foreach (IFilter filter in m_filterList)
                {
                    if (filter != null && filter.HasFilter)
                    {
                        if (ret.Length > 0)
                        {
                            ret += QUERY_SEPARATOR;
                        }
                        ret += filter.FormattedFilterValue;
                    }
                }

				return ret;
			}
		}

		#endregion

		#region Public Methods
        
        public void ClearAllFilter()
        {
            m_filterList.Clear();

            NotifyNewFilterList();
        }

        /// <summary>
        /// Clears all existing IFilter of the Context then add the new 
        /// IFilter.
        /// </summary>
        /// <param name="newFilter"></param>
        public void ReplaceAllFilter(IFilter newFilter)
        {
            ClearAllFilter_AddNewFilter(newFilter);

        }

        /// <summary>
        /// Clears all existing IFilter of the Context then add all the 
        /// IFilter in the IEnumerable.
        /// </summary>
        /// <param name="newFilterList"></param>
        public void ReplaceAllFilter(IEnumerable<IFilter> newFilterList)
        {
            ClearAllFilter_AddNewFilter(newFilterList);
        }

        /// <summary>
        /// Clears all existing KeywordFilter of the Context then add the new
        /// KeywordFilter.
        /// </summary>
        /// <param name="newFilter"></param>
        public void ReplaceAllKeywordFilter(KeywordFilter newFilter)
        {
            ClearFilterType_AddNewFilter(typeof(KeywordFilter), newFilter);
        }

        /// <summary>
        /// Clears all existing KeywordFilter of the Context then add all the
        /// KeywordFilter in the IEnumerable.
        /// </summary>
        /// <param name="newKeywordFilterList"></param>
        public void ReplaceAllKeywordFilter(
            IEnumerable<KeywordFilter> newKeywordFilterList)
        {
            // newKeywordFilterList must not be null, because foreach throws on null. Null or empty
            // elements are copied here and dropped later by AddFilterList.
            List<IFilter> refFilterList = new List<IFilter>();

            foreach (KeywordFilter filter in newKeywordFilterList)
            {
                refFilterList.Add(filter);
            }

            ClearFilterType_AddNewFilter(typeof(KeywordFilter), refFilterList);
        }

        /// <summary>
		/// When a client changes some values based on udpates or from user input,
		/// it must use this mechanism to request for a refresh because 
		/// all queries of all their active views might be obsolete.
		/// 
		/// The client implementing the query does not know which client will
		/// get this message, and the client raising this event does not know
		/// the client(s) which is (are) listening.
		/// </summary>
		public event ClientRefreshRequestHandler ClientRefreshRequested;

		/// <summary>
		/// Send a message back to the client who registered for this event.
		/// </summary>
		/// <param name="sender"></param>
		public void RequestClientRefresh(object sender)
		{
			// The caller's sender is passed on, not this context.
			if (ClientRefreshRequested != null)
			{
				ClientRefreshRequested(sender);
			}
		}

		/// <summary>
		/// Check if the context has at least one StringFilter
        /// of the given source.
        /// </summary>
        /// <param name="filterSource"></param>
		/// <returns></returns>
        public bool HasStringFilterSource(
            IFilter.FilterSourceFlags filterSource)
		{
            return HasFilterType(typeof(StringFilter), filterSource);
		}

		/// <summary>
		/// Check if the context has at least one KeywordFilter
        /// of the given source.
        /// </summary>
        /// <param name="filterSource"></param>
		/// <returns></returns>
        public bool HasKeywordFilterSource(
            IFilter.FilterSourceFlags filterSource)
		{
			return HasFilterType(typeof(KeywordFilter), filterSource);
		}

        /// <summary>
        /// Return the list of all IFilter in the filter collection.
        /// </summary>
        /// <returns>Empty if no filter.</returns>
        public IList<IFilter> GetAllFilterList()
        {
            // Returns a copy of the list, so callers cannot change the context behind the
            // notifications. The filter instances themselves are shared.
            return new List<IFilter>(m_filterList);
        }

        /// <summary>
        /// Return the list of all StringFilter in the filter collection.
        /// </summary>
        /// <returns>Empty if no filter.</returns>
        public IList<StringFilter> GetAllStringFilterList()
        {
            List<StringFilter> filterlist = new List<StringFilter>();
            foreach (IFilter filter in m_filterList)
            {
                // Only filters with HasFilter are returned, and they are the same instances the
                // context holds.
                if (filter is StringFilter &&
                    filter.HasFilter)
                {
                    filterlist.Add((filter as StringFilter));
                }
            }

            return filterlist;
        }

        /// <summary>
        /// Return the list of all KeywordFilter in the filter collection.
        /// </summary>
        /// <returns>Empty if no filter.</returns>
        public IList<KeywordFilter> GetAllKeywordFilterList()
        {
            List<KeywordFilter> filterlist = new List<KeywordFilter>();
            foreach (IFilter filter in m_filterList)
            {
                if (filter is KeywordFilter &&
                    filter.HasFilter)
                {
                    filterlist.Add((filter as KeywordFilter));
                }
            }

            return filterlist;
        }

        /// <summary>
        /// Return the first StringFilter of the requested filter source or
        /// null.
        /// </summary>
        /// <param name="filterSource"></param>
        /// <returns>Null if no filter of the given filter source
        /// has been found.</returns>
        public StringFilter GetStringFilter(
            IFilter.FilterSourceFlags filterSource)
        {
            IList<StringFilter> filterlist =
                GetStringFilterList(filterSource);
            if (filterlist.Count > 0)
            {
                return filterlist[0];
            }

            return null;
        }

        /// <summary>
        /// Return the first KeywordFilter of the requested filter source or
        /// null.
        /// </summary>
        /// <param name="filterSource"></param>
        /// <returns>Null if no filter of the given filter source
        /// has been found.</returns>
        public KeywordFilter GetKeywordFilter(
            IFilter.FilterSourceFlags filterSource)
        {
            IList<KeywordFilter> filterlist =
                GetKeywordFilterList(filterSource);
            if (filterlist.Count > 0)
            {
                return filterlist[0];
            }

            return null;
        }

        /// <summary>
        /// Return the formatted filter of all filter in the filter context,
        /// concatenated with the multiple filter query separator.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return FormattedFilter;
        }

		#endregion

		#region IDeepCloneable Members

		/// <summary>
		/// Replaces the target's list outright. Null entries are skipped, but empty filters are
		/// still cloned. Listeners of the target are not notified.
		/// </summary>
		public void DeepCopyTo(FilterContext target)
		{
			if (target == null)
			{
				throw new NullReferenceException("DeepCopyTo(FilterContext)");
			}

			target.m_filterList = new List<IFilter>();

			foreach (IFilter ref1 in m_filterList)
			{
				if (ref1 != null)
				{
					target.m_filterList.Add(
						(ref1.DeepClone() as IFilter));
				}
			}
		}

		#endregion IDeepCloneable Members

        private void ClearAllFilter_AddNewFilter(
            IEnumerable<IFilter> newFilterList)
        {
            m_filterList.Clear();
            AddFilterList(newFilterList);
            NotifyNewFilterList();
        }

        /// <summary>
        /// Removes only filters of exactly this type and keeps all others. The new filter is
        /// appended at the end, so its position in the list and in FormattedFilter can change.
        /// Listeners are notified even when nothing changed.
        /// </summary>
        private void ClearFilterType_AddNewFilter(
            Type filtertype, IFilter newFilter)
        {
            RemoveFilter(filtertype);

            if (newFilter != null && newFilter.HasFilter)
            {
                m_filterList.Add(newFilter);
            }

            NotifyNewFilterList();
        }

        private void ClearAllFilter_AddNewFilter(
            IFilter newFilter)
        {
            m_filterList.Clear();

            if (newFilter != null && newFilter.HasFilter)
            {
                m_filterList.Add(newFilter);
            }

            NotifyNewFilterList();
        }

        private void ClearFilterType_AddNewFilter(
            Type filtertype, IEnumerable<IFilter> newFilterList)
        {
            RemoveFilter(filtertype);

            AddFilterList(newFilterList);

            NotifyNewFilterList();
        }

        private bool HasFilterType(Type filtertype)
        {
            foreach (IFilter filter in m_filterList)
            {
                if (filter != null && filter.GetType() == filtertype)
                {
                    if (filter.HasFilter)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool HasFilterType(
            Type filtertype, IFilter.FilterSourceFlags filterSource)
        {
            foreach (IFilter filter in m_filterList)
            {
                // GetType() equality means only the exact type matches; a subclass of the
                // requested type is not counted.
                if (filter != null && filter.GetType() == filtertype)
                {
                    // A filter matches only if it carries every requested flag. For example, a
                    // filter with Document|Segment (6) matches a request for Document (2), because
                    // 6 & 2 == 2. A filter with only Document (2) does not match a request for
                    // Document|Segment, because 2 & 6 == 2, not 6.
                    if ((filter.FilterSource & filterSource) == filterSource)
                    {
                        if (filter.HasFilter)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private void RemoveFilter(Type filtertype)
        {
            // Iterates backwards so that RemoveAt does not shift entries that have not been
            // visited yet. Null entries are kept.
            for (int position = m_filterList.Count - 1;
                position >= 0;
                position--)
            {
                if (m_filterList[position] != null &&
                    m_filterList[position].GetType() == filtertype)
                {
                    m_filterList.RemoveAt(position);
                }
            }
        }

        private void AddFilterList(IEnumerable<IFilter> filterList)
        {
            foreach (IFilter filter in filterList)
            {
                if (filter != null && filter.HasFilter)
                {
                    m_filterList.Add(filter);
                }
            }
        }

        private IList<StringFilter> GetStringFilterList(
            IFilter.FilterSourceFlags filterSource)
        {
            List<StringFilter> filterlist = new List<StringFilter>();
            foreach (IFilter filter in m_filterList)
            {
                if (filter is StringFilter &&
                    ((filter.FilterSource & filterSource) == filterSource) &&
                    filter.HasFilter)
                {
                    filterlist.Add(filter as StringFilter);
                }
            }

            return filterlist;
        }

        private IList<KeywordFilter> GetKeywordFilterList(
            IFilter.FilterSourceFlags filterSource)
        {
            List<KeywordFilter> filterlist = new List<KeywordFilter>();
            foreach (IFilter filter in m_filterList)
            {
                if (filter is KeywordFilter &&
                    ((filter.FilterSource & filterSource) == filterSource) &&
                    filter.HasFilter)
                {
                    filterlist.Add(filter as KeywordFilter);
                }
            }

            return filterlist;
        }

		#region IDeepCloneable Members

		public object DeepClone()
		{
			// The clone starts with no PropertyChanged or ClientRefreshRequested subscribers.
			FilterContext cloneCtxt = new FilterContext();

			DeepCopyTo(cloneCtxt);

			return cloneCtxt;
		}

		#endregion IDeepCloneable Members

		#region IEquatable<FilterContext> Members

		/// <summary>
		/// Filters are compared in any order, and each filter in the other context can be matched
		/// only once. For example, [A, A, B] against [A, B, B]: the counts are equal and the first
		/// A takes the other's A, but the second A finds only B and B left, so the result is false.
		/// Event subscribers are not compared.
		/// </summary>
		public bool Equals(FilterContext other)
		{
			if (other != null)
			{
				if (m_filterList == null && other.m_filterList == null)
				{
					return true;
				}
				else if (m_filterList == null || other.m_filterList == null)
				{
					return false;
				}
				else
				{
					if (m_filterList.Count != other.m_filterList.Count)
					{
						return false;
					}

					List<IFilter> tmpFilterList =
						new List<IFilter>();
					tmpFilterList.AddRange(other.m_filterList);

					foreach (IFilter filter in m_filterList)
					{
						bool found = false;
						for (int position = 0;
							position < tmpFilterList.Count;
							position++)
						{
							if (filter.Equals(tmpFilterList[position]))
							{
								tmpFilterList.RemoveAt(position);
								found = true;
								break;
							}
						}

						if (!found)
						{
							return false;
						}
					}

					return true;
				}
			}

			// Different object - no Filters to check if it is signifcantly
			// different from
			// the current filter
			return false;
		}

		#endregion IEquatable<FilterContext> Members

		#region INotifyPropertyChanged Members

		/// <summary>
		/// Member to keep track of the PropertyChanged event handler.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Notifies the users of this class that a property has changed.
		/// </summary>
		/// <param name="propertyName">The name of the property.</param>
		protected void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this,
					new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion INotifyPropertyChanged Members

		#region IXmlSerializable Members

		/// <summary>
		/// Any exception while reading leaves the context empty and is rethrown. No
		/// PropertyChanged is raised, whether the read succeeds or fails.
		/// </summary>
		public void ReadXml(XmlReader xmlReader)
		{
			try
			{
				// check element name
				if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
				{
					throw new XmlException(
						string.Format(
							"Expected element ({0}) missing for FilterContext deserialization",
							TOP_ELEMENT_NAME));
				}

				// read element and then first child element start tag
				// eg. <FCxt><StrFtr><i ...
				xmlReader.ReadStartElement();

				// read and deserialized all filters, based on the type as saved
				// in the xml elements
				ReadXmlAsEmbedded(xmlReader);
				// read to the start of next element
				// eg: </FCxt'>
				// so that the next element can be deserialized as expected
				xmlReader.ReadEndElement();
			}
			catch (Exception)
			{
				m_filterList = new List<IFilter>();
				throw;
			}
		}

		/// <summary>
		/// Unlike the public mutators, this adds every filter it reads, even one without HasFilter.
		/// </summary>
		internal void ReadXmlAsEmbedded(XmlReader xmlReader)
		{
            // an empty filter context is the same as a filter context with no
            // filter - must empty the list of filters in case the filter
            // context already has a value, so that when the read value is
            // empty, the filter context is effectively empty,
            // without the previous filter values
            if (m_filterList != null)
            {
                m_filterList.Clear();
            }
            else
            {
                m_filterList = new List<IFilter>();
            }

			// Runs while the next element is a known filter element. Each filter's ReadXml
			// consumes its own element, which moves the reader forward. The first other element or
			// end tag stops the loop and is left for the caller.
			for (IFilter filter = CreateFilter(xmlReader);
				filter != null;
				filter = CreateFilter(xmlReader))
			{
				filter.ReadXml(xmlReader);
                m_filterList.Add(filter);
			}
		}
        
        private static IFilter CreateFilter(XmlReader xmlReader)
        {
            // The filter class is chosen by element name only. Renaming an element breaks reading
            // of previously stored XML.
            if (xmlReader.IsStartElement("StrFtr"))
            {
                return new StringFilter();
            }
            if (xmlReader.IsStartElement(KeywordFilter.TOP_ELEMENT_NAME))
            {
                return new KeywordFilter();
            }

            return null;
        }

		public void WriteXml(XmlWriter writer)
		{
			// either the object is serialized independendly (top element)
			// or as part of another element (embedded_element)
			writer.WriteStartElement(TOP_ELEMENT_NAME);
			
			WriteXmlAsEmbedded(writer);
			
			// A full end tag is written even when there are no filters. ReadXml calls
			// ReadStartElement and then ReadEndElement, so it needs an explicit end element rather
			// than a self-closing one.
			writer.WriteFullEndElement();
		}

		internal void WriteXmlAsEmbedded(XmlWriter writer)
		{
            foreach (IFilter filter in m_filterList)
            {
                filter.WriteXml(writer);
            }
		}
		
		#endregion

		#region Binary Serialization

        /// <summary>
        /// Binary layout: this version byte, then one byte holding the filter count, then for each
        /// filter its type identifier byte followed by its own payload.
        /// </summary>
        private const byte FILTER_CONTEXT_BINARY_VERSION = 1;

        /// <param name="writer"></param>
        public void SerializeBinaryTo(BinaryWriter writer)
        {
            // SERIALIZATION PART BEGINS HERE
            writer.Write(FILTER_CONTEXT_BINARY_VERSION);

            // count
            writer.Write((byte)m_filterList.Count);
            // The count is written as a single byte, so the binary form can record at most 255
            // filters. Each type identifier is written ahead of its payload so that
            // DeserializeBinaryFrom can create the matching class before reading it.
            foreach (IFilter filter in m_filterList)
            {
                // Serialize the class type
                writer.Write(filter.BinaryTypeIdentifier);

                filter.SerializeBinaryTo(writer);
            }
            // SERIALIZATION PART ENDS HERE
        }

        /// <summary>
        /// Reads the layout written by SerializeBinaryTo. The version byte is passed to every
        /// filter so that filter payloads can vary with it. No PropertyChanged is raised.
        /// </summary>
        public void DeserializeBinaryFrom(BinaryReader reader)
        {
            byte version = reader.ReadByte();
            m_filterList.Clear();

            byte elementcount = reader.ReadByte();
            for (byte position = 0;
                position < elementcount;
                position++)
            {
                IFilter filter = CreateFilter(reader);
                if (filter != null)
                {
                    filter.DeserializeBinaryFrom(reader, version);

                    m_filterList.Add(filter);
                }
            }
        }

        private static IFilter CreateFilter(BinaryReader binaryReader)
        {
            byte filterType = binaryReader.ReadByte();
            // Identifier 1 must match what StringFilter writes as its BinaryTypeIdentifier.
            // KeywordFilter uses its own constant (2). Stored data depends on both values.
            if (filterType == 1)
            {
                return new StringFilter();
            }

            if (filterType == KeywordFilter.BINARY_TYPE_IDENTIFIER)
            {
                return new KeywordFilter();
            }


            return null;
        }
		#endregion
		
		#region XmlDocument / Node implementation

        private static readonly XmlQualifiedName QUALIFIED_NAME =
            new XmlQualifiedName(TOP_ELEMENT_NAME, NAMESPACE);
		#endregion
		
        #region Other Members

		/// <summary>
		/// A list of all refinement elements that are currently set in this
        /// context.
		/// </summary>
		private List<IFilter> m_filterList;

		#endregion Other Members
	}
}
