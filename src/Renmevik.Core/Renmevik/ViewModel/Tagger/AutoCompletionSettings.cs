/*
 * Keeps the tagger's auto-completion data: a table of names with timestamps and three lists of
 * stable names, for match, scene and segment. All of it is bindable and XML-serializable.
 * Timestamps are stored as strings in NamesForSerialization, which the XML serializer reads and
 * writes, while Names converts them to and from DateTime on every access. Validate reads Version
 * to bring loaded settings up to the latest version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Renmevik.Common;

namespace Renmevik.ViewModel.Tagger
{
    [Serializable()]
    public class AutoCompletionSettings : BindableObject, IAutoCompletionSettings
    {
        /// <summary>
        /// Backing store for Names, with each timestamp kept as a string in DATETIME_FORMAT so the
        /// dictionary serializes as plain text.
        /// </summary>
        private SerializableDictionary<string,string> m_namesForSerialization;

        private List<string> m_stableNamesForMatch;
        private List<string> m_stableNamesForScene;
        private List<string> m_stableNamesForSegment;

        /// <summary>
        /// New instances start at 1.0, and deserialization replaces this through the Version setter
        /// when the stored data carries a version.
        /// </summary>
        private string m_version = VERSION;
        const string VERSION = "1.0";
        const string LATEST_VERSION = "1.2";
        const string DATETIME_FORMAT = "yyyy-MM-ddTHH:mm:ss.fffffffZ";


        public AutoCompletionSettings()
        {
            m_namesForSerialization = new SerializableDictionary<string, string>();
            m_stableNamesForMatch   = new List<string>();
            m_stableNamesForScene   = new List<string>();
            m_stableNamesForSegment = new List<string>();
        }
        
        /// <summary>
        /// Exposed for the XML serializer; its setter swaps the reference without raising change
        /// notification.
        /// </summary>
        public SerializableDictionary<string, string> NamesForSerialization
        {
            get { return m_namesForSerialization; }
            set
            {
                m_namesForSerialization = value;
            }
        }

        
        /// <summary>
        /// The getter builds a new SortedDictionary on each call, so edits to the returned copy are
        /// lost unless it is assigned back. It returns null when the backing dictionary is null.
        /// ParseExact throws FormatException if any stored string does not match DATETIME_FORMAT.
        /// </summary>
        [XmlIgnore()]
        public SortedDictionary<string, DateTime> Names
        {
            get 
            {  
                SortedDictionary<string,DateTime> ret = null;
                if( m_namesForSerialization != null )
                    ret =  new SortedDictionary<string, DateTime>( m_namesForSerialization.ToDictionary(x => x.Key, x => DateTime.ParseExact(x.Value, DATETIME_FORMAT, null, System.Globalization.DateTimeStyles.AdjustToUniversal)) );
                
                return ret;
            }
            set 
            {
                // A null value keeps the current names but still raises PropertyChanged.
                if( value != null )
                    m_namesForSerialization =  new SerializableDictionary<string, string>(value.ToDictionary(x => x.Key, x => x.Value.ToString(DATETIME_FORMAT)));
                
                RaisePropertyChanged("Names");
            }
        }

        /// <summary>
        /// The setter replaces the list and notifies, but items added to or removed from the
        /// returned list change it in place without notification; the scene and segment lists
        /// behave the same.
        /// </summary>
        public List<string> StableNamesForMatch
        {
            get
            {
                    return m_stableNamesForMatch;
            }
            set
            {
                m_stableNamesForMatch = value;
                RaisePropertyChanged("StableNamesForMatch");
            }
        }

        public List<string> StableNamesForScene
        {
            get
            {
                    return m_stableNamesForScene;
            }
            set
            {
                m_stableNamesForScene = value;
                RaisePropertyChanged("StableNamesForScene");
            }
        }

        public List<string> StableNamesForSegment
        {
            get
            {
                    return m_stableNamesForSegment;
            }
            set
            {
                m_stableNamesForSegment = value;
                RaisePropertyChanged("StableNamesForSegment");
            }
        }

        #region IVersionableSettings
		/// <summary>
		/// Traced: 1.0 clears the names and the match and segment lists but keeps the scene list,
		/// and ends at 1.2. A version of 1.1 clears nothing and becomes 1.2, and any other version,
		/// higher ones included, also ends as 1.2. new Version throws if Version is null or not a
		/// valid version string.
		/// </summary>
		public void Validate()
		{
			Version latestVersion = new Version(LATEST_VERSION);
			Version settingsVersion = new Version(this.Version);
			if (settingsVersion < latestVersion)
			{
				if (settingsVersion == new Version(VERSION))
				{
					// The fields are assigned directly, so no PropertyChanged is raised for the
					// cleared collections.
					m_namesForSerialization    = new SerializableDictionary<string, string>();
                    m_stableNamesForMatch   = new List<string>();
                    m_stableNamesForSegment = new List<string>();
				}
			}
            this.Version = LATEST_VERSION; // we just upgraded the file to the latest
		}

        public string Version 
        {
            get
            {
                return m_version;
            }

            set
            {
                m_version = value;
            }
        }
		#endregion

        #region ISerializable Members

        /// <summary>
        /// Throws NotSupportedException on every call.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            throw new NotSupportedException();
        }


        #endregion
    }
}
