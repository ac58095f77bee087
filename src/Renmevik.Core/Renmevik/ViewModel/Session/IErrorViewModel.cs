namespace Renmevik.ViewModel.Session
{
	/// <summary>
	/// State of an error banner. ShowRenmevikTVLink adds a link next to the message.
	/// </summary>
	public interface IErrorViewModel
	{
		bool IsVisible { get; set; }
		string Message { get; set; }
		bool ShowRenmevikTVLink { get; set; }
	}
}
