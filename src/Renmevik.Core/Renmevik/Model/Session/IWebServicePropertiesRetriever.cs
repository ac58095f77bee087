using System;
using Renmevik.Library.Base;

namespace Renmevik.Model.Session
{
  /// <summary>
  /// Web Service Versions Data Retriever
  /// </summary>
  public interface IWebServicePropertiesRetriever
  {
    /// <summary>
    /// Error occured when retrieving properties
    /// </summary>
    event WebServicePropertiesRetrieveErrorHandler WebServicePropertiesRetrieveError;

    /// <summary>
    /// Properties retrieved
    /// </summary>
    event WebServicePropertiesRetrievedHandler WebServicePropertiesRetrieved;

    /// <summary>
    /// Presenter Web Service Version
    /// </summary>
    Version ServiceVersion { get; }

    /// <summary>
    /// Presenter Client Version
    /// </summary>
    Version ClientVersion { get; }
  }
}
