/*
 * Pairs a current and a total amount and exposes their ratio. A zero total gives 0 instead of
 * dividing by zero.
 */
using System;

namespace Renmevik.Component.Media
{
	public struct Progress
	{
		public Progress(double current, double total)
		{
			m_current = current;
			m_total = total;
		}

		public double Current { get { return m_current; } set { m_current = value; } }
		public double Total { get { return m_total; } set { m_total = value; } }
		public double Ratio 
		{ 
			get 
			{ 
				// The ratio is clamped to 0..1, so 150 of 100 reports 1 and negative progress
				// reports 0.
				double ratio = ((m_total != 0) ? (m_current / m_total) : 0);
                
                if (ratio < 0)
				{
					return 0;
				}
				else if (ratio > 1)
				{
					return 1;
				}
				else
				{
					return ratio;
				}
			} 
		}

		private double m_current;
		private double m_total;
	}
}
