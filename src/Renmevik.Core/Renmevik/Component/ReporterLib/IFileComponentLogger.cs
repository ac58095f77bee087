using System;

namespace Renmevik.Component.ReporterLib
{
    /// <summary>
    /// Interface for the file logger
    /// </summary>
    public interface IFileComponentLogger : IComponentLogger, IDisposable
    {
        //
        // P R O P E R T I E S
        //


        /// <summary>
        /// The file path used by the File Logger
        /// </summary>
        string Path { get; }
    }
}
