namespace System.Text
{
	/// <remarks>
	/// See http://www.unicode.org/unicode/reports/tr15/tr15-19.html
	/// for comments on how the normalizations should be applied.
	/// </remarks>
	public enum NormalizationForm
	{
		/// <summary>
		/// The values 1, 2, 5 and 6 have gaps between them; keep them as they are so stored or
		/// exchanged values still map to the same form.
		/// </summary>
		FormC = 1,  // normalization form C - composed
		FormD = 2,  // normalization form D - decomposed
		/* 
		 * Compatibility normalization forms. Normalization forms - KC and - KD 
		 * transform compatibility characters in the Unicode standard to their 
		 * preferred form. For instance, superscripts are changed to a normal 
		 * code point being superscripted. 
		 *
		 * Normalization forms FormKC and FormKD are lossy conversions and do not
		 * round trip.
		 */
		FormKC = 5, // normalization form KC - compatibility composed
		FormKD = 6  // normalization form KD - compatibility decomposed
	}
}
