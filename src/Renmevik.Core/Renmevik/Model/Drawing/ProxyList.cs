/*
 * Plain list of IProxy, plus a read-only wrapper that gives a view of whichever IList<IProxy> it
 * is given without copying it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Renmevik.Model.Drawing
{
    #region ProxyList

	public class ProxyList : List<IProxy>
	{
	}

	#endregion
	#region ReadOnlyProxyList

    public class ReadOnlyProxyList : ReadOnlyCollection<IProxy>
    {
		public ReadOnlyProxyList(IList<IProxy> ProxyList) : base(ProxyList)
        {
		}
	}

	#endregion
}
