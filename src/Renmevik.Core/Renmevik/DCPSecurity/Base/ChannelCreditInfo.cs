/*
 * Holds one credit entry for a channel: an amount in a given currency, the date it was credited
 * and a free-text note, with no logic of its own.
 */
using System;

namespace Renmevik.DCPSecurity.Base
{
	public class ChannelCreditInfo
	{
		#region Public Properties		
		public int ChannelCreditId { get; set; }
		public long ChannelId { get; set; }
		public DateTime CreditDate { get; set; }
		public decimal Amount { get; set; }
		public CurrencyInfo.CurrencyEnum Currency { get; set; }
		public string Note { get; set; }
		#endregion Public Properties

		#region Constructors
		public ChannelCreditInfo()
		{
		}		
		#endregion Constructors
	}
}
