namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// Met when the entry's value in the column ColumnName equals LexiconEntry.
	/// </summary>
	public class MatchingConstraint : IConstraint
	{
		public string ColumnName
		{
			get;
			set;
		}

		public LexiconEntry LexiconEntry
		{
			get;
			set;
		}

		public bool Match(LexiconEntry lexiconEntry)
		{
			LexiconValue lexiconValue;
			return lexiconEntry != null && lexiconEntry.Values.TryGetValue(ColumnName, out lexiconValue) && object.Equals(LexiconEntry, lexiconValue.Value);
		}

		public IConstraint Clone()
		{
			return new MatchingConstraint() { ColumnName = ColumnName, LexiconEntry = (LexiconEntry != null ? LexiconEntry.Clone() : null) };
		}
	}
}
