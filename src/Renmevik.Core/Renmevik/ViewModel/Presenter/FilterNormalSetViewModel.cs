/*
 * Wraps a single keyword tree, created in the constructor, and passes its busy state, refresh and
 * activation through. Init must be given a presenter context so the tree is initialised and the
 * set can freeze itself while filter or presenter item lists are retrieved.
 */
using Renmevik.Common;
using Renmevik.Model.Presenter;
using Renmevik.Model.Session;
using System.ComponentModel;

namespace Renmevik.ViewModel.Presenter
{
	public class FilterNormalSetViewModel : ViewModelBase, IFilterNormalSetViewModel, Renmevik.ViewModel.Session.IRefreshableViewModel, Renmevik.ViewModel.IServiceViewModel, Renmevik.ViewModel.IActivatableViewModel
	{
		private IPresenterContext m_presenterContext;

		private KeywordNormalTreeViewModel m_keywordNormalTreeViewModel;

		private bool m_isActivated;

		public IKeywordNormalTreeViewModel KeywordNormalTreeViewModel => m_keywordNormalTreeViewModel;

		/// <summary>
		/// Read straight from the child, which the constructor always creates, so it never needs a
		/// null check.
		/// </summary>
		public bool IsRetrievingData => m_keywordNormalTreeViewModel.IsRetrievingData;

		public FilterNormalSetViewModel()
		{
			m_presenterContext = null;
			m_keywordNormalTreeViewModel = new KeywordNormalTreeViewModel();
			m_isActivated = false;
		}

		/// <summary>
		/// The presenter context is stored before the freeze handler is attached, because the
		/// handler reads it.
		/// </summary>
		public void Init(IPresenterContext presenterContext, ILibraryDataRetrieverFactory dataRetrieverFactory)
		{
			Guard.ArgumentNull("presenterContext", presenterContext);
			m_presenterContext = presenterContext;
			m_presenterContext.FreezeManager.FreezeContextChanged += OnFreezeContextChanged;
			m_keywordNormalTreeViewModel.Init(presenterContext, dataRetrieverFactory);
			m_keywordNormalTreeViewModel.PropertyChanged += OnSubViewModelPropertyChanged;
		}

		public bool CanRefresh => m_keywordNormalTreeViewModel.CanRefresh;

		public void Refresh()
		{
			if (CanRefresh)
			{
				m_keywordNormalTreeViewModel.Refresh();
			}
		}

		public bool IsActivated => m_isActivated;

		/// <summary>
		/// Activation is always passed on, even when the set is already active, but deactivation is
		/// passed on only when the state changes. For example, Activate(true) twice reaches the
		/// tree twice.
		/// </summary>
		public void Activate(bool isActive)
		{
			if (isActive || m_isActivated != isActive)
			{
				m_isActivated = isActive;
				ActivateAll();
			}
		}

		private void ActivateAll()
		{
			m_keywordNormalTreeViewModel.Activate(m_isActivated);
		}

		/// <summary>
		/// Only IsRetrievingData is forwarded.
		/// </summary>
		private void OnSubViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (BindableObject.IsProperty(sender, e, "IsRetrievingData"))
			{
				RaisePropertyChanged("IsRetrievingData");
			}
		}

		private void OnFreezeContextChanged(object sender, FreezeContextChangedArgs e)
		{
			int combinedFreezeContext = m_presenterContext.FreezeManager.CombinedFreezeContext;
			// Frozen while either of these two retrieval bits is set in the combined mask.
			IsFrozen = ((combinedFreezeContext & (int)FreezeContext.OrganizerRetrieveFilterList) != 0 || (combinedFreezeContext & (int)FreezeContext.OrganizerRetrievePresenterItemList) != 0);
		}
	}
}
