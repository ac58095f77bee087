using System.Collections.Generic;

namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// A named set of columns; the lexicon entries of the schema hold one value per column.
	/// </summary>
	public class Schema
	{
		private List<SchemaColumnDefinition> m_columns = new List<SchemaColumnDefinition>();

		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// The reference by which lexicons, buttons and columns point at this schema.
		/// </summary>
		public SchemaRef SchemaRef
		{
			get;
			set;
		}

		public IList<SchemaColumnDefinition> Columns
		{
			get { return m_columns; }
		}
	}
}
