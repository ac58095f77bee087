/*
 * Configuration of a data source device proxy: its stream names, its device configuration, and a
 * drawing document chosen by mode and orientation.
 */
namespace Renmevik.Component.Media
{
    using Renmevik.Model.Drawing;
    using System.Collections.Generic;
    using System.Windows;

    public interface IDataSourceDeviceProxyConfiguration
    {
        IList<string> DataStreams { get; }
        IDataSourceDeviceConfiguration DataSourceDeviceConfiguration { get; }
        IDocument GetDrawingDocument(DrawingDocumentMode drawingDocumentMode, DrawingDocumentOrientation drawingDocumentOrientation);
    }
}
