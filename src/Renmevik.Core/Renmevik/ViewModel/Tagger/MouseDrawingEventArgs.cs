/*
 * Mutable event data for a pointer position, modifier keys and two boolean flags, all settable
 * after construction with explicit starting values.
 */
using System;
using System.Windows.Input;

using Renmevik.Math;


namespace Renmevik.ViewModel.Tagger
{
    public class MouseDrawingEventArgs : EventArgs
    {
        public MouseDrawingEventArgs ()
        {
            // Position starts as whatever Vector2.Invalid() returns, not a default vector; the
            // flags start false and no modifiers are set.
            Position = Vector2.Invalid ();
            CancelCurrentWork = false;
            ModifierKeys = ModifierKeys.None;
            ResendEventRequested = false;
        }


        public Vector2 Position { get; set; }
        public bool CancelCurrentWork { get; set; }
        public ModifierKeys ModifierKeys { get; set; }
        public bool ResendEventRequested { get; set; }
    }
}
