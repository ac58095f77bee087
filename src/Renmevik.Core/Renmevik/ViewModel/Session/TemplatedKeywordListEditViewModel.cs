namespace Renmevik.ViewModel.Session
{
	using Renmevik.Common;
	using Renmevik.LibraryCore.WebServices;
	using Renmevik.Library.Base;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;

	public class TemplatedKeywordListEditViewModel : ViewModelBase, ITemplatedKeywordListEditViewModel
	{
		private readonly List<ITemplatedKeywordEditViewModel> m_templatedKeywordEditViewModels = new List<ITemplatedKeywordEditViewModel>();

		#region Ctor

		public TemplatedKeywordListEditViewModel()
		{
		}

		/// <summary>
		/// Builds one child per template item, in the order the templates give them.
		/// </summary>
		public TemplatedKeywordListEditViewModel(KeywordTemplates templates)
		{
			BuildFrom(templates);
		}

		#endregion

		/// <summary>
		/// Sets the KeywordTemplates for this object
		/// </summary>
		public KeywordTemplates KeywordTemplates
		{
			set
			{
				BuildFrom(value);
			}
		}

		/// <summary>
		/// The templated keyword edit viewmodels
		/// </summary>
		public List<ITemplatedKeywordEditViewModel> TemplatedKeywordEditViewModels
		{
			get
			{
				return m_templatedKeywordEditViewModels;
			}
		}


		/// <summary>
		/// Indicates whether or not there are any templates in this object
		/// </summary>
		public bool HasTemplates
		{
			get
			{
				return m_templatedKeywordEditViewModels.Count > 0;
			}
		}

		/// <summary>
		/// The KeywordList of edited values
		/// </summary>
		public KeywordList Keywords
		{
			get
			{
				KeywordList keywords = new KeywordList();
				foreach (ITemplatedKeywordEditViewModel viewModel in m_templatedKeywordEditViewModels)
				{
					// Categories without values add nothing; the combined list is null rather than
					// empty when no category has a value.
					if (viewModel.HasValue && viewModel.Keyword != null)
					{
						keywords.AddRange(viewModel.Keyword);
					}
				}
				if (keywords.Count == 0)
					return null;
				return keywords;
			}
		}


		/// <summary>
		/// Indicates whether or not all sub-viewmodels are valid
		/// </summary>
		public bool IsValid
		{
			get
			{
				// An empty template set counts as valid.
				foreach (ITemplatedKeywordEditViewModel viewModel in m_templatedKeywordEditViewModels)
				{
					if (!viewModel.IsValid)
					{
						return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Constructs the viewmodel from the specified keyword templates
		/// </summary>
		/// <param name="templates"></param>
		protected void BuildFrom(KeywordTemplates templates)
		{
			// Detaches from the old children before building, so replaced children no longer raise
			// IsValid here.
			Clear();
			if (templates != null)
			{
				foreach (KeywordTemplateItem templateItem in templates)
				{
					var keywordViewModel = new TemplatedKeywordEditViewModel(templateItem);
					keywordViewModel.PropertyChanged += OnAKeywordViewModelPropertyChanged;
					m_templatedKeywordEditViewModels.Add(keywordViewModel);
				}
			}
			RaisePropertyChanged("TemplatedKeywordEditViewModels");
			RaisePropertyChanged("IsValid");
			RaisePropertyChanged("HasTemplates");
		}

		/// <summary>
		/// Clears the list
		/// </summary>
		private void Clear()
		{
			foreach (ITemplatedKeywordEditViewModel viewModel in m_templatedKeywordEditViewModels)
			{
				viewModel.PropertyChanged -= OnAKeywordViewModelPropertyChanged;
			}
			m_templatedKeywordEditViewModels.Clear();
		}

		private void OnAKeywordViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only child validity is passed up; other child changes raise nothing on this object.
			if (BindableObject.IsProperty(sender, e, "IsValid"))
				RaisePropertyChanged("IsValid");
		}

		/// <summary>
		/// Sets the restore point to the current point
		/// </summary>
		public void SetRestorePoint()
		{
			foreach (ITemplatedKeywordEditViewModel viewModel in m_templatedKeywordEditViewModels)
			{
				viewModel.SetRestorePoint();
			}
		}

		/// <summary>
		/// Restores the current value to the stored restore point
		/// </summary>
		public void Restore()
		{
			foreach (ITemplatedKeywordEditViewModel viewModel in m_templatedKeywordEditViewModels)
			{
				viewModel.Restore();
			}
		}
	}
}
