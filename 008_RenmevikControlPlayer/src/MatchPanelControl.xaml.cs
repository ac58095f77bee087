namespace Renmevik.Control.Player
{
	/// <summary>
	/// The match panel of the player (below the video, embedded over it, or beside it in full
	/// screen): a tab for each MatchPanelTabEnum value (item info, item editor, comments,
	/// downloads, attachments, embed code), each bound to its sub view model.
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
			// The tabs' commands are the local commands of the sub view models they show.
			foreach (object subViewModel in new object[] { matchPanelViewModel.CommentViewModel, matchPanelViewModel.AttachmentViewModel, matchPanelViewModel.EmbedViewModel })
				((Renmevik.Windows.Input.ICommandBinding) subViewModel).AddLocalCommandsTo (this.CommandBindings);
			this.SetDataContext ();
		}

		/// <summary>
		/// A download or attachment link opens the file's address.
		/// </summary>
		void FileLink_Click (object sender, System.Windows.RoutedEventArgs e)
		{
			System.Diagnostics.Process.Start (((Renmevik.Library.Base.DownloadFileInfo) ((System.Windows.FrameworkElement) sender).DataContext).DirectUrl);
		}
	}
}
