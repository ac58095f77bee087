namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// Usage example for KeywordStats
    /// </summary>
    public class KeywordStatsSample
    {
        /// <summary>Computes a statistic on a document</summary>
        public void SampleCode()
        {
            // Create the stats builder
            KeywordStats mergedKeywordStats = new KeywordStats();

            // constructs the information for a presenter item document
            IPresenterItemDocument l_PresenterItemDocument      = null;
            
            // add the document to the stats
            mergedKeywordStats.AddDocument(l_PresenterItemDocument);
            
            // iterate over the complete content
            foreach (var categoryEntryKvp in mergedKeywordStats.CategoryMap)
            {
                var categoryEntry   = categoryEntryKvp.Value;
                // This total counts sector and value pairs, so a sector holding two values of one
                // category is counted twice.
                int sectorCount     = categoryEntry.SectorCount; //> the total number of sector
                foreach (var valueEntryKvp in categoryEntry.ValueMap)
                {
                    // get the sectors included in the given document
                    int l_SectorCountForEntry   = valueEntryKvp.Value.SectorMap.Count;

                    // compute the percentage of sectors contained in the document
                    double l_Percentage         = ((double)l_SectorCountForEntry / sectorCount) * 100;
                }
            }
        }
    }
}
