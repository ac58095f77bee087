using System.Collections.Generic;

namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// The game sheet of a tagging panel: the fields filled in for a game.
	/// </summary>
	public class GameSheet
	{
		private List<Field> m_fields = new List<Field>();

		public string SceneDefaultName
		{
			get;
			set;
		}

		public IList<Field> Fields
		{
			get { return m_fields; }
		}
	}
}
