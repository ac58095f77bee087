/*
 * Carries a segment's position for segment add or delete events, both in the unfiltered list and
 * in the filtered view.
 */
using System;
using System.Linq.Expressions;

namespace Renmevik.ViewModel.Tagger
{
    public class SegmentEventArgs : EventArgs
    {
        //Index is the original index
        private int _Index;
        //FilteredIndex is the filtered index 
        private int _FilteredIndex;
        /// <summary>
        /// Stores both indexes exactly as given, without range checks; either can be reset later
        /// through its public setter.
        /// </summary>
        public SegmentEventArgs(int index, int filteredIndex)
        {
            Index = index;
            FilteredIndex = filteredIndex;
        }

        public int Index
        {
            get { return _Index; }
            set { _Index = value;}
        }

        public int FilteredIndex
        {
            get { return _FilteredIndex; }
            set { _FilteredIndex = value; }
        }
    }
}
