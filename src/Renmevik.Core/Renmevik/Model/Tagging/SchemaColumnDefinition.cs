namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// A column of a Schema.
	/// </summary>
	public class SchemaColumnDefinition
	{
		public string Name
		{
			get;
			set;
		}

		public bool IsMandatory
		{
			get;
			set;
		}

		public bool IsProjected
		{
			get;
			set;
		}

		public bool IsDefault
		{
			get;
			set;
		}

		/// <summary>
		/// A KeywordColumnType, or a SchemaColumnType naming the schema of the column's values.
		/// </summary>
		public SchemaColumnType ColumnType
		{
			get;
			set;
		}
	}
}
