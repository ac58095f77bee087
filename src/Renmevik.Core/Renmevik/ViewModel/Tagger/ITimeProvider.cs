/*
 * Returns a DataTime value each time GetTime is called.
 */
namespace Renmevik.ViewModel.Tagger
{
	public interface ITimeProvider
	{
		Renmevik.Model.Data.DataTime GetTime();
	}
}
