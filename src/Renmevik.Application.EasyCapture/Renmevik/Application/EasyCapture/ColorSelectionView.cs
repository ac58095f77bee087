/*
 * Builds a grid of ColorButton children from a drawing view model's three palettes: colors, stroke
 * thicknesses and font sizes. Font size buttons are laid out leftmost, then stroke thicknesses,
 * then colors. Setting DrawingViewModel creates the buttons, and RegisterUIEventHandlers hooks
 * clicks only on the children that exist at that moment, so it must be called afterwards.
 * Button_Click, OnLayout and CreateView all walk the children with one running index in the same
 * palette order, which is how a clicked child maps back to its palette entry. Size repeats
 * OnLayout's column arithmetic so that OnMeasure reports the grid's full extent.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using Renmevik.Model.Drawing;
using Renmevik.ViewModel.Tagger;

using Color = Android.Graphics.Color;

namespace Renmevik.Application.EasyCapture {
	/// <summary>
	/// Class representing a color view.
	/// </summary>
	public class ColorSelectionView : ViewGroup {
		#region Events

		/// <summary>
		/// Raised from Button_Click with the palette entry at the clicked position; the color event
		/// passes the ColorPalette element itself, not an Android color.
		/// </summary>
		public event ColorSelectedHandler ColorSelected;
		public event StrokeThicknessSelectedHandler StrokeThicknessSelected;
		public event FontSizeSelectedHandler FontSizeSelected;

		#endregion

		#region Construction

		public ColorSelectionView(Context context) : base(context) {
			Initialize();
		}

		public ColorSelectionView(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) {
			Initialize();
		}

		public ColorSelectionView(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) {
			Initialize();
		}

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

		private void Initialize() {
			// Default height of four buttons; every constructor sets it.
			m_rowCount = 4;
		}

		#endregion


		#region Drawing view model
		private IDrawingViewModel m_drawingViewModel;

		public IDrawingViewModel DrawingViewModel {
			get {
				return m_drawingViewModel;
			}
			set {
				m_drawingViewModel = value;

				if (m_drawingViewModel != null) {
					// Only a non-null model builds buttons; setting null leaves the existing
					// children in place.
					CreateView();
				}
			}
		}

		#endregion

		#region Row count

		/// <summary>
		/// Number of rows for the view.
		/// </summary>
		private int m_rowCount;

		/// <summary>
		/// Number of rows for the view.
		/// </summary>
		public int RowCount {
			get {
				return m_rowCount;
			}
			set {
				// Used as a divisor in OnLayout and Size, so it must be above zero.
				m_rowCount = value;
				Invalidate();
			}
		}

		#endregion


		#region Event handling

		/// <summary>
		/// Register UI event handlers.
		/// </summary>
		/// <param name="register"></param>
		public void RegisterUIEventHandlers(bool register) {
			if (m_drawingViewModel != null) {
				// Only current children get the handler; passing false removes an equal delegate
				// built from the same method and target.
				int numChildren = ChildCount;
				for (int i = 0; i < numChildren; i++) {
					View child = GetChildAt(i);
					if (child != null) {
						if (register) {
							child.Click += new EventHandler(Button_Click);
						}
						else {
							child.Click -= new EventHandler(Button_Click);
						}
					}
				}
			}
		}

		private void Button_Click(object sender, EventArgs e) {
			if (m_drawingViewModel != null) {
				// Advances across all three loops, matching the order in which CreateView added
				// the children; a click on a matched button returns even when no one subscribes to
				// the event.
				int currentChildIndex = 0;

				// colors
				for (int i = 0; i < m_drawingViewModel.ColorPalette.Count; i++) {
					View child = GetChildAt(currentChildIndex);
					if (child != null && sender == child) {
						if (ColorSelected != null) {
							ColorSelected(m_drawingViewModel.ColorPalette[i]);
						}

						return;
					}

					currentChildIndex++;
				}

				// stroke thicknesses
				for (int i = 0; i < m_drawingViewModel.StrokeThicknessPalette.Count; i++) {
					View child = GetChildAt(currentChildIndex);
					if (child != null && sender == child) {
						if (StrokeThicknessSelected != null) {
							StrokeThicknessSelected(m_drawingViewModel.StrokeThicknessPalette[i]);
						}

						return;
					}

					currentChildIndex++;
				}

				// font sizes
				for (int i = 0; i < m_drawingViewModel.FontSizePalette.Count; i++) {
					View child = GetChildAt(currentChildIndex);
					if (child != null && sender == child) {
						if (FontSizeSelected != null) {
							FontSizeSelected(m_drawingViewModel.FontSizePalette[i]);
						}

						return;
					}

					currentChildIndex++;
				}
			}
		}

		#endregion

		#region View creation

		private void CreateView() {
			// create colors
			for (int i = 0; i < m_drawingViewModel.ColorPalette.Count; i++) {
				// Colors go through UIHelper.GetColor; the stroke and font buttons below are
				// always drawn in white.
				ColorButton colorButton = new ColorButton(Context, true, false, false);
				colorButton.Update(UIHelper.GetColor(m_drawingViewModel.ColorPalette[i].Color), 0, 0);

				AddView(colorButton);
			}

			// create stroke thicknesses
			for (int i = 0; i < m_drawingViewModel.StrokeThicknessPalette.Count; i++) {
				ColorButton strokeThicknessButton = new ColorButton(Context, false, true, false);
				strokeThicknessButton.Update(Color.White, m_drawingViewModel.StrokeThicknessPalette[i], 0);

				AddView(strokeThicknessButton);
			}

			// create font sizes
			for (int i = 0; i < m_drawingViewModel.FontSizePalette.Count; i++) {
				ColorButton fontSizeButton = new ColorButton(Context, false, false, true);
				fontSizeButton.Update(Color.White, 0, m_drawingViewModel.FontSizePalette[i]);

				AddView(fontSizeButton);
			}
		}

		#endregion

		#region On layout

		protected override void OnLayout(bool changed, int left, int top, int right, int bottom) {
			if (m_drawingViewModel == null) {
				return;
			}

			// Every button is a 50 point square, converted to pixels.
			int buttonWidth = UIHelper.PointsToPixels(Context, 50);
			int buttonHeight = UIHelper.PointsToPixels(Context, 50);
			int currentChildIndex = 0;

			// colors
			int numRowsColor = (((m_drawingViewModel.ColorPalette.Count - 1) / m_rowCount) + 1);
			int numRowsStrokeThickness = m_drawingViewModel.CanModifyStrokeThickness ? (((m_drawingViewModel.StrokeThicknessPalette.Count - 1) / m_rowCount) + 1) : 0;
			int numRowsFontSize = m_drawingViewModel.CanModifyFontSize ? (((m_drawingViewModel.FontSizePalette.Count - 1) / m_rowCount) + 1) : 0;

			// Colors sit to the right of the font size and stroke columns.
			int xOffset = buttonWidth * (numRowsStrokeThickness + numRowsFontSize);

			for (int i = 0; i < m_drawingViewModel.ColorPalette.Count; i++) {
				// Entries fill rows of numRowsColor buttons: with 3 columns, item 7 lands at
				// column 1, row 2.
				int x = xOffset + ((i % numRowsColor) * buttonWidth);
				int y = (i / numRowsColor) * buttonHeight;

				View child = GetChildAt(currentChildIndex);
				if (child != null) {
					child.Layout(x, y, x + buttonWidth, y + buttonHeight);
				}

				currentChildIndex++;
			}

			// stroke thicknesses
			xOffset = buttonWidth * numRowsFontSize;

			for (int i = 0; i < m_drawingViewModel.StrokeThicknessPalette.Count; i++) {
				View child = GetChildAt(currentChildIndex);
				if (child != null) {
					// With modification disabled, the button is hidden with Gone instead of
					// placed, but the index still advances so later palettes keep their positions.
					if (numRowsStrokeThickness > 0) {
						int x = xOffset + ((i % numRowsStrokeThickness) * buttonWidth);
						int y = (i / numRowsStrokeThickness) * buttonHeight;

						child.Visibility = ViewStates.Visible;
						child.Layout(x, y, x + buttonWidth, y + buttonHeight);
					}
					else {
						child.Visibility = ViewStates.Gone;
					}
				}

				currentChildIndex++;
			}

			// font sizes
			xOffset = 0;

			for (int i = 0; i < m_drawingViewModel.FontSizePalette.Count; i++) {
				View child = GetChildAt(currentChildIndex);
				if (child != null) {
					if (numRowsFontSize > 0) {
						int x = xOffset + ((i % numRowsFontSize) * buttonWidth);
						int y = (i / numRowsFontSize) * buttonHeight;

						child.Visibility = ViewStates.Visible;
						child.Layout(x, y, x + buttonWidth, y + buttonHeight);
					}
					else {
						child.Visibility = ViewStates.Gone;
					}
				}

				currentChildIndex++;
			}
		}

		#endregion

		public Point Size {
			get {
				if (m_drawingViewModel == null || m_drawingViewModel.ColorPalette.Count + m_drawingViewModel.StrokeThicknessPalette.Count + m_drawingViewModel.FontSizePalette.Count == 0) {
					// With no view model, or with all palettes empty, there is nothing to size.
					return null;
				}

				// Always RowCount buttons tall, even when fewer rows are used.
				int height = m_rowCount * UIHelper.PointsToPixels(Context, 50);

				int numRowsColor = (((m_drawingViewModel.ColorPalette.Count - 1) / m_rowCount) + 1);
				int width = numRowsColor * UIHelper.PointsToPixels(Context, 50);

				int numRowsStrokeThickness = m_drawingViewModel.CanModifyStrokeThickness ? (((m_drawingViewModel.StrokeThicknessPalette.Count - 1) / m_rowCount) + 1) : 0;
				width += numRowsStrokeThickness * UIHelper.PointsToPixels(Context, 50);

				int numRowsFontSize = m_drawingViewModel.CanModifyFontSize ? (((m_drawingViewModel.FontSizePalette.Count - 1) / m_rowCount) + 1) : 0;
				width += numRowsFontSize * UIHelper.PointsToPixels(Context, 50);

				return new Point(width, height);
			}
		}

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) {
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

			// A null Size keeps the measurement made by base.OnMeasure.
			if (Size != null) {
				Point size = Size;
				SetMeasuredDimension(size.X, size.Y);
			}
		}
	}
}
