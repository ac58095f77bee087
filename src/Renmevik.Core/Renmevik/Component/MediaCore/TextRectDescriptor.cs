using System.Collections.Generic;
using Renmevik.Math;

namespace Renmevik.Component.MediaCore
{
    /// <summary>
    /// What a drawing device measured for a text: the box of the whole text and one box per
    /// character. A new descriptor holds an invalid box (nothing measured).
    /// </summary>
    public class TextRectDescriptor
    {
        public TextRectDescriptor()
        {
            BoundingBox = Rect2.Invalid();
        }

        public Rect2 BoundingBox { get; set; }

        public List<Rect2> CharBoundingBoxes { get; set; }
    }
}
