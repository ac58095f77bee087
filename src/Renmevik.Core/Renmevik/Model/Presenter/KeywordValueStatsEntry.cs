/*
 * Holds the set of sectors tagged with one keyword value inside a category. The dictionary serves
 * as a set whose stored values are always 1, SectorCount tracks its size, and Id is the combined
 * category-plus-value key built by KeywordStats.CreateKeywordValueStatsEntryId.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Model.Presenter
{
    public class KeywordValueStatsEntry
    {
        string                                  m_categoryId;
        string                                  m_value;
        string                                  m_keyword;
        Dictionary<IPresenterItemSector, int>   m_sectorMap;    //< a dummy map to access the sector easily
        int                                     m_sectorCount;
        
        public KeywordValueStatsEntry(string categoryId, string value)
        {
            m_categoryId    = categoryId;
            m_value         = value;
            // Example: category "a" with value "c" gives "a" + SEPARATOR + "c"; an empty category
            // gives just "c".
            m_keyword       = KeywordStats.CreateKeywordValueStatsEntryId(categoryId, value);
            m_sectorMap     = new Dictionary<IPresenterItemSector, int>();
            m_sectorCount   = 0;
        }
                
        public string Id
        {
            get { return m_keyword; }
        }

        public string Name
        {
            get { return m_value; }
        }

        public Dictionary<IPresenterItemSector, int> SectorMap
        {
            get { return m_sectorMap; }
        }

        public int SectorCount
        {
            get { return m_sectorCount; }
        }

        /// <summary>Adds a sectrot to the value stats</summary>
        public bool AddSector(IPresenterItemSector sector)
        {
            // Returns true only when the sector is new, which is the signal
            // KeywordCategoryStatsEntry uses to raise its own count.
            if (!m_sectorMap.ContainsKey(sector))
            {
                m_sectorMap.Add(sector, 1);
                m_sectorCount++;
                return true;
            }
            else
                return false;
        }

        /// <summary>Removes a sector from the current stats</summary>
        public bool RemoveSector(IPresenterItemSector sector)
        {
            // Returns false and changes nothing when the sector is absent, so callers decrement
            // their counts only on true.
            if (m_sectorMap.ContainsKey(sector))
            {
                m_sectorMap.Remove(sector);
                m_sectorCount--;
                return true;
            }
            else
            {
                try
                {
                    throw new Exception("KeywordValueStatsEntry.RemoveSector sector not in map");
                }
                catch (Exception exc)
                {}
                return false;	
            }
        }
    }
}
