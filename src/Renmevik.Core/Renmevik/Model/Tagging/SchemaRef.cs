using System;

namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// A reference to a Schema by its Id. The empty Guid, which is also the default value, stands
	/// for no reference.
	/// </summary>
	public struct SchemaRef
	{
		private Guid m_id;

		public SchemaRef(Guid id)
		{
			m_id = id;
		}

		public Guid Id
		{
			get { return m_id; }
		}
	}
}
