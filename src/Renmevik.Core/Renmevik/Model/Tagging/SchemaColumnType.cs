namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// The type of a schema column whose values are entries of another schema.
	/// </summary>
	public class SchemaColumnType
	{
		/// <summary>
		/// The schema of the column's values.
		/// </summary>
		public SchemaRef SchemaRef
		{
			get;
			set;
		}
	}
}
