/*
 * Generic EventArgs carrying one value, fixed at construction.
 */
using System;

namespace Renmevik.Common
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }        
    }
}
