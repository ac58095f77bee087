/*
 * Event data holding a raw index and a filtered index, set together by the constructor and left
 * unchecked.
 */
using System;


namespace Renmevik.ViewModel.Tagger
{
    public class SectorEventArgs : EventArgs
    {
        public SectorEventArgs (int index, int filteredIndex)
        {
            Index = index;
            FilteredIndex = filteredIndex;
        }


        public int Index { get; set; }
        public int FilteredIndex { get; set; }
    }
}
