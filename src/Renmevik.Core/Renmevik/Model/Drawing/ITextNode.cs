using System.Collections.Generic;
using System.ComponentModel;
using Renmevik.Math;
using Renmevik.Model.Data;

namespace Renmevik.Model.Drawing
{

    /// <summary>
    /// ITextNode declares the basic interface to allow users to modify 
    /// </summary>
    public interface ITextNode : IShape
    {
        /// <summary>
        /// Position, TextBoxSize and Orientation are animated data and are evaluated at a given
        /// time.
        /// </summary>
        IData<string> Text { get; set; }
        IData<Vector2> Position { get; set; }
        IData<Vector2> TextBoxSize { get; set; }
        IData<double> Orientation { get; set; }
        TextAttribute TextAttribute { get; set; }
        IData<TextAttribute> TextAttributeData { get; set; }

        /// <summary>
        /// This flag is set when the node is in edit mode and an editor has been attached.
        /// It should always be read only
        /// It is up to the renderer to choose to display the text from the editor ( Selection, Editor.Text ) or from the
        /// backend text node ( Selection, Text )
        /// Please note that the selection is disabled if the flag is not set
        /// </summary>
        bool IsEditing { get; set; }

        /// <summary>
        /// The text selection cannot be Data<Int> since it cannot be animated
        /// </summary>
        int SelectionStart { get; set; }

        /// <summary>
        /// This value can also be obtained by using the backend text node, UIEditor.Text or calling
        /// GetSelectedText. It is a shortcut for simplified use in the renderers
        /// </summary>
        int SelectionLength { get; set; }

        /// <summary>
        /// This rectangle contains the rendered text size in document coordinates
        /// </summary>
        Rect2 RenderedBoundingBox { get; set; }

        /// <summary>
        /// This array of rectangle contains the boundaries of each rendered characters
        /// in the text. It must be null if no text layouting has been done
        /// </summary>
        List<Rect2> CharBoundingBoxes { get; set; }
    }

}
