/*
 * A service view model that exposes the presenter context read-only.
 */
using Renmevik.Model.Presenter;

namespace Renmevik.ViewModel.Presenter
{
	public interface IPresenterContextProvider : IServiceViewModel
	{
		IPresenterContext PresenterContext { get; }
	}
}
