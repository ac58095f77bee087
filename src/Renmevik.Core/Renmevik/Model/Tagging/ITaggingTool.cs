/*
 * Contract for one tool on a tagging panel: the schema and lexicon entry it tags with, plus a
 * mutable list of constraints that gate it.
 */
using System.Collections.ObjectModel;

namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// ITaggingTool.
	/// </summary>
	public interface ITaggingTool 
	{
		SchemaRef SchemaRef
		{
			get;
		}
		
		LexiconEntry LexiconEntry
		{
			get;
			set;
		}

		bool IsKeywordSchema
		{
			get;
		}

		
		void AddConstraint(IConstraint constraint);
		void RemoveConstraint(IConstraint constraint);
		void ClearConstraints();
		ReadOnlyCollection<IConstraint> Constraints
		{
			get;
		}
	}
}
