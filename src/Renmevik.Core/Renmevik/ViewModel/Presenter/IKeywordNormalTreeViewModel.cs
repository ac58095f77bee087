/*
 * Contract for the plain keyword tree. Its Init takes only a presenter context and a library data
 * retriever factory, and Filter sits alongside refresh.
 */
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Presenter
{
	public interface IKeywordNormalTreeViewModel : IFilterTreeViewModel, IRefreshableViewModel
	{
		void Init(IPresenterContext presenterContext, ILibraryDataRetrieverFactory dataRetrieverFactory);
		void Filter();
	}
}
