/*
 * Holds the dialog texts, product code and running app version that CustomerCare reads when it
 * starts up and builds its update, compatibility and connection-error dialogs.
 */
using System;

namespace Renmevik.Application
{
	public class CustomerCareConfiguration
	{
		public string UpToDateMessage { get; set; }
		public string EndOfLifeMessage { get; set; }
		public string NewAppVersionMessage { get; set; }
		public string ConnectionErrorMessage { get; set; }
		public string OkConfirm { get; set; }
		public string CancelConfirm { get; set; }
		public string UpdateConfirm { get; set; }
		public string ReadMoreConfirm { get; set; }

		public Guid ProductCode { get; set; }
		public Version  CurrentVersion { get; set; }

		public CustomerCareConfiguration ()
		{
		}
	}
}
