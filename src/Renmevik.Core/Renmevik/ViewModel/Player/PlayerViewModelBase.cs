using System.ComponentModel;

using Renmevik.ViewModel.Presenter;
using Renmevik.Model.Presenter;
using Renmevik.ViewModel.Session;

namespace Renmevik.ViewModel.Player
{
	/// <summary>
	/// Raised with the requesting view model as sender, so the top-level handler knows which player
	/// asked for the save.
	/// </summary>
	public delegate void ContextSaveHandler(object sender);

	/// <summary>
	/// Main view model for all instances of IPlayer
	/// Doesn't handle command routing because the player has nothing specific to do
	/// </summary>
	public class PlayerViewModelBase : PresenterCommonViewModelBase, IExpandable, INotifyPropertyChanged
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="presenterContext"></param>
		public PlayerViewModelBase(IPresenterContext presenterContext, ISettingsManager settingsManager)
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
			// The change notification is raised on every set, even when the value is unchanged;
			// overrides rely on this setter to notify "IsExpanded".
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
