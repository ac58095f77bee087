namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// One value of a LexiconEntry.
	/// </summary>
	public class LexiconValue
	{
		public LexiconValue(object value)
		{
			Value = value;
		}

		/// <summary>
		/// A keyword string, or a nested LexiconEntry for a column whose type refers to another
		/// schema.
		/// </summary>
		public object Value
		{
			get;
			private set;
		}
	}
}
