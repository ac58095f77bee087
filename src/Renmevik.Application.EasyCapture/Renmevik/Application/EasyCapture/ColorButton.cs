/*
 * Draws one palette swatch as a ViewGroup in one of three modes chosen by the constructor flags: a
 * filled color square, a horizontal bar whose height follows a stroke thickness, or a serif letter
 * "a" sized by a font size. Update sets the color, picks which child is visible and stores the
 * thickness, then requests layout. OnLayout positions only the visible children, using the stored
 * thickness and the text view's resulting pixel size, so Update must run before layout for the bar
 * and the letter to get their sizes.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

using Renmevik.Common;

using Color = Android.Graphics.Color;


namespace Renmevik.Application.EasyCapture {
	/// <summary>
	/// Class representing a color button.
	/// </summary>
	public class ColorButton : ViewGroup {
		/// <summary>
		/// Each child view stays null when its constructor flag is false, so every method checks
		/// for null before using it.
		/// </summary>
		private View m_colorView;
		private View m_strokeThicknessView;
		private TextView m_fontSizeView;
		/// <summary>
		/// Kept from the last Update because OnLayout, which runs later, derives the bar height
		/// from it.
		/// </summary>
		private double m_strokeThickness;

		public ColorButton(Context context, bool withColor, bool withStrokeThickness, bool withFontSize) : base(context) {
			Initialize(context, withColor, withStrokeThickness, withFontSize);
		}

		private void Initialize(Context context, bool withColor, bool withStrokeThickness, bool withFontSize) {
			SetBackgroundColor(Color.Transparent);

			if (withColor) {
				m_colorView = new View(context);
				AddView(m_colorView);
			}

			if (withStrokeThickness) {
				m_strokeThicknessView = new View(context);
				// Only an initial color; Update replaces it with the given color.
				m_strokeThicknessView.SetBackgroundColor(Color.White);
				AddView(m_strokeThicknessView);
			}

			if (withFontSize) {
				m_fontSizeView = new TextView(context);
				m_fontSizeView.Text = "a";
				m_fontSizeView.SetTextColor(Color.White);
				m_fontSizeView.SetMaxLines(1);
				m_fontSizeView.SetBackgroundColor(Color.Transparent);
				m_fontSizeView.Gravity = GravityFlags.Center;
				m_fontSizeView.TextAlignment = TextAlignment.Gravity;
				m_fontSizeView.SetTypeface(Typeface.Serif, TypefaceStyle.Normal);
				AddView(m_fontSizeView);
			}
		}

		public void Update(Color color, double strokeThickness, double fontSize) {
			// update color view
			if (m_colorView != null) {
				m_colorView.SetBackgroundColor(color);

				// The plain swatch shows only when neither a thickness nor a font size is given:
				// Update(c, 0, 0) shows it, and Update(c, 1.5, 0) hides it.
				if (strokeThickness == 0 && fontSize == 0) {
					m_colorView.Visibility = ViewStates.Visible;
				}
				else {
					m_colorView.Visibility = ViewStates.Invisible;
				}
			}

			// update stroke thickness view
			m_strokeThickness = strokeThickness;
			if (m_strokeThicknessView != null) {
				m_strokeThicknessView.SetBackgroundColor(color);

				if (m_strokeThickness > 0) {
					m_strokeThicknessView.Visibility = ViewStates.Visible;
				}
				else {
					m_strokeThicknessView.Visibility = ViewStates.Invisible;
				}
			}

			// update font size view
			if (m_fontSizeView != null) {
				m_fontSizeView.SetTextColor(color);

				// When a button has both a bar and a letter, a visible bar wins, so the letter
				// needs fontSize > 0 and no visible bar.
				if (fontSize > 0 && (m_strokeThicknessView == null || m_strokeThicknessView.Visibility != ViewStates.Visible)) {
					// The size in points is three times the font size, so a font size of 4 gives
					// 12 pt.
					m_fontSizeView.SetTextSize(Android.Util.ComplexUnitType.Pt, (float)(fontSize * 3.0));

					m_fontSizeView.Visibility = ViewStates.Visible;
				}
				else {
					m_fontSizeView.Visibility = ViewStates.Invisible;
				}
			}

			// request layout
			RequestLayout();
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b) {
			// color view
			if (m_colorView != null) {
				int xMargin = 16;
				int yMargin = 16;

				// Child coordinates are relative to this view, so r - l is its width; the swatch
				// is inset 16 px on every side.
				m_colorView.Layout(xMargin, yMargin, r - l - xMargin, b - t - yMargin);
			}

			// stroke thickness view
			if (m_strokeThicknessView != null) {
				if (m_strokeThicknessView.Visibility == ViewStates.Visible) {
					// line
					double lineThicknessFactor = 30.0; // in pixels
					int lineMargin = 28; // in pixels
					// A thickness of 0.5 gives a 15 px bar; in a 100 px tall button the offset is
					// 42, so the bar spans 42..58 and stays vertically centered.
					int lineThickness = (int)(m_strokeThickness * lineThicknessFactor);
					int lineOffset = (b - t - lineThickness) / 2;

					m_strokeThicknessView.Layout(lineMargin, lineOffset, r - l - lineMargin, b - t - lineOffset);
				}
			}

			// font size view
			if (m_fontSizeView != null) {
				if (m_fontSizeView.Visibility == ViewStates.Visible) {
					int xMargin = 16;
					int yMargin = 4;

					// line
					double availableHeight = (b - t) - (2 * yMargin);
					// TextSize is already in pixels; the 1.5 factor leaves room around the glyph,
					// capped below at the available height.
					double fontHeight = m_fontSizeView.TextSize * 1.5;

					if (fontHeight > availableHeight) {
						fontHeight = availableHeight;
					}


					// The center moves up by 5% of the font height. With height 100, the available
					// height is 92; with fontHeight 60, centerY = 4 + (46 - 3) = 47, and the
					// letter spans 17..77.
					int centerY = yMargin + (int)((availableHeight / 2.0) - (fontHeight * 0.05f));
					int motifHeightDiv2 = (int)(fontHeight / 2.0);

					m_fontSizeView.Layout(xMargin, centerY - motifHeightDiv2, r - l - xMargin, centerY + motifHeightDiv2);
				}
			}
		}
	}
}
