/*
 * Walks a query filter tree as an IVisitor and records, as OR-ed flags, which sources its string
 * and keyword filters read from. Joiners need no handling here because their Accept already visits
 * each child, and date filters add nothing. The flags only accumulate, so one instance keeps
 * collecting across every tree it visits until CollectedSources is reset through its setter.
 */
using System;

namespace Renmevik.LibraryCore.WebServices.Queries
{
    public class SourceCollectorVisitor : IVisitor
    {
        //------------------------
        //
        // Public classes, enumeration and interfaces
        //
        //------------------------
        #region Public classes, enumeration and interfaces

        [Flags]
        public enum SourceFlags
        {
            None = 0,          // none individual full query param
            Source = 1,        // Source will be main library tables
            Document = 2,      // at least one full query param with Document
            Segment = 4,       // at least one query filter is with segment
            /// <summary>
            /// Mixed is 6, the value CollectedSources holds once both Document and Segment filters
            /// have been seen.
            /// </summary>
            Mixed = Document | Segment
        }

        #endregion

        //-------------------------
        //
        // Public constructor
        //
        //-------------------------
        #region Public constructor

        public SourceCollectorVisitor()
        {
        }

        #endregion

        //------------------------
        //
        // Public accessors
        //
        //------------------------
        #region Public accessors

        public SourceFlags CollectedSources { get; set; }

        #endregion

        //------------------------
        //
        // Public methods
        //
        //------------------------
        #region Public methods

        public bool CheckHasMixed(SourceFlags targetSource)
        {
            // Reports whether the opposite of the given source was collected: Document checks for
            // Segment and Segment checks for Document. After one Document string filter and one
            // Segment keyword filter, CollectedSources is 6 and either call returns true; any
            // other argument, Mixed included, returns false.
            if (targetSource == SourceFlags.Document)
            {
                return (CollectedSources & SourceFlags.Segment) != 0;
            }
            else if (targetSource == SourceFlags.Segment)
            {
                return (this.CollectedSources & SourceFlags.Document) != 0;
            }
            return false;
        }

        public void VisitDateQueryFilter(DateQueryFilter filter)
        {
            return; // there's no filter.Source for DateFilter   
        }

        public void VisitKeywordQueryFilter(KeywordQueryFilter filter)
        {
            // Source values other than the three listed leave the flags unchanged, and because
            // each match ORs in its flag, seeing the same source again changes nothing.
            if (filter.Source == KeywordQueryFilter.SourceEnum.Document)
            {
                CollectedSources = CollectedSources | SourceFlags.Document;
            }
            else if (filter.Source == KeywordQueryFilter.SourceEnum.Segment)
            {
                CollectedSources = CollectedSources | SourceFlags.Segment;
            }
            else if (filter.Source == KeywordQueryFilter.SourceEnum.MainQuerySource)
            {
                CollectedSources = CollectedSources | SourceFlags.Source;
            }
        }

        public void VisitQueryFilterJoiner(QueryFilterJoiner joiner)
        {
            return; // QueryFilterJoiner visitation is handled inside QueryFilterJoiner.Accept()  
        }

        public void VisitStringQueryFilter(StringQueryFilter filter)
        {
            // Same mapping as the keyword case, using the string filter's own source enum.
            if (filter.Source == StringQueryFilter.SourceEnum.Document)
            {
                CollectedSources = CollectedSources | SourceFlags.Document;
            }
            else if (filter.Source == StringQueryFilter.SourceEnum.Segment)
            {
                CollectedSources = CollectedSources | SourceFlags.Segment;
            }
            else if (filter.Source == StringQueryFilter.SourceEnum.MainQuerySource)
            {
                CollectedSources = CollectedSources | SourceFlags.Source;
            }
        }

        #endregion
    }
}
