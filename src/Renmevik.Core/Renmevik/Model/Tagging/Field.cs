using System.Collections.Generic;

namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// A field of the GameSheet.
	/// </summary>
	public class Field
	{
		private List<IConstraint> m_constraints = new List<IConstraint>();

		public string Label
		{
			get;
			set;
		}

		public string Category
		{
			get;
			set;
		}

		public SchemaRef SchemaRef
		{
			get;
			set;
		}

		public LexiconEntry LexiconEntry
		{
			get;
			set;
		}

		/// <summary>
		/// Conditions that must be met for the field to be enabled.
		/// </summary>
		public IList<IConstraint> Constraints
		{
			get { return m_constraints; }
		}
	}
}
