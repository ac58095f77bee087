namespace Renmevik.ViewModel.Session
{
	using System.Collections.Generic;

	using Renmevik.LibraryCore.WebServices;

	public class KeywordTemplateViewModel : ViewModelBase, IKeywordTemplateViewModel
	{
		#region Ctor

		public KeywordTemplateViewModel(KeywordTemplateItem templateItem)
		{
			m_templateItem = templateItem;
			// The values are copied, so AddValue extends this list without changing the template
			// item's own list.
			m_predefinedValues = m_templateItem.ValueList != null ? new List<string>(m_templateItem.ValueList) : new List<string>();
		}

		#endregion

		public string Category
		{
			get
			{
				return m_templateItem.CategoryKeyword;
			}
		}

		public string DefaultValue
		{
			get
			{
				return m_templateItem.DefaultValue;
			}
		}

		public bool IsOptional
		{
			get
			{
				return m_templateItem.IsOptional;
			}
		}

		private readonly object accesslock = new object();
		public string[] PredefinedValues
		{
			get
			{
				// A template with no value list yields null even after values were added, which
				// tells it apart from an empty filtered result.
				if (m_templateItem.ValueList == null)
					return null;
				if (string.IsNullOrEmpty(m_filterString))
					return m_predefinedValues.ToArray();
				// The filtered result is cached until Filter or ClearFilter sets it back to null;
				// the lock keeps reset and rebuild from overlapping.
				lock (accesslock)
				{
					if (m_predefinedFilteredValues == null)
					{
						// Matching is by substring and case-sensitive, so the filter "ab" matches
						// "cab" but not "AB".
						var predicate = new System.Predicate<string>(x => (x.Contains(m_filterString)));
						m_predefinedFilteredValues = m_predefinedValues.FindAll(predicate);
					}
					return m_predefinedFilteredValues.ToArray();
				}
			}
		}

		public bool CanAddValue
		{
			get
			{
				return m_templateItem.ValueListValidity == KeywordTemplateItem.ValueListValidityEnum.Proposed;
			}
		}

		public void AddValue(string value)
		{
			if (!CanAddValue)
				return;

			if (string.IsNullOrEmpty(value))
				return;

			if (m_predefinedValues.Contains(value))
				return;

			// A value added here clears the cached filtered list, so the next read rebuilds it.
			m_predefinedValues.Add(value);
			lock (accesslock)
			{
				m_predefinedFilteredValues = null;
			}
			RaisePropertyChanged("PredefinedValues");

		}

		public string Filter
		{
			get
			{
				return m_filterString;
			}
			set
			{
				// Avoid refresh when the value hasn't changed
				if (m_filterString == value)
					return;

				m_filterString = value;

				// Invalidate the filter for the values
				lock (accesslock)
				{
					m_predefinedFilteredValues = null;
				}

				RaisePropertyChanged("Filter");
				RaisePropertyChanged("PredefinedValues");
			}
		}

		public void ClearFilter()
		{
			if (string.IsNullOrEmpty(m_filterString))
				return;
			m_filterString = null;

			// Invalidate the filter for the values
			lock (accesslock)
			{
				m_predefinedFilteredValues = null;
			}

			RaisePropertyChanged("Filter");
			RaisePropertyChanged("PredefinedValues");

		}

		#region Private Attributes and Methods

		// Predefined values received from the web Service corresponding to the Category for the filterable comboBox
		private List<string> m_predefinedValues = null;
		// Filtered values
		private List<string> m_predefinedFilteredValues = null;
		// Store the string for filter
		private string m_filterString = null;
		// Current instance of KeywordTemplateItem
		private KeywordTemplateItem m_templateItem;
		#endregion
	}
}
