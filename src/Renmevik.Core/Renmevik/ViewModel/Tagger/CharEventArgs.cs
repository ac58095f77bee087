/*
 * Event data carrying a single settable character, with no constructor logic.
 */
using System;


namespace Renmevik.ViewModel.Tagger
{
    public class CharEventArgs : EventArgs
    {
        public CharEventArgs ()
        {
        }


        public char Char { get; set; }
    }
}
