/*
 * Event data pairing a Key value with its ModifierKeys flags, both left at defaults until
 * assigned.
 */
using System;
using System.Windows.Input;


namespace Renmevik.ViewModel.Tagger
{
    public class KeyEventArgs : EventArgs
    {
        public KeyEventArgs ()
        {
        }


        public Key Key { get; set; }
        public ModifierKeys ModifierKeys { get; set; }
    }
}
