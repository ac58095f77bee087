using System.Windows;

namespace Renmevik.ViewModel.Organizer
{
	/// <summary>
	/// Definesize of thumbnail
	/// </summary>
public enum OrganizerModuleLayoutEnum
	{
		/// <summary>
		/// Large is zero and so the default size; reordering changes stored numeric values.
		/// </summary>
		Large,
		Small
	}
}
