/*
 * Keeps a reference count per FreezeContext and a bitmask of the contexts whose count is above
 * zero. Freeze and Unfreeze must be paired: each raises FreezeContextChanged only when a count
 * crosses between 0 and 1, so nested freezes of one context give one event on entry and one on
 * final release. Both change state under a lock on the instance, and subscribers are called while
 * that lock is held.
 */
using System.Collections.Generic;
using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Model.SessionCommon
{
	public class FreezeManager : IFreezeManager
	{
		/// <summary>
		/// Counts how many Freeze calls for each context still await their Unfreeze; an entry stays
		/// at 0 after release rather than being removed.
		/// </summary>
		protected Dictionary<FreezeContext, int> m_freezeCountMap = new Dictionary<FreezeContext, int>();

		/// <summary>
		/// OR of the int values of every context with a nonzero count, e.g. contexts with bits 1
		/// and 4 frozen give 5.
		/// </summary>
		protected int m_combinedFreezeContext = 0;

		public FreezeManager()
		{
		}

		#region IFreezeManager Members

		public void Freeze(FreezeContext freezeContext)
		{
			if (freezeContext == FreezeContext.None)
			{
				throw new SessionModelException("Freeze invalid value");
			}

			lock (this)
			{
				if (!m_freezeCountMap.ContainsKey(freezeContext))
				{
					m_freezeCountMap[freezeContext] = 1;
				}
				else
				{
					m_freezeCountMap[freezeContext] = m_freezeCountMap[freezeContext] + 1;
				}

				// Notify only if we go from 0 to 1
				if (m_freezeCountMap[freezeContext] == 1)
				{
					m_combinedFreezeContext |= (int)freezeContext;

					FreezeContextChangedHandler handler = FreezeContextChanged;

					if (handler != null)
					{
						handler(this, new FreezeContextChangedArgs(freezeContext, true));
					}
				}
			}
		}

		public void Unfreeze(FreezeContext freezeContext)
		{
			if (freezeContext == FreezeContext.None)
			{
				throw new SessionModelException("Unfreeze invalid value");
			}

			lock (this)
			{
				if (!m_freezeCountMap.ContainsKey(freezeContext))
				{
					// Unfreezing a context that was never frozen throws here, while one frozen and
					// then fully released reaches the <= 0 branch instead.
					throw new SessionModelException("Unfreeze: map doesn't contain key");
				}

				if (m_freezeCountMap[freezeContext] > 0)
				{
					m_freezeCountMap[freezeContext] = m_freezeCountMap[freezeContext] - 1;

					// Notify only if we go from 1 to 0
					if (m_freezeCountMap[freezeContext] == 0)
					{
						m_combinedFreezeContext &= ~((int)freezeContext);

						FreezeContextChangedHandler handler = FreezeContextChanged;

						if (handler != null)
						{
							handler(this, new FreezeContextChangedArgs(freezeContext, false));
						}
					}
				}
				else
				{
					throw new SessionModelException("Unfreeze: m_freezeCountMap[freezeContext] <= 0");
				}
			}
		}

		public int CombinedFreezeContext
		{
			get
			{
				return m_combinedFreezeContext;
			}
		}

		public bool HasFreezeContext(FreezeContext freezeContext)
		{
			return (m_combinedFreezeContext & (int)freezeContext) != 0;
		}

		public bool HasAtLeastOneFreezeContext(int combinedFreezeContext)
		{
			return (m_combinedFreezeContext & combinedFreezeContext) != 0;
		}

		public event FreezeContextChangedHandler FreezeContextChanged;

		#endregion
	}
}
