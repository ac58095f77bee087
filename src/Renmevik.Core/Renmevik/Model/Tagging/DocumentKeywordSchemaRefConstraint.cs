namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// Asks the document for a keyword of the schema SchemaRef. An entry does not name its
	/// schema, so no entry fails this constraint.
	/// </summary>
	public class DocumentKeywordSchemaRefConstraint : IConstraint
	{
		public SchemaRef SchemaRef
		{
			get;
			set;
		}

		public bool Match(LexiconEntry lexiconEntry)
		{
			return true;
		}

		public IConstraint Clone()
		{
			return new DocumentKeywordSchemaRefConstraint() { SchemaRef = SchemaRef };
		}
	}
}
