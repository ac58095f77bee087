namespace Renmevik.Application.EasyCaptureBase
{
	public partial class PublisherWizardViewModelBase
	{
		/// <summary>
		/// Shows the share page of the document: its share item. The share page is the last one:
		/// CurrentPage does not leave it.
		/// </summary>
		void DisplayShareView()
		{
			CurrentPage = ShareItem;
		}

		/// <summary>
		/// The keyword pages are offered when the destination channel has keyword templates.
		/// </summary>
		public bool CanEditKeywords
		{
			get { return m_documentPublisherViewModel != null && m_documentPublisherViewModel.TemplatedKeywordsViewModel.HasTemplates; }
		}

		/// <summary>
		/// Shows the list of the keyword categories of the publication.
		/// </summary>
		public void EditKeywords()
		{
			CurrentPage = m_documentPublisherViewModel.TemplatedKeywordsViewModel;
		}

		/// <summary>
		/// Shows the values of one keyword category of that list.
		/// </summary>
		public void EditKeywordItem(Renmevik.ViewModel.Session.ITemplatedKeywordEditViewModel keywordItem)
		{
			CurrentPage = keywordItem;
		}
	}
}
