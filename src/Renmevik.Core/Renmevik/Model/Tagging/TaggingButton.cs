/*
 * Holds a tagging button: its place and size, timing in ticks, colour, and what it tags with,
 * either a SchemaRef with lexicon entries or, when SchemaRef is empty, its Category as a plain
 * keyword. Its constraints stay private, are changed only through the add, remove and clear
 * methods, and are exposed as a read-only view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Renmevik.Model.Tagging
{
	/// <summary>
	/// A button of a tagging panel, placed at Left/Top with Width/Height.
	/// </summary>
	public class TaggingButton : ITaggingTool
	{
		private List<IConstraint> m_constraints = new List<IConstraint>();

		public string Label
		{
			get;
			set;
		}

		public ButtonTemplateBehavior Behavior
		{
			get;
			set;
		}

		public string Category
		{
			get;
			set;
		}

		public long PrerollInTicks
		{
			get;
			set;
		}

		public long DurationInTicks
		{
			get;
			set;
		}

		public int Left
		{
			get;
			set;
		}

		public int Top
		{
			get;
			set;
		}

		public int Height
		{
			get;
			set;
		}

		public int Width
		{
			get;
			set;
		}

		public string ColorTag
		{
			get;
			set;
		}

		public bool IsApplyColorToEvent
		{
			get;
			set;
		}

		public bool IsExclusiveKeyword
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

		public LexiconEntry DynamicLexiconEntry
		{
			get;
			set;
		}

		/// <summary>
		/// A button without a schema reference tags its Category as a plain keyword.
		/// </summary>
		public bool IsKeywordSchema
		{
			// SchemaRef is a struct defaulting to the empty Guid, so a button whose SchemaRef was
			// never set counts as a keyword schema.
			get { return SchemaRef.Id == Guid.Empty; }
		}

		public void AddConstraint(IConstraint constraint)
		{
			m_constraints.Add(constraint);
		}

		public void RemoveConstraint(IConstraint constraint)
		{
			// Removes the first equal constraint; an absent one leaves the list unchanged.
			m_constraints.Remove(constraint);
		}

		public void ClearConstraints()
		{
			m_constraints.Clear();
		}

		public ReadOnlyCollection<IConstraint> Constraints
		{
			// The view wraps the live list, so later changes to the constraints show through it.
			get { return m_constraints.AsReadOnly(); }
		}
	}
}
