namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// Met when the document's keywords, passed as an entry, hold the keyword Category in the
	/// column ColumnName.
	/// </summary>
	public class DocumentKeywordConstraint : IConstraint
	{
		public string ColumnName
		{
			get;
			set;
		}

		public string Category
		{
			get;
			set;
		}

		public bool Match(LexiconEntry lexiconEntry)
		{
			LexiconValue lexiconValue;
			return lexiconEntry != null && lexiconEntry.Values.TryGetValue(ColumnName, out lexiconValue) && (lexiconValue.Value as string) == Category;
		}

		public IConstraint Clone()
		{
			return new DocumentKeywordConstraint() { ColumnName = ColumnName, Category = Category };
		}
	}
}
