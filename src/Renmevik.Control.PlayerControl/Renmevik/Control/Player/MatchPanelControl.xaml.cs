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
			this.m_hyperlinkEditorControl.Init (((Renmevik.ViewModel.Player.CommentViewModel) matchPanelViewModel.CommentViewModel).HyperlinkEditorViewModel, commandBindings);
			// The tabs' commands are the local commands of the sub view models they show.
			foreach (object subViewModel in new object[] { matchPanelViewModel.CommentViewModel, matchPanelViewModel.AttachmentViewModel, matchPanelViewModel.EmbedViewModel })
				((Renmevik.Windows.Input.ICommandBinding) subViewModel).AddLocalCommandsTo (this.CommandBindings);
			this.SetDataContext ();
		}

		/// <summary>
		/// A text box's selection cannot be bound: each comment box hands its own to the comment
		/// view model, which opens the hyperlink editor over it.
		/// </summary>
		void NewCommentTextBox_SelectionChanged (object sender, System.Windows.RoutedEventArgs e)
		{
			var textBox = (System.Windows.Controls.TextBox) sender;
			var commentViewModel = textBox.DataContext as Renmevik.ViewModel.Player.CommentViewModel;
			if (commentViewModel != null) {
				commentViewModel.NewCommentSelectionStart = textBox.SelectionStart;
				commentViewModel.NewCommentSelectionLength = textBox.SelectionLength;
			}
		}

		void EditedCommentTextBox_SelectionChanged (object sender, System.Windows.RoutedEventArgs e)
		{
			var textBox = (System.Windows.Controls.TextBox) sender;
			var commentViewModel = textBox.DataContext as Renmevik.ViewModel.Player.CommentViewModel;
			if (commentViewModel != null) {
				commentViewModel.EditedCommentSelectionStart = textBox.SelectionStart;
				commentViewModel.EditedCommentSelectionLength = textBox.SelectionLength;
			}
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
