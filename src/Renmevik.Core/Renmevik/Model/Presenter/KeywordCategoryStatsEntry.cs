/*
 * Tracks, for one keyword category, which sectors carry each value of that category. Each value
 * maps to a KeywordValueStatsEntry holding its own sector set, and the category's SectorCount is
 * the sum of the per-value counts, so a sector tagged with two values of the same category counts
 * twice. AddKeyword and RemoveKeyword keep both levels in step and return the value entry only
 * when it is created or dropped, so a caller can mirror entries in a flat map.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Model.Presenter
{
    public class KeywordCategoryStatsEntry
    {
        string                                  m_categoryId;
        string                                  m_name;
        Dictionary<string, KeywordValueStatsEntry>  m_valueMap;
        int                                     m_sectorCount;
        /// <summary>
        /// Joins keyword path parts in category ids and value ids; KeywordStats splits ids on this
        /// same string.
        /// </summary>
        internal const string                   SEPARATOR = "@$#@";

        public KeywordCategoryStatsEntry(string categoryId, string name)
        {
            m_categoryId    = categoryId;
            m_name          = name;
            m_valueMap      = new Dictionary<string, KeywordValueStatsEntry>();
        }

        public string Id
        {
            get { return m_categoryId; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public Dictionary<string, KeywordValueStatsEntry> ValueMap
        {
            get { return m_valueMap; }
        }

        public int SectorCount
        {
            get { return m_sectorCount; }
        }

        /// <summary>Adds a keyword to the current category</summary>
        /// <returns>The keyword value sats entry which is created if a new entry is created, null otherwise</returns>
        public KeywordValueStatsEntry AddKeyword(string value, IPresenterItemSector sector)
        {
            KeywordValueStatsEntry entry;
            KeywordValueStatsEntry result   = null;
            if (!m_valueMap.TryGetValue(value, out entry))
            {
                entry = new KeywordValueStatsEntry(m_categoryId, value);
                m_valueMap.Add(value, entry);
                result  = entry;
            }
            // The count rises only when this value had not yet recorded the sector. Example:
            // AddKeyword("red", s1) returns the new entry and SectorCount becomes 1; a second
            // identical call returns null and leaves the count at 1.
            if (entry.AddSector(sector))
                m_sectorCount++;
            return result;
        }

        /// <summary>Removes a keyword from the current category</summary>
        /// <returns>The keyword value sats entry which is removed if an entry is removed, null otherwise</returns>
        public KeywordValueStatsEntry RemoveKeyword(string value, IPresenterItemSector sector)
        {
            KeywordValueStatsEntry entry;
            KeywordValueStatsEntry result   = null;
            if (m_valueMap.TryGetValue(value, out entry))
            {
                // The count falls only if the value held the sector, and the entry is removed and
                // returned once its last sector is gone, e.g. removing the only sector of "red"
                // returns that entry and deletes it from ValueMap.
                if (entry.RemoveSector(sector))
                {
                    m_sectorCount--;
                    if (entry.SectorCount == 0)
                    {
                        m_valueMap.Remove(value);
                        result  = entry;
                    }

                    // sanity check
                    if ((m_sectorCount == 0 && m_valueMap.Count != 0) ||
                        (m_sectorCount != 0 && m_valueMap.Count == 0))
                    {
                        try
                        {
                            throw new Exception(string.Format("KeywordCategoryStatsEntry[{0}].RemoveKeyword({1}) INVALID STATE m_sectorCount={2} m_valueMap.Count={3}", m_categoryId, value, m_sectorCount, m_valueMap.Count));
                        }
                        catch (Exception exc)
                        {}
                    }
                }
            }
            else
            {
                try
                {
                    throw new Exception(string.Format("KeywordCategoryStatsEntry[{0}].RemoveKeyword({1}) value not found", m_categoryId, value));
                }
                catch (Exception exc)
                {}
            }
            return result;
        }
    }
}
