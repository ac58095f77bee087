/*
 * Callback type delivering a sequence of navigation groups together with a QueryToken.
 */
using System.Collections.Generic;

using Renmevik.Library.Base;

namespace Renmevik.Model.Session;

public delegate void NavigationGroupListRetrievedHandler(IEnumerable<NavigationGroup> navigationGroupList, QueryToken queryToken);
