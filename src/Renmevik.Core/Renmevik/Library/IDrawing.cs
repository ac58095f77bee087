using System;
using System.ComponentModel;

namespace Renmevik.Library
{
    /// <summary>
    /// A Drawing associated to a scene / document / segment, as exposed by the Document
    /// </summary>
    public interface IDrawing : INotifyPropertyChanged
    {
        // URL Local of the drawing associated
        System.Uri ImageUri { get; set; } //< image file local url of external drawing

        // URL Remote of the drawing associated
        System.Uri ImageUriRemote { get; set; } //< image file remote url of external drawing

        // Extension of IDrawing
        IAggregatedObject Extension { get; set; } 

        // IDrawingDocument is an IDrawingDocumentExtended
        IDrawingDocument DrawingDocument { get; set; }                
    }
}
