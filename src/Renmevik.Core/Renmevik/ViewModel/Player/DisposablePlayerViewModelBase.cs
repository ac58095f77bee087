using System.ComponentModel;

using Renmevik.ViewModel.Presenter;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// Main view model for all instances of IPlayer
	/// Doesn't handle command routing because the player has nothing specific to do
	/// </summary>
	public class DisposablePlayerViewModelBase : DisposablePresenterCommonViewModelBase, IExpandable, INotifyPropertyChanged
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="presenterContext"></param>
		public DisposablePlayerViewModelBase(IPresenterContext presenterContext, ISettingsManager settingsManager)
			: base(presenterContext)
		{
			this.m_settingsManager = settingsManager;
		}

		#region IExpandable Members

		/// <summary>
		/// Is the player open?
		/// </summary>
		public virtual bool IsExpanded
		{
			get { return m_isExpanded; }
			set
			{
				m_isExpanded = value;
				RaisePropertyChanged("IsExpanded");
			}
		}

		#endregion

		/// <summary>
		/// We request the top level viw model to save the context
		/// </summary>
		public event ContextSaveHandler ContextSaveRequested;

		#region Abstraction

		protected ISettingsManager SettingsManager
		{
			get { return m_settingsManager; }
		}

		/// <summary>
		/// We request the top level viw model to save the context
		/// </summary>
		protected void RequestSaveContext()
		{
			if (ContextSaveRequested != null)
				ContextSaveRequested(this);
		}

		#endregion

		private bool m_isExpanded;
		private ISettingsManager m_settingsManager;
	}
}
