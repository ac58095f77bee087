using System;
using System.Collections.Generic;

using Renmevik.Library.Base;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// Keyword stats are based on sectors. They are capable to keep total information on the sector count and 
    /// which percentage of sectors match a certain criterium.
    /// </summary>
    /// <remarks>
    /// The most common use case is the creation of a document or presenter item.
    /// First, we must add all entries into the keyword stats, than we can perform a large series of statistics queries on that
    /// information.
    /// </remarks>
    public class KeywordStats
    {
        //* Content-based maps
        Dictionary<string, KeywordCategoryStatsEntry>   m_categoryMap;
        /// <summary>
        /// Every value entry of every category, keyed by the joined value id, for lookup without
        /// going through the category first.
        /// </summary>
        Dictionary<string, KeywordValueStatsEntry>      m_flatValueMap;
        /// <summary>
        /// The set of sectors counted; the int values are unused.
        /// </summary>
        Dictionary<IPresenterItemSector, int>           m_flatSectorMap;

        //* Utility maps
        Dictionary<IPresenterItemSector, KeywordList>   m_flatSectorKeywordListMap; // for removal purpose
        /// <summary>
        /// Color tag and keyword copies are saved at add time so removal undoes exactly what was
        /// added, even if the sector has changed since.
        /// </summary>
        Dictionary<IPresenterItemSector, ColorTag>      m_flatSectorColorTagMap;    // for removal purpose
        
        //* Color tag statistics
        Dictionary<ColorTag, int>               m_colorTagMap;

        //* Sector count
        int                                     m_sectorCount;

        /// <summary>
        /// All maps start empty and the sector count starts at zero.
        /// </summary>
        public KeywordStats()
        {
            m_categoryMap               = new Dictionary<string, KeywordCategoryStatsEntry>();
            m_flatValueMap              = new Dictionary<string, KeywordValueStatsEntry>();
            m_flatSectorMap             = new Dictionary<IPresenterItemSector, int>();
            m_flatSectorKeywordListMap  = new Dictionary<IPresenterItemSector, KeywordList>();
            m_flatSectorColorTagMap     = new Dictionary<IPresenterItemSector, ColorTag>();
            m_colorTagMap               = new Dictionary<ColorTag, int>();
        }

        public Dictionary<string, KeywordCategoryStatsEntry> CategoryMap
        {
            get { return m_categoryMap; }
        }

        public Dictionary<string, KeywordValueStatsEntry> FlatValueMap
        {
            get { return m_flatValueMap; }
        }

        public Dictionary<IPresenterItemSector, int> FlatSectorMap
        {
            get { return m_flatSectorMap; }
        }

        /// <summary>Returns the number of sector included in the reference presenter item, e.g. 90% segment for a match</summary>
        public int SectorCount
        {
            get { return m_sectorCount; }
        }

        public Dictionary<ColorTag, int> ColorTagMap
        {
            get { return m_colorTagMap; }
        }

        #region Keyword collection methods
        /// <summary>Fills in the stats with presenter item doucment content</summary>
        public void AddDocument(IPresenterItemDocument document)
        {
            // Children that are not sections are skipped.
            for (int i = 0; i < document.GetChildCount(); i++)
            {
                IPresenterItemSection section   = document.GetChild(i) as IPresenterItemSection;
                if (section != null)
                    AddSection(section);
            }
        }
        
        /// <summary>Fills in the stats with presenter item section content</summary>
        public void AddSection(IPresenterItemSection section)
        {
            // Children that are not sectors are skipped.
            for (int i = 0; i < section.GetChildCount(); i++)
            {
                IPresenterItemSector sector = section.GetChild(i) as IPresenterItemSector;
                if (sector != null)
                    AddSector(sector);
            }
        }

        /// <summary>Updates a keyword stats with sector content</summary>
        public void UpdateSector(IPresenterItemSector sector)
        {
            // Remove comes first because AddSector ignores sectors it already holds; the remove
            // also needs the saved snapshot to undo the old state.
            RemoveSector(sector);
            AddSector(sector);
        }
        
        /// <summary>Updates a keyword stats with sector content</summary>
        public void AddSector(IPresenterItemSector sector)
        {
            // A repeated add is ignored, so each sector is counted once.
            if (m_flatSectorMap.ContainsKey(sector))
                return;

            //* Add sector map
            m_flatSectorMap.Add(sector, 0);
            m_sectorCount++;

            //* Add color tag (for segments only)
            IPresenterItemSegment segment = sector as IPresenterItemSegment;
            if (segment != null)
            {
                // Each color, ColorUndefined included, is counted in its own bucket.
                ColorTag colorTag   = segment.Color;
                if (m_colorTagMap.ContainsKey(colorTag))
                    m_colorTagMap[colorTag]++;
                else
                    m_colorTagMap.Add(colorTag, 1);
                // utity map
                m_flatSectorColorTagMap.Add(sector, colorTag);
            }
            
            //* Add keyword stats
            if (!sector.IsKeywordListNull)
            {
                // create and fill-in utility map
                var keywordList = new KeywordList();
                // A deep copy is kept so later edits to the sector's list do not change what
                // RemoveSector takes out.
                sector.KeywordList.DeepCopyTo(keywordList);
                m_flatSectorKeywordListMap.Add(sector, keywordList);

                // iterate on each keyword
                foreach (Keyword keyword in keywordList)
                {
                    // Ignore unclassified keywords
                    if (keyword.Count <  1)
                        continue;

                    // For keyword A, B, C: category id is A and B joined by the separator,
                    // category name is B, value is C, and the value id is the category id, the
                    // separator and C.
                    string vsek, categoryId, categoryName, value;
                    
                    // create the required keys
                    GetKeywordComponents(keyword, out vsek, out categoryId, out categoryName, out value);
                    
                    // findOrCreate required category
                    KeywordCategoryStatsEntry cse;
                    if (!m_categoryMap.TryGetValue(categoryId, out cse))
                    {
                        cse = new KeywordCategoryStatsEntry(categoryId, categoryName);
                        m_categoryMap.Add(categoryId, cse);
                    }
                    
                    // add the value to the category
                    KeywordValueStatsEntry kvse = cse.AddKeyword(value, sector);
                    // if created add to the flat map as well
                    if (kvse != null)
                        m_flatValueMap.Add(kvse.Id, kvse);
                }
            }
        }

        /// <summary>Removes a sector from the stats</summary>
        public void RemoveSector(IPresenterItemSector sector)
        {
            // Removing an unknown sector does nothing; the local throw only flags it in a
            // debugger.
            if (!m_flatSectorMap.ContainsKey(sector))
            {
                try
                {
                    throw new Exception(string.Format("KeywordStats.RemoveSector sector not found in map"));
                }
                catch (Exception exc)
                {}
                return;
            }
            
            //* Remove sector map
            m_flatSectorMap.Remove(sector);
            m_sectorCount--;

            //* Remove color tag (for segments only)
            if (sector is IPresenterItemSegment)
            {
                ColorTag colorTag;
                if (!m_flatSectorColorTagMap.TryGetValue(sector, out colorTag))
                {
                    try
                    {
                        throw new Exception(string.Format("KeywordStats.RemoveSector sector not found in colortag map"));
                    }
                    catch (Exception exc)
                    {}
                }
                else
                    m_flatSectorColorTagMap.Remove(sector);

                // If the color was not saved, colorTag keeps its default, 0, which is Color1, and
                // that bucket is looked up.
                if (m_colorTagMap.ContainsKey(colorTag))
                {
                    m_colorTagMap[colorTag]--;
                    // Buckets that reach zero are removed, so ColorTagMap holds only colors still
                    // in use.
                    if (m_colorTagMap[colorTag] == 0)
                        m_colorTagMap.Remove(colorTag);
                }
                else
                {
                    try
                    {
                        throw new Exception(string.Format("KeywordStats.RemoveSector colorTag {0} not found in map", colorTag));
                    }
                    catch (Exception exc)
                    {}
                }
            }

            // load keyword list from the utility map
            KeywordList keywordList = null;
            // Sectors added with a null keyword list have no saved copy, so there is nothing more
            // to remove.
            if (!m_flatSectorKeywordListMap.TryGetValue(sector, out keywordList))
                return;
            m_flatSectorKeywordListMap.Remove(sector);

            //* Remove Keyword stats
            foreach (Keyword keyword in keywordList)
            {
                // Ignore unclassified keywords
                if (keyword.Count <  1)
                    continue;

                string vsek, categoryId, categoryName, value;
                
                // recreate the required keys
                GetKeywordComponents(keyword, out vsek, out categoryId, out categoryName, out value);
                
                // find required category
                KeywordCategoryStatsEntry cse;
                if (!m_categoryMap.TryGetValue(categoryId, out cse))
                {
                    try
                    {
                        throw new Exception(string.Format("KeywordStats.RemoveSector categoryEntry {0} not found in m_categoryMap", categoryId));
                    }
                    catch (Exception exc)
                    {}
                    continue;
                }
                
                // remove the value from the category
                KeywordValueStatsEntry kvse = cse.RemoveKeyword(value, sector);
                // if removed, remove from the flat map as well
                if (kvse != null)
                {
                    m_flatValueMap.Remove(kvse.Id);
                    // The category goes only once its last sector and value pair is gone.
                    if (cse.SectorCount == 0)
                        m_categoryMap.Remove(categoryId);

                    // Sanity check
                    if (m_flatValueMap.Count == 0 && m_categoryMap.Count != 0)
                    {
                        try
                        {
                            throw new Exception(string.Format("KeywordStats.RemoveSector INVALID STATE m_flatValueMap.Count={0} m_categoryMap.Count={1}", m_flatValueMap.Count, m_categoryMap.Count));
                        }
                        catch (Exception exc)
                        {}
                    }
                    if (m_flatValueMap.Count != 0 && m_categoryMap.Count == 0)
                    {
                        try
                        {
                            throw new Exception(string.Format("KeywordStats.RemoveSector INVALID STATE m_flatValueMap.Count={0} m_categoryMap.Count={1}", m_flatValueMap.Count, m_categoryMap.Count));
                        }
                        catch (Exception exc)
                        {}
                    }
                }
            }
        }
        #endregion

        #region Merging and filtering methods
        /// <summary>Merges together keyword stats</summary>
        public void MergeKeywordStats(KeywordStats stats)
        {
            // Only sectors are passed on; their keywords and colors are read again from the
            // sectors now, not from the other instance's saved copies.
            foreach (var kvp in stats.FlatSectorMap)
                AddSector(kvp.Key);
        }
        #endregion

        #region Queries methods
        /// <summary>Returns true if sector is included in at least one keyword categories contained in this instance of mergedKeywordStats, false otherwise.</summary>
        public bool ContainsSector(IPresenterItemSector sector)
        {
            if (m_flatSectorMap.ContainsKey(sector))
                return true;
            else
                return false;
        }

        /// <summary>Returns true if keyword is contained in this instance of mergedKeywordStats, false otherwise.</summary>
        public bool ContainsKeyword(string valueId)
        {
            if (m_flatValueMap.ContainsKey(valueId))
                return true;
            else
                return false;
        }
        #endregion

        #region KeywordStats instance methods
        /// <summary>Computes a new KeywordStats that contains only the sectors shared (common) by the two instances.</summary>
        public static KeywordStats CreateCommonSectorsKeywordStats(KeywordStats kws1, KeywordStats kws2)
        {
            KeywordStats l_KeywordStatsSmallerFlatSectorCollection = kws1;
            KeywordStats l_KeywordStatsBiggerFlatSectorCollection  = kws2;
            // The smaller set is walked and the larger one probed, so the work grows with the
            // smaller count.
            if (l_KeywordStatsSmallerFlatSectorCollection.SectorCount > l_KeywordStatsBiggerFlatSectorCollection.SectorCount)
            {
                l_KeywordStatsSmallerFlatSectorCollection   = kws2;
                l_KeywordStatsBiggerFlatSectorCollection    = kws1;
            }

            KeywordStats result = new KeywordStats();
            foreach (var kvp in l_KeywordStatsSmallerFlatSectorCollection.FlatSectorMap)
            {
                IPresenterItemSector sector    = kvp.Key;
                //> we use the other container to perform the search because of performance issue
                if (l_KeywordStatsBiggerFlatSectorCollection.ContainsSector(sector))
                    result.AddSector(sector);
            }
            return result;
        }
        
        /// <summary>Create a KeywordStats instance which only keeps track of the occurencies of a given keyword value.</summary>
        public KeywordStats CreateKeywordStats(string filterValueId)
        {
            // try to find the entry
            string categoryId, value;
            // The id is split at its last separator, since the category id may itself hold
            // separators.
            CreateCategoryIdAndValue(filterValueId, out categoryId, out value);

            KeywordCategoryStatsEntry categoryEntry;
            if (!m_categoryMap.TryGetValue(categoryId, out categoryEntry))
                return new KeywordStats(); //> no category, no stats

            KeywordValueStatsEntry valueEntry;
            if (!categoryEntry.ValueMap.TryGetValue(value, out valueEntry))
                return new KeywordStats(); //> no value, no stats

            return CreateKeywordStats(valueEntry);
        }
        
        /// <summary>Splits a keyword value stats entry id into its category id and its value.</summary>
        public static void CreateCategoryIdAndValue(string filterValueId, out string categoryId, out string value)
        {
            // Without a separator, the category id is empty and the whole string is the value; for
            // "A" + separator + "B" + separator + "C" the category is "A" + separator + "B" and
            // the value is "C".
            int pos     = filterValueId.LastIndexOf(KeywordCategoryStatsEntry.SEPARATOR);
            categoryId  = string.Empty;
            value       = filterValueId;
            if (pos >= 0)
            {
                categoryId  = filterValueId.Substring(0, pos);
                value       = filterValueId.Substring(pos + KeywordCategoryStatsEntry.SEPARATOR.Length);
            }
        }

        /// <summary>Create a KeywordStats instance which only keeps track of the occurencies of a given keyword value.</summary>
        public static KeywordStats CreateKeywordStats(KeywordValueStatsEntry filterValueEntry)
        {
            // The result rebuilds full stats for those sectors, so it holds all their keywords and
            // colors, not only the filter value.
            KeywordStats result = new KeywordStats();
            foreach (var kvp in filterValueEntry.SectorMap)
            {
                IPresenterItemSector sector    = kvp.Key;
                result.AddSector(sector);
            }
            return result;
        }
        #endregion
        
        #region Utility methods 
        /// <summary>Creates a keyword from a mergedKeywordStats Id string</summary>
        public static Keyword GetKeyword(string keywordValueStatsEntryId)
        {
            string[] separator  = new string[]{KeywordCategoryStatsEntry.SEPARATOR};
            // Splits on every separator, giving back all keyword parts; empty parts are kept.
            string[] parts      = keywordValueStatsEntryId.Split(separator, StringSplitOptions.None);
            return new Keyword(parts);
        }

        /// <summary>Splits a keyword into its various components</summary>
        public static void GetKeywordComponents(Keyword keyword, 
            out string keywordValueStatsEntryId, out string categoryId, out string categoryName, out string value)
        {
            int count                   = keyword.Count;
            categoryId                  = string.Empty;
            categoryName                = string.Empty;
            value                       = string.Empty;
            keywordValueStatsEntryId    = string.Empty;
            
            // An empty keyword gives empty strings everywhere.
            if (count == 0)
                return;

            value   = keyword[count - 1];
            // A one-part keyword has an empty category id and name, and its value id is just the
            // value.
            if (count >= 2)
            {
                categoryName        = keyword[count - 2];
                for (int i = 0; i < count - 1; i++)
                {
                    categoryId     += keyword[i];
                    if (i < count - 2)
                        categoryId += KeywordCategoryStatsEntry.SEPARATOR;
                }
            }
            keywordValueStatsEntryId    = CreateKeywordValueStatsEntryId(categoryId, value);
        }
        
        /// <summary>Creates a mergedKeywordStats Id string from a keyword</summary>
        public static string CreateKeywordValueStatsEntryId(string categoryId, string value)
        {
            // An empty category id adds no separator, which matches how CreateCategoryIdAndValue
            // reads an id with none.
            if (string.IsNullOrEmpty(categoryId))
                return value;
            else
                return categoryId + KeywordCategoryStatsEntry.SEPARATOR + value;
        }
        #endregion
    }
}
