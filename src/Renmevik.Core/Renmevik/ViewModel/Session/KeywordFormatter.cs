namespace Renmevik.ViewModel.Session
{
	using Renmevik.Library.Base;

	/// <summary>
	/// An helper class to handle string formatting of the keyword,
	/// with or without the category.
	/// </summary>
	public class KeywordFormatter
	{
		#region Static Methods

		/// <summary>
		/// Formats the keyword by joining its elementes with a default
		/// separator
		/// </summary>
		/// <param name="keyword">
		/// The input keyword.
		/// </param>
		/// <returns>
		/// It returns a joined string of the keyword constructed with the default
		/// separator.
		/// </returns>
		public static string FormatKeyword(Keyword keyword)
		{
			// Joins with " - ", so a keyword of "Camera" and "Front" becomes "Camera - Front".
			return FormatKeyword(keyword, " - ");
		}

		/// <summary>
		/// Formats the keyword by joining its elements with a custom separator.
		/// </summary>
		/// <param name="keyword">
		/// The input keyword.
		/// </param>
		/// <param name="separator">
		/// A custom separator.
		/// </param>
		/// <returns>
		/// It returns a joined string of the keyword, with the user defined separator.
		/// </returns>
		public static string FormatKeyword(Keyword keyword, string separator)
		{
			// A null keyword gives null, while an empty keyword gives an empty string.
			if (keyword != null)
			{
				string res = string.Empty;
				for (int i = 0; i < keyword.Count; i++)
				{
					res += keyword[i];
					// The separator goes only between elements, never after the last one.
					if (i < keyword.Count - 1)
						res += separator;
				}
				return res;
			}
			return null;
		}

		#endregion
	}
}
