/*
 * Error callback type whose single argument is an Exception.
 */
using System;

namespace Renmevik.Model.Session;

public delegate void WebServicePropertiesRetrieveErrorHandler(Exception exception);
