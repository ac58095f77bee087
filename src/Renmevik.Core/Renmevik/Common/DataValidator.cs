using System.Linq;
using System.Text.RegularExpressions;

namespace Renmevik.Common
{
	/// <summary>
	/// Checks the e-mail addresses a user types: one address, or a list separated by commas,
	/// semicolons or white space.
	/// </summary>
	public static class DataValidator
	{
		private static readonly Regex s_emailAddressRegex = new Regex(@"^[^@\s,;]+@[^@\s,;]+\.[^@\s,;.]+$");
		private static readonly char[] s_separators = { ',', ';', ' ', '\t', '\r', '\n' };

		public static bool IsValidEmailAddress(string emailAddress)
		{
			return !string.IsNullOrEmpty(emailAddress) && s_emailAddressRegex.IsMatch(emailAddress.Trim());
		}

		/// <summary>
		/// True when every address of the list is valid; an empty list is valid only when
		/// mustHaveOneAddress is false.
		/// </summary>
		public static bool IsValidEmailAddressList(string emailAddressList, bool mustHaveOneAddress)
		{
			string[] emailAddresses = SplitEmailAddressList(emailAddressList);
			if (emailAddresses.Length == 0)
				return !mustHaveOneAddress;
			return emailAddresses.All(IsValidEmailAddress);
		}

		/// <summary>
		/// The valid addresses of the list joined with commas, or null when the list is not valid.
		/// </summary>
		public static string GetNormalizedValidEmailAddressString(string emailAddressList, bool mustHaveOneAddress)
		{
			if (!IsValidEmailAddressList(emailAddressList, mustHaveOneAddress))
				return null;
			return string.Join(",", SplitEmailAddressList(emailAddressList));
		}

		private static string[] SplitEmailAddressList(string emailAddressList)
		{
			return (emailAddressList ?? string.Empty).Split(s_separators, System.StringSplitOptions.RemoveEmptyEntries);
		}
	}
}
