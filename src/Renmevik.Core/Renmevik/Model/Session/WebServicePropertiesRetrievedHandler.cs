/*
 * Callback type passing a System.Version together with a QueryToken.
 */
using System;

using Renmevik.Library.Base;

namespace Renmevik.Model.Session;

public delegate void WebServicePropertiesRetrievedHandler(Version version, QueryToken queryToken);
