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
	}
}
