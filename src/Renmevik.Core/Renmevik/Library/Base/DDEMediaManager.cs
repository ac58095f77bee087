using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Renmevik.Library.Base
{
	/// <summary>
	/// This class manages the mapping between the DDEXternalMediaUri and DDEMedia.
	/// And provides serializing/deserializing method for DDEMediaManager.
	/// </summary>
	[Serializable]	
	public abstract class DDEMediaManager
	{
		#region Public Function
		/// <summary>
		/// Clear this DDEMediaManager. The mediaMap will be removed.
		/// </summary>
		public void Clear()
		{
			if (this.m_mediaMap != null)
			{
				this.m_mediaMap.Clear();
			}
		}

		/// <summary>
		/// Compare two DDEMediaManager
		/// </summary>
		/// <param name="other">The other DDEMediaManager to fo the comparison</param>
		/// <returns>Return true if the content of this DDEMediaManager and the other one are identical</returns>
		public bool IsEqualTo(DDEMediaManager other)
		{
			// Check empty :
			if ((m_mediaMap == null || m_mediaMap.Count == 0) ^ (other.m_mediaMap == null || other.m_mediaMap.Count == 0))
			{
				return false;
			}

			// Both empty
			if (m_mediaMap == null || m_mediaMap.Count == 0)
			{
				return true;
			}

			// Check count		
			if (m_mediaMap.Count != other.m_mediaMap.Count)
			{
				return false;
			}

			// Check content (order doesn't matter)
			foreach (var keyValue in m_mediaMap)
			{
				if (!other.m_mediaMap.ContainsKey(keyValue.Key))
				{
					return false;
				}

				// Values are compared with the string == operator, so this is an ordinal content
				// comparison.
				if (keyValue.Value != other.m_mediaMap[keyValue.Key])
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Process all media by passing the transformer function.
		/// </summary>
		/// <param name="transformer">transformer for the uri</param>
		public void ProcessAllMedia(Func<string, string> transformer)
		{
			if (m_mediaMap != null && transformer != null)
			{
				// The keys are copied first because assigning through the indexer while
				// enumerating the key collection would invalidate the enumeration.
				var copiedkeyList = new string[m_mediaMap.Keys.Count];
				m_mediaMap.Keys.CopyTo(copiedkeyList, 0);

				foreach (var mediaKeyVal in copiedkeyList)
				{
					// Only values are changed; keys and the number of entries stay the same. A
					// null returned by the transformer is stored as it is.
					m_mediaMap[mediaKeyVal] = transformer(m_mediaMap[mediaKeyVal]);
				}
			}
		}

		/// <summary>
		/// Perform a deep copy of the current instance to the given target. This method is designed
		/// to operate on an intialised target as opposed to a NULL reference and the <c>References</c> 
		/// of the current instance will be copied to the <c>target</c>. Note that the content of the 
		/// target will be <b>destroyed</b>, so make sure that you're using this method on a 
		/// freshly-allocated instance or on an instance that does not hold any valuable data (e.g. a 
		/// variable that has been cleared).
		/// </summary>
		/// <param name="target">The target to deep copy to.</param>
		/// <exception cref="ArgumentNullException">Raised if <paramref name="target"/> is NULL.</exception>
		public void DeepCopyTo(DDEMediaManager target)
		{
			if (target == null)
			{
				throw new ArgumentNullException();
			}

			if (this.m_mediaMap == null)
			{
				target.m_mediaMap = null;
			}
			else
			{
				if (target.m_mediaMap == null)
				{
					// The map is created by the derived class, so the target keeps its own
					// dictionary type.
					target.m_mediaMap = this.CreateMediaMap();
				}
				else
				{
					// An existing target map is cleared and refilled rather than replaced.
					target.m_mediaMap.Clear();
				}

				foreach (var keyValue in this.m_mediaMap)
				{
					target.m_mediaMap.Add(keyValue.Key, keyValue.Value);
				}
			}

			// Allow derived members to copy themselves
			DerivedDeepCopyTo(target);
		}

		#endregion // Public Function

		#region XML Serialization
		/// <summary>
		/// Deserialize the member from XML.
		/// </summary>
		/// <remarks>
		/// Ex: 
		/// <![CDATA[
		/// <dtp>
		///		<i>
		///			<ddemg>
		///				<k>DDEMediaUri1</k>
		///				<v>DDEMediaUri2</v>
		///			</ddemg>
		///		</i>
		///	</dtp>
		/// }]]>
		/// </remarks>
		/// <param name="xmlReader"></param>		
		public void ReadXml(XmlReader xmlReader)
		{
			if (!xmlReader.IsStartElement(TOP_ELEMENT_NAME))
			{
				throw new XmlException(String.Format("Expected element missing: {0} element expected", TOP_ELEMENT_NAME));
			}

			bool isEmptyElement = xmlReader.IsEmptyElement;
			xmlReader.ReadStartElement(TOP_ELEMENT_NAME);
			if (isEmptyElement)
			{
				return;
			}
			this.ReadXmlAsEmbedded(xmlReader);
			xmlReader.ReadEndElement();
		}

		/// <summary>
		/// Override the XML Schema using the following manual XML.
		/// </summary>
		/// <param name="writer"></param>
		public void WriteXml(XmlWriter writer)
		{
			writer.WriteStartElement(TOP_ELEMENT_NAME);
			WriteXmlAsEmbedded(writer);
			writer.WriteEndElement();
		}

		#endregion

		#region Protected Method
		/// <summary>
        /// Create the dictionary to map the uri to DDEMedia
        /// </summary>
        /// <returns></returns>
        protected abstract IDictionary<string, string> CreateMediaMap();

		/// <summary>
		/// Derived members must implement this method to copy their members to the target.
		/// </summary>
		/// <param name="target"></param>
		protected virtual void DerivedDeepCopyTo(DDEMediaManager target)
        {
        }
		#endregion

		#region Private Methods

		/// <summary>
		/// Serialize the member from XML as embedded element.
		/// </summary>
		/// <param name="writer">xml writer</param>
		internal void WriteXmlAsEmbedded(XmlWriter writer)
		{
			if (this.m_mediaMap != null)
			{
				foreach (var kvpair in m_mediaMap)
				{
					writer.WriteElementString(KEY_ELEMENT_NAME, kvpair.Key);
					// A null value is written as empty text, so after a round trip it comes back
					// as an empty string, not null.
					writer.WriteElementString(URI_VALUE_ELEMENT_NAME, kvpair.Value ?? string.Empty);
				}
			}
		}

		/// <summary>
		/// Deserialize the member from XML as embedded element.
		/// </summary>
		/// <param name="reader">xml reader</param>
		internal void ReadXmlAsEmbedded(XmlReader reader)
		{
			while (true)
			{
				if (reader.IsStartElement(KEY_ELEMENT_NAME))
				{
					string key = reader.ReadElementContentAsString();
					// A "k" counts only when a "v" follows right after it; otherwise the key is
					// dropped.
					if (reader.IsStartElement(URI_VALUE_ELEMENT_NAME))
					{
						string uri = reader.ReadElementContentAsString();
                        if (this.m_mediaMap == null)
                        {
                            // The map is created lazily, so a manager with no pairs in the XML
                            // keeps a null map.
                            this.m_mediaMap = this.CreateMediaMap();
                        }
                        // Add throws on a repeated key, so a duplicate "k" in the XML stops the
                        // read with an exception.
                        m_mediaMap.Add(key, uri);
					}
					else
					{
						// The key without a value has already been consumed; the next element is
						// skipped, or the loop ends at an end tag.
						if (!reader.IsStartElement())
						{
							break;
						}
						reader.Skip();
					}
				}
				else
				{
					if (!reader.IsStartElement())
					{
						break;
					}
					reader.Skip();
				}
			}
		}
		#endregion
		#region Data

		private const string TOP_ELEMENT_NAME = "ddemg";
		private const string KEY_ELEMENT_NAME = "k";
		private const string URI_VALUE_ELEMENT_NAME = "v";
        
		// The mapping between the uri and media
        protected IDictionary<string, string> m_mediaMap;

		#endregion  // Data
	} // DDEMediaManager

	/// <summary>
	/// The default implementation of DDEMediaManager
	/// </summary>
	internal class DDEMediaManagerDefault : DDEMediaManager
	{
        protected override IDictionary<string, string> CreateMediaMap()
        {
            return new Dictionary<string, string>();
        }
	} // DDEMediaManagerDefault
} // Renmevik.Library.Base
