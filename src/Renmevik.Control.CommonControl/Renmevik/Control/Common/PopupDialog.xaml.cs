/*
 * A user control that shows a title and hosted content and displays itself by adding itself to the
 * shared PopupDialogModalCanvas.Instance canvas, placed through Canvas.Left and Canvas.Top. The
 * dependency property callbacks push each new value into the named content presenter, the title
 * text block or the stored position. Show, for modal styles, hooks mouse handlers on the shared
 * canvas and gives it a background. Close undoes this, raises PopupClosed and removes the control.
 * Clicks on the canvas that land outside this popup are reported through ClickOutside, and
 * ComputePopupPosition places a popup under a button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Renmevik.Common;
using Renmevik.Windows;
using Renmevik.Windows.Controls;

namespace Renmevik.Control.Common
{
	public partial class PopupDialog : UserControl
	{
		public event MouseEventHandler ClickOutside = null;

		public event EventHandler PopupClosed = null;

		/// <summary>
		/// Style passed to the last Show call; Close and other popups' IsOtherModalPopupOpen read
		/// it to tell whether this popup is modal.
		/// </summary>
		private DialogStyle m_dialogStyle;
		/// <summary>
		/// Last value set through PopupPosition, kept so that Show can apply it again.
		/// </summary>
		private Point m_popupPosition;

		public PopupDialog()
		{
			this.InitializeComponent();
		}

		#region Dependency Properties

		public UIElement PopupContent
		{
			get { return (UIElement) GetValue(PopupContentProperty); }
			set { SetValue(PopupContentProperty, value); }
		}
		public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register("PopupContent",
																	   typeof(UIElement),
																	   typeof(PopupDialog), new PropertyMetadata(PopupContentPropertyChanged));
		public static void PopupContentPropertyChanged(DependencyObject d,
											 DependencyPropertyChangedEventArgs e)
		{
			PopupDialog dialog = d as PopupDialog;
			if (dialog is PopupDialog)
			{
				dialog.PopupContent_private = e.NewValue as UIElement;
			}
		}
		protected UIElement PopupContent_private
		{
			set
			{
				m_content_ContentPresenter.Content = value;
			}
		}

		public string PopupTitle
		{
			get { return (string) GetValue(PopupTitleProperty); }
			set { SetValue(PopupTitleProperty, value); }
		}
		public static readonly DependencyProperty PopupTitleProperty = DependencyProperty.Register("PopupTitle",
																	   typeof(string),
																	   typeof(PopupDialog), new PropertyMetadata(PopupTitlePropertyChanged));
		public static void PopupTitlePropertyChanged(DependencyObject d,
											 DependencyPropertyChangedEventArgs e)
		{
			PopupDialog dialog = d as PopupDialog;
			if (dialog is PopupDialog)
			{
				dialog.PopupTitle_private = (string) e.NewValue;
			}
		}
		protected string PopupTitle_private
		{
			set
			{
				m_title_TextBlock.Text = value;
			}
		}

		public Point PopupPosition
		{
			get { return (Point) GetValue(PopupPositionProperty); }
			set { SetValue(PopupPositionProperty, value); }
		}
		public static readonly DependencyProperty PopupPositionProperty = DependencyProperty.Register("PopupPosition",
																	   typeof(Point),
																	   typeof(PopupDialog), new PropertyMetadata(PopupPositionPropertyChanged));
		public static void PopupPositionPropertyChanged(DependencyObject d,
									DependencyPropertyChangedEventArgs e)
		{
			PopupDialog dialog = d as PopupDialog;
			if (dialog is PopupDialog)
			{
				dialog.PopupPosition_private = (Point)e.NewValue;
			}
		}
		protected Point PopupPosition_private
		{
			set
			{
				m_popupPosition = value;

				// These attached properties take effect only while the control is a child of the
				// canvas, which Show arranges.
				SetValue(Canvas.LeftProperty, m_popupPosition.X);
				SetValue(Canvas.TopProperty, m_popupPosition.Y);
			}
		}
		#endregion

		public void Show(DialogStyle style)
		{
			m_dialogStyle = style;

			// Only the two modal styles hook the canvas; NonModal leaves its handlers and
			// background unchanged.
			switch (m_dialogStyle)
			{
				case DialogStyle.Modal:
					PopupDialogModalCanvas.Instance.MouseLeftButtonDown += Instance_MouseLeftButtonDown;
					PopupDialogModalCanvas.Instance.MouseLeftButtonUp += Instance_MouseLeftButtonUp;
					// Alpha 0x01 keeps the canvas practically invisible, but a non-null brush lets
					// it receive clicks across its whole area.
					PopupDialogModalCanvas.Instance.Background = new SolidColorBrush(Color.FromArgb(0x01, 0x00, 0x00, 0x00));
					break;
				case DialogStyle.ModalDimmed:
					PopupDialogModalCanvas.Instance.MouseLeftButtonDown += Instance_MouseLeftButtonDown;
					PopupDialogModalCanvas.Instance.MouseLeftButtonUp += Instance_MouseLeftButtonUp;
					// Alpha 0x20 gives a faint grey veil that dims what lies behind the popup.
					PopupDialogModalCanvas.Instance.Background = new SolidColorBrush(Color.FromArgb(0x20, 0x80, 0x80, 0x80));
					break;
				case DialogStyle.NonModal:
					break;
			}

			// Without a PopupPosition ever set, this places the popup at (0,0) on the canvas.
			SetValue(Canvas.LeftProperty, m_popupPosition.X);
			SetValue(Canvas.TopProperty, m_popupPosition.Y);
			
			// The control can have only one parent, so Show should not be called again before
			// Close.
			PopupDialogModalCanvas.Instance.Children.Add(this);
		}

		public void Close()
		{
			if(m_dialogStyle != DialogStyle.NonModal)
			{
				PopupDialogModalCanvas.Instance.MouseLeftButtonDown -= Instance_MouseLeftButtonDown;
				PopupDialogModalCanvas.Instance.MouseLeftButtonUp -= Instance_MouseLeftButtonUp;
				// The background is shared by all popups, so it is cleared only when no other
				// modal popup remains; this popup is still a child here and is skipped by
				// reference.
				if (!IsOtherModalPopupOpen())
					PopupDialogModalCanvas.Instance.Background = null;
			}

			// Raised before removal, so handlers still find the popup on the canvas.
			if (PopupClosed != null)
			{
				PopupClosed(this, new EventArgs());
			}
			PopupDialogModalCanvas.Instance.Children.Remove(this);
		}

		public static void CloseContainerPopup(UIElement containedElement)
		{
			Guard.ArgumentNull("containedElement", containedElement);

			// Walks up the visual parents of the element; if none is a PopupDialog, nothing
			// happens.
			PopupDialog popup = DFVisualUtilities.FindParent<PopupDialog>(containedElement);
			if (popup != null)
				popup.Close();
		}

		private void Close_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private bool IsOtherModalPopupOpen()
		{
			foreach (UIElement child in PopupDialogModalCanvas.Instance.Children)
			{
				PopupDialog other = child as PopupDialog;
				if (other != null && other != this && other.m_dialogStyle != DialogStyle.NonModal)
					return true;
			}
			return false;
		}

		private void Instance_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Marks the press as handled so it does not reach anything further up.
			e.Handled = true;
		}

		private void Instance_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// The click source is either the popup itself or something inside one, found by
			// walking its parents; a click on bare canvas leaves popup null.
			PopupDialog popup = e.OriginalSource as PopupDialog;
			if (popup == null)
			{
				popup = DFVisualUtilities.FindParent<PopupDialog>(e.OriginalSource as DependencyObject);
			}

			// Clicks inside another popup also count as outside this one.
			if (popup != this && ClickOutside != null)
			{
				//use a dispatcher in case someone wants to change the collection we are looping on
				this.Dispatcher.BeginInvoke((Action)(() => ClickOutside(this, e)));
			}
			e.Handled = true;
		}

		/// <summary>
		/// Returns a position on the shared canvas; sender is expected to be a Button. Example:
		/// button at (900,100), 80x30, canvas at (0,0), application 1000x800, popup 200x150, delta
		/// 0: 900+200 exceeds 1000, so left becomes 900-200+80=780, right-aligned with the button;
		/// 100+30+150 fits, so top is 130.
		/// </summary>
		public static Point ComputePopupPosition(object sender, double popupWidth, double popupHeight, int delta = 0)
		{
			Button senderButton = sender as Button;

			Point positionInApplication = MouseHelper.GetAbsolutePosition(senderButton);
			Size applicationSize = DFUserControl.SystemUIHandlerStatic.ApplicationInfo.ApplicationSize;
			Point modalDialogPosition = MouseHelper.GetAbsolutePosition(PopupDialogModalCanvas.Instance);

			double top = positionInApplication.Y;
			double left = positionInApplication.X;

			double subMenuLeft = left - modalDialogPosition.X;
			// A popup wider than the application is never flipped.
			if (popupWidth < applicationSize.Width && left + popupWidth - modalDialogPosition.X > applicationSize.Width)
			{
				// The submenu is outside of the application space on the right
				// we compute the postion as if it was showing on the left
				subMenuLeft = left - popupWidth + senderButton.ActualWidth - modalDialogPosition.X;
			}
			double subMenuTop = top + senderButton.ActualHeight + delta - modalDialogPosition.Y;

			// When flipped upward, delta is kept as a gap above the button instead of below it.
			if (popupHeight < applicationSize.Height && top + senderButton.ActualHeight + popupHeight + delta - modalDialogPosition.Y > applicationSize.Height)
			{
				// The submenu is outside of the application space on the bottom
				// we compute the postion as if it was showing on the top
				subMenuTop = top - popupHeight - delta - modalDialogPosition.Y;
			}

			return new Point(subMenuLeft, subMenuTop);
		}
	}
}
