namespace Renmevik.ViewModel.Session
{
	using Renmevik.DCPSecurity.Base;
	using Renmevik.Library.Base;
	using Renmevik.LibraryCore.WebServices;
	using Renmevik.SessionModel;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class TemplatedKeywordEditViewModel : ViewModelBase, ITemplatedKeywordEditViewModel
	{
		private IKeywordTemplateViewModel m_template;
		private List<string> m_values = new List<string>();
		private List<string> m_restorationValues = new List<string>();

		#region Ctor

		/// <summary>
		/// The owning keyword constructor
		/// </summary>
		public TemplatedKeywordEditViewModel(KeywordTemplateItem templateItem)
		{
			// The default is assigned before the restore point is set, so Restore returns to the
			// default and not to an empty state.
			m_template = new KeywordTemplateViewModel(templateItem);
			AssignDefaultIfNecessary();

			SetRestorePoint();
		}

		#endregion

		/// <summary>
		/// The Category this edit viewmodel is for
		/// </summary>
		public string Category
		{
			get
			{
				return m_template.Category;
			}
		}

		/// <summary>
		/// The template this edit viewmodel is based on
		/// </summary>
		public IKeywordTemplateViewModel Template
		{
			get
			{
				return m_template;
			}
		}

		/// <summary>
		/// The edited keyword object
		/// </summary>
		public KeywordList Keyword
		{
			get
			{
				if (m_values == null || m_values.Count == 0)
					return null;
				// Empty entries are removed from the stored values themselves as a side effect of
				// reading this property.
				m_values.RemoveAll(x => string.IsNullOrEmpty(x));
				if (m_values.Count == 0)
					return null;
				KeywordList keywordList = new KeywordList();
				foreach (string value in m_values)
				{
					// Each value becomes its own two-element keyword of category and value, e.g.
					// "Room" with "A","B" gives "Room","A" and "Room","B".
					Keyword keyword = new Keyword();
					keyword.Add(Category);
					keyword.Add(value);
					keywordList.Add(keyword);
				}
				return keywordList;
			}
		}

		/// <summary>
		/// Indicates whether a value has been assigned
		/// </summary>
		public bool HasValue
		{
			get
			{
				// An empty string still counts as a value here, even though Keyword skips it.
				return m_values != null && m_values.Count != 0;
			}
		}

		/// <summary>
		/// Indicates whether or not the current state is valid
		/// </summary>
		public bool IsValid
		{
			get
			{
				return m_template.IsOptional || HasValue;
			}
		}

		/// <summary>
		/// The currently selected values
		/// </summary>
		public string[] Values
		{
			get
			{
				return m_values?.ToArray();
			}
		}

		/// <summary>
		/// Adds a value to the values list
		/// </summary>
		public void AddValue(string value)
		{
			if (m_values.Contains(value))
				return;
			m_values.Add(value);
			RaisePropertyChanged("Values");
			RaisePropertyChanged("Keyword");
			RaisePropertyChanged("HasValue");
			RaisePropertyChanged("IsValid");
		}

		/// <summary>
		/// Removes a value from the values list
		/// </summary>
		public void RemoveValue(string value)
		{
			if (!m_values.Contains(value))
				return;
			m_values.Remove(value);
			// Removing the last value of a required category puts its default back, so the
			// category keeps a value when it has a default.
			AssignDefaultIfNecessary();
			RaisePropertyChanged("Values");
			RaisePropertyChanged("Keyword");
			RaisePropertyChanged("HasValue");
			RaisePropertyChanged("IsValid");
		}

		/// <summary>
		/// The remaining suggested value after removing the user selected values
		/// </summary>
		public string[] SuggestedValues
		{
			get
			{
				if (Template?.PredefinedValues == null)
					return null;
				List<string> suggestedValues = new List<string>(Template.PredefinedValues);
				if (Values != null)
				{
					List<string> selectedValues = new List<string>(Values);
					// Values already selected are hidden from the suggestions, which also follow
					// the template's current filter.
					suggestedValues.RemoveAll(x => selectedValues.Contains(x));
				}
				return suggestedValues.ToArray();
			}
		}

		/// <summary>
		/// Assigns a default value if no value has been assigned
		/// </summary>
		protected void AssignDefaultIfNecessary()
		{
			if (m_template.IsOptional)
				return;
			if (m_values != null && m_values.Count != 0)
				return;
			// A required category with no default stays empty, so IsValid stays false until the
			// user picks a value.
			if (!string.IsNullOrEmpty(m_template.DefaultValue))
				m_values.Add(m_template.DefaultValue);
		}

		/// <summary>
		/// Sets the restore point to the current point
		/// </summary>
		public void SetRestorePoint()
		{
			// A copy is stored so that later adds and removes leave the restore point unchanged.
			m_restorationValues = new List<string>(m_values);
		}

		/// <summary>
		/// Restores the current value to the stored restore point
		/// </summary>
		public void Restore()
		{
			// A new copy is taken, so the restore point can be applied again later.
			m_values = new List<string>(m_restorationValues);
			RaisePropertyChanged("Values");
			RaisePropertyChanged("Keyword");
			RaisePropertyChanged("HasValue");
			RaisePropertyChanged("IsValid");
		}

	}
}
