using System.Collections.Generic;

namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// The entries a schema's buttons can tag with.
	/// </summary>
	public class Lexicon
	{
		private List<LexiconEntry> m_entries = new List<LexiconEntry>();

		public bool IsReadOnly
		{
			get;
			set;
		}

		/// <summary>
		/// The schema of the entries.
		/// </summary>
		public SchemaRef SchemaRef
		{
			get;
			set;
		}

		public IList<LexiconEntry> Entries
		{
			get { return m_entries; }
		}
	}
}
