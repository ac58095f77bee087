namespace Renmevik.Control.Player
{
	/// <summary>
	/// The match panel of the player (below the video, embedded over it, or beside it in full
	/// screen); while the item is being edited it shows the editor of its name, description and
	/// keywords.
	/// </summary>
	public partial class MatchPanelControl : Renmevik.Control.Common.DFUserControl
	{
		public MatchPanelControl ()
		{
			InitializeComponent ();
		}

		public void Init (Renmevik.ViewModel.Player.IMatchPanelViewModel matchPanelViewModel, System.Windows.Input.CommandBindingCollection commandBindings)
		{
			base.Init (matchPanelViewModel, commandBindings);
			this.m_presenterItemInfoEditControl.Init (matchPanelViewModel.PresenterItemInfoEditViewModel, commandBindings);
			this.SetDataContext ();
		}
	}
}
