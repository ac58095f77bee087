using System.Collections.Generic;

namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// An entry of a Lexicon: one value for each column name of its schema.
	/// </summary>
	public class LexiconEntry
	{
		private Dictionary<string, LexiconValue> m_values = new Dictionary<string, LexiconValue>();

		/// <summary>
		/// The values by column name.
		/// </summary>
		public IDictionary<string, LexiconValue> Values
		{
			get { return m_values; }
		}

		/// <summary>
		/// An entry is valid when it holds at least one value and every value is set: a non-empty
		/// string or a valid nested entry.
		/// </summary>
		public bool IsValid
		{
			get
			{
				if (m_values.Count <= 0)
					return false;
				foreach (LexiconValue lexiconValue in m_values.Values)
				{
					if (lexiconValue.Value is LexiconEntry)
					{
						if (!(lexiconValue.Value as LexiconEntry).IsValid)
							return false;
					}
					else if (string.IsNullOrEmpty(lexiconValue.Value as string))
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Returns a deep clone of the entry.
		/// </summary>
		public LexiconEntry Clone()
		{
			LexiconEntry clone = new LexiconEntry();
			foreach (KeyValuePair<string, LexiconValue> kvp in m_values)
			{
				object value = kvp.Value.Value;
				if (value is LexiconEntry)
					value = (value as LexiconEntry).Clone();
				clone.m_values.Add(kvp.Key, new LexiconValue(value));
			}
			return clone;
		}

		/// <summary>
		/// Two entries are equal when they hold the same column names with equal values.
		/// </summary>
		public override bool Equals(object obj)
		{
			LexiconEntry other = obj as LexiconEntry;
			if (other == null || other.m_values.Count != m_values.Count)
				return false;
			foreach (KeyValuePair<string, LexiconValue> kvp in m_values)
			{
				LexiconValue otherValue;
				if (!other.m_values.TryGetValue(kvp.Key, out otherValue) || !object.Equals(kvp.Value.Value, otherValue.Value))
					return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			return m_values.Count;
		}
	}
}
