/*
 * Event data holding a visibility flag and a Rect2 area, both left at defaults until assigned.
 */
using System;
using Renmevik.Math;

namespace Renmevik.ViewModel.Tagger
{
    public class KeyboardEventArgs : EventArgs
    {
        public KeyboardEventArgs ()
        {
        }

        public bool IsVisible { get; set; }
        public Rect2 KeyboardRect { get; set; }
    }
}
