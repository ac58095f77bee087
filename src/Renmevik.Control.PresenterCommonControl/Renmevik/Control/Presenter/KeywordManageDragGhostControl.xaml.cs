using System.Windows;
using System.Windows.Controls;
using Renmevik.Control.Common;

namespace Renmevik.Control.Presenter
{
	/// <summary>
	/// Drag ghost of keywords and tray items: the dragged element's feedback with, below it, the
	/// hint of the drop target under the pointer.
	/// </summary>
	public partial class KeywordManageDragGhostControl : UserControl, IDragSourceGhost
	{
		public KeywordManageDragGhostControl()
		{
			InitializeComponent();

			// The ghost is its own DataContext, so its XAML binds to VisualFeedback and
			// HintUIElement.
			DataContext = this;
		}

		public UIElement GetGhost()
		{
			return this;
		}

		public UIElement VisualFeedback
		{
			get { return (UIElement)GetValue(VisualFeedbackProperty); }
			set { SetValue(VisualFeedbackProperty, value); }
		}
		public static readonly DependencyProperty VisualFeedbackProperty =
			DependencyProperty.Register("VisualFeedback", typeof(UIElement), typeof(KeywordManageDragGhostControl), new PropertyMetadata(null));

		public UIElement HintUIElement
		{
			get { return (UIElement)GetValue(HintUIElementProperty); }
			set { SetValue(HintUIElementProperty, value); }
		}
		public static readonly DependencyProperty HintUIElementProperty =
			DependencyProperty.Register("HintUIElement", typeof(UIElement), typeof(KeywordManageDragGhostControl), new PropertyMetadata(null));
	}
}
