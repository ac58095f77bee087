/*
 * Builds a toolbar from a vertical column of four buttons (drawing tool, color, undo, clear) and
 * two selection panels, each of which is attached as a child only while it is expanded. A view
 * model assigned through DrawingViewModel is shared with both panels. Its property changes refresh
 * the button icons and enabled states, and button clicks and panel selections write back into it.
 * The open panel is tracked in one field, and each change to that field is followed by
 * UpdateSubViews. Click and selection handlers are hooked only by RegisterUIEventHandlers(true),
 * which is separate from assigning the view model.
 */
using System;
using System.ComponentModel;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using Renmevik.Application.EasyCaptureBase.Resources;
using Renmevik.Common;
using Renmevik.ViewModel.Tagger;

namespace Renmevik.Application.EasyCapture
{
	/// <summary>
	/// Toolbar to select the drawing tool and color, and to undo or clear the drawings.
	/// </summary>
	public class DrawingToolbar : LinearLayout
	{
		#region Constants

		/// <summary>
		/// Sizes are passed through UIHelper.PointsToPixels before being used as layout dimensions,
		/// so they are not raw pixels.
		/// </summary>
		public const int BUTTON_WIDTH = 50;
		public const int BUTTON_HEIGHT = 50;

		#endregion

		#region Fields

		/// <summary>
		/// Identifies which selection panel is open; None means both panels are detached.
		/// </summary>
		private enum ToolView
		{
			None = 0,
			DrawingTool = 1,
			Color = 2,
		}

		private IDrawingViewModel m_drawingViewModel;
		private LinearLayout m_mainToolbarView;
		private DrawingToolSelectionView m_drawingToolSelectionView;
		private ColorSelectionView m_colorSelectionView;
		/// <summary>
		/// Holds only one value, so at most one panel is expanded at a time. Opening one panel
		/// implicitly closes the other.
		/// </summary>
		private ToolView m_expandedToolView;
		private ImageButton m_drawingToolButton;
		private ColorButton m_colorButton;
		private ImageButton m_undoButton;
		private ImageButton m_clearButton;

		#endregion

		#region Constructors

		public DrawingToolbar(Context context) : base(context)
		{
			Initialize(context);
		}

		public DrawingToolbar(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context);
		}

		public DrawingToolbar(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context);
		}

		/// <see cref="View.Dispose(bool)"/>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// The orientation of this layout is not set here. Both panels are added before the button
		/// column and stay attached until UpdateSubViews first runs, which happens when a view
		/// model is assigned.
		/// </summary>
		private void Initialize(Context context)
		{
			LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

			m_drawingToolSelectionView = new DrawingToolSelectionView(context);
			m_drawingToolSelectionView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			// Clickable makes the panel consume touches, so taps on its empty areas do not fall
			// through to views behind the toolbar.
			m_drawingToolSelectionView.Clickable = true;
			AddView(m_drawingToolSelectionView);

			m_colorSelectionView = new ColorSelectionView(context);
			m_colorSelectionView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			m_colorSelectionView.Clickable = true;
			AddView(m_colorSelectionView);

			m_mainToolbarView = new LinearLayout(context);
			m_mainToolbarView.Orientation = Orientation.Vertical;
			m_mainToolbarView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
			// The column is added last, so a panel that is later inserted at index 0 always sits
			// before the buttons.
			AddView(m_mainToolbarView);

			m_drawingToolButton = CreateImageButton(context);
			m_mainToolbarView.AddView(m_drawingToolButton);

			m_colorButton = CreateColorButton(context);
			m_mainToolbarView.AddView(m_colorButton);

			m_undoButton = CreateImageButton(context);
			m_mainToolbarView.AddView(m_undoButton);

			m_clearButton = CreateImageButton(context);
			m_mainToolbarView.AddView(m_clearButton);

			m_expandedToolView = ToolView.None;
		}

		/// <summary>
		/// Produces a square button of BUTTON_WIDTH by BUTTON_HEIGHT, converted to pixels.
		/// </summary>
		public static ColorButton CreateColorButton(Context context)
		{
			return new ColorButton(context, true, true, true)
			{
				LayoutParameters = new ViewGroup.LayoutParams(UIHelper.PointsToPixels(context, BUTTON_WIDTH), UIHelper.PointsToPixels(context, BUTTON_HEIGHT))
			};
		}

		/// <summary>
		/// Width is fixed, and height wraps the content. With AdjustViewBounds and FitXy, the
		/// height follows the icon's aspect ratio. The 4-unit padding goes to SetPadding
		/// unconverted, so it is in raw pixels.
		/// </summary>
		public static ImageButton CreateImageButton(Context context)
		{
			var imageButton = new ImageButton(context);
			imageButton.SetBackgroundColor(Color.Transparent);

			const int iconMargin = 4;
			int topPadding = 4;
			int bottomPadding = 4;

			imageButton.LayoutParameters = new ViewGroup.LayoutParams(UIHelper.PointsToPixels(context, BUTTON_WIDTH), ViewGroup.LayoutParams.WrapContent);
			imageButton.SetScaleType(ImageView.ScaleType.FitXy);
			imageButton.SetPadding(iconMargin, topPadding, iconMargin, bottomPadding);
			imageButton.SetAdjustViewBounds(true);
			return imageButton;
		}

		#endregion

		#region IDrawingViewModel

		public IDrawingViewModel DrawingViewModel
		{
			get
			{
				return m_drawingViewModel;
			}
			// The old model is unsubscribed and detached from both panels first, so it can no
			// longer drive this toolbar. Assigning null only detaches, and the buttons keep their
			// last images. A non-null model refreshes every button and reapplies the current
			// expanded state right away.
			set
			{
				if (m_drawingViewModel != null)
				{
					m_drawingViewModel.PropertyChanged -= DrawingViewModel_PropertyChanged;
					m_drawingToolSelectionView.DrawingViewModel = null;
					m_colorSelectionView.DrawingViewModel = null;
				}
				m_drawingViewModel = value;
				if (m_drawingViewModel != null)
				{
					m_drawingViewModel.PropertyChanged += DrawingViewModel_PropertyChanged;
					m_drawingToolSelectionView.DrawingViewModel = m_drawingViewModel;
					m_colorSelectionView.DrawingViewModel = m_drawingViewModel;
					UpdateDrawingToolButton();
					UpdateColorButton();
					UpdateUndoButton();
					UpdateClearButton();
					UpdateSubViews();
				}
			}
		}

		#endregion

		#region Register UI events

		/// <summary>
		/// Calls should alternate between true and false. Two true calls in a row subscribe each
		/// handler twice, so one button click would toggle its panel open and then closed again.
		/// </summary>
		public void RegisterUIEventHandlers(bool register)
		{
			// UI events
			if (m_drawingToolButton != null)
			{
				if (register)
				{
					m_drawingToolButton.Click += DrawingToolButton_Click;
				}
				else
				{
					m_drawingToolButton.Click -= DrawingToolButton_Click;
				}
			}
			if (m_colorButton != null)
			{
				if (register)
				{
					m_colorButton.Click += ColorButton_Click;
				}
				else
				{
					m_colorButton.Click -= ColorButton_Click;
				}
			}
			if (m_undoButton != null)
			{
				if (register)
				{
					m_undoButton.Click += UndoButton_Click;
				}
				else
				{
					m_undoButton.Click -= UndoButton_Click;
				}
			}
			if (m_clearButton != null)
			{
				if (register)
				{
					m_clearButton.Click += ClearButton_Click;
				}
				else
				{
					m_clearButton.Click -= ClearButton_Click;
				}
			}

			// DrawingToolSelectionView
			if (m_drawingToolSelectionView != null)
			{
				if (register)
				{
					m_drawingToolSelectionView.DrawingToolSelected += DrawingToolSelectionView_DrawingToolSelected;
				}
				else
				{
					m_drawingToolSelectionView.DrawingToolSelected -= DrawingToolSelectionView_DrawingToolSelected;
				}
				// Lets each panel hook or unhook its own internal controls together with the
				// toolbar.
				m_drawingToolSelectionView.RegisterUIEventHandlers(register);
			}

			// ColorSelectionView
			if (m_colorSelectionView != null)
			{
				if (register)
				{
					m_colorSelectionView.ColorSelected += ColorSelectionView_ColorSelected;
					m_colorSelectionView.StrokeThicknessSelected += ColorSelectionView_StrokeThicknessSelected;
					m_colorSelectionView.FontSizeSelected += ColorSelectionView_FontSizeSelected;
				}
				else
				{
					m_colorSelectionView.ColorSelected -= ColorSelectionView_ColorSelected;
					m_colorSelectionView.StrokeThicknessSelected -= ColorSelectionView_StrokeThicknessSelected;
					m_colorSelectionView.FontSizeSelected -= ColorSelectionView_FontSizeSelected; 
				}
				m_colorSelectionView.RegisterUIEventHandlers(register);
			}
		}

		#endregion

		#region Events from Sub Views

		/// <summary>
		/// Every selection handler closes the panel and then writes to the model without a null
		/// check, so a model must be assigned before selections can arrive.
		/// </summary>
		private void DrawingToolSelectionView_DrawingToolSelected(IDrawingTool drawingTool)
		{
			m_expandedToolView = ToolView.None;
			// The tool button icon is not updated here. It is refreshed by the CurrentDrawingTool
			// branch of DrawingViewModel_PropertyChanged.
			m_drawingViewModel.CurrentDrawingTool = drawingTool;
			UpdateSubViews();
		}

		private void ColorSelectionView_ColorSelected(IDrawingColor color)
		{
			m_expandedToolView = ToolView.None;
			m_drawingViewModel.SelectColor(color);
			UpdateSubViews();
		}

		private void ColorSelectionView_StrokeThicknessSelected(double strokeThickness)
		{
			m_expandedToolView = ToolView.None;
			m_drawingViewModel.SelectStrokeThickness(strokeThickness);
			UpdateSubViews();
		}

		private void ColorSelectionView_FontSizeSelected(double fontSize)
		{
			m_expandedToolView = ToolView.None;
			m_drawingViewModel.SelectFontSize(fontSize);
			UpdateSubViews();
		}

		/// <summary>
		/// Update a sub view's visibility based on the specified currently expanded tool.
		/// </summary>
		/// <param name="view"></param>
		/// <param name="toolView"></param>
		private void UpdateToolView(View view, ToolView toolView)
		{
			// Visibility is set even on a view that is about to be removed. This is harmless, and
			// it keeps a reattached view visible.
			view.Visibility = m_expandedToolView == toolView ? ViewStates.Visible : ViewStates.Invisible;
			view.Invalidate();

			// IndexOfChild returns -1 when the view is not a child. This makes the add and remove
			// calls idempotent, so repeated calls never add a panel twice.
			int viewIndex = IndexOfChild(view);
			if ((m_expandedToolView == toolView))
			{
				if (viewIndex < 0)
				{
					// Index 0 places the panel ahead of the button column. Switching from
					// DrawingTool to Color removes the tool panel in the first call, and the color
					// panel is then inserted at 0.
					AddView(view, 0);
				}
			}
			else if (viewIndex >= 0)
			{
				RemoveViewAt(viewIndex);
			}
		}

		private void UpdateSubViews()
		{
			UpdateToolView(m_drawingToolSelectionView, ToolView.DrawingTool);
			UpdateToolView(m_colorSelectionView, ToolView.Color);
			Invalidate();
		}

		#endregion

		#region Update Views

		/// <summary>
		/// If no icon is found for the tool, the previous image is kept. The selection tool
		/// disables the color button and dims it to 30% opacity, and any other tool restores it.
		/// </summary>
		private void UpdateDrawingToolButton()
		{
			if (m_drawingViewModel == null)
			{
				return;
			}
			IDrawingTool currentDrawingTool = m_drawingViewModel.CurrentDrawingTool;
			var im = DrawingToolSelectionView.GetDrawingToolIcon(this, currentDrawingTool);
			if (im != null)
			{
				m_drawingToolButton.SetImageDrawable(im);
			}
			if (currentDrawingTool is SelectionDrawingTool)
			{
				m_colorButton.Enabled = false;
				m_colorButton.Alpha = 0.3f;
			}
			else
			{
				m_colorButton.Enabled = true;
				m_colorButton.Alpha = 1f;
			}
		}

		/// <summary>
		/// When the model reports that stroke thickness or font size cannot be modified, 0 is
		/// passed instead of the current value. For example, with CanModifyStrokeThickness false
		/// and thickness 3, the button receives 0 for thickness.
		/// </summary>
		private void UpdateColorButton()
		{
			if (m_drawingViewModel == null)
			{
				return;
			}
			if (m_drawingViewModel.CurrentDrawingTool is SelectionDrawingTool)
			{
				// No color displayed when the selection tool is used
				m_colorButton.Update(Color.Transparent, 0, 0);
			}
			else
			{
				m_colorButton.Update(UIHelper.GetColor(m_drawingViewModel.CurrentColor),
					m_drawingViewModel.CanModifyStrokeThickness ? m_drawingViewModel.CurrentStrokeThickness : 0,
					m_drawingViewModel.CanModifyFontSize ? m_drawingViewModel.CurrentFontSize : 0);
			}
		}

		/// <summary>
		/// If CanUndo is true and CanRedo is false, the button shows the undo icon and is enabled.
		/// If both are true, it shows the redo icon and is enabled. If CanUndo is false, it shows
		/// the undo icon and is disabled whatever CanRedo is. The click handler calls Undo in every
		/// enabled state, including when the redo icon is shown.
		/// </summary>
		private void UpdateUndoButton()
		{
			if (m_drawingViewModel == null)
			{
				return;
			}

			bool enabled = true;
			if (m_drawingViewModel.CanUndo && !m_drawingViewModel.CanRedo)
			{
				m_undoButton.SetImageDrawable(UIHelper.GetDrawable(Context, Resource.Drawable.undo));
			}
			else if (m_drawingViewModel.CanUndo && m_drawingViewModel.CanRedo)
			{
				m_undoButton.SetImageDrawable(UIHelper.GetDrawable(Context, Resource.Drawable.redo));
			}
			else
			{
				// Undo is disabled
				m_undoButton.SetImageDrawable(UIHelper.GetDrawable(Context, Resource.Drawable.undo));
				enabled = false;
			}
			m_undoButton.Enabled = enabled;
		}

		/// <summary>
		/// The icon never changes, and it is set only once a model exists.
		/// </summary>
		private void UpdateClearButton()
		{
			if (m_drawingViewModel == null)
			{
				return;
			}
			m_clearButton.SetImageDrawable(UIHelper.GetDrawable(Context, Resource.Drawable.trash_can));
		}

		#endregion

		#region Drawing View Model

		/// <summary>
		/// CanUndo and CanRedo trigger an undo-button refresh here; the undo handler also refreshes
		/// it directly after calling Undo.
		/// </summary>
		private void DrawingViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Becoming active or inactive and expanding or collapsing the toolbar both close any
			// open panel. The else-if chain handles exactly one property per event.
			if (BindableObject.IsProperty(sender, e, "IsActive"))
			{
				m_expandedToolView = ToolView.None;
				UpdateSubViews();
			}
			else if (BindableObject.IsProperty(sender, e, "IsToolbarExpanded"))
			{
				m_expandedToolView = ToolView.None;
				UpdateSubViews();
			}
			else if (BindableObject.IsProperty(sender, e, "CurrentDrawingTool"))
			{
				UpdateDrawingToolButton();
			}
			else if (BindableObject.IsProperty(sender, e, "CurrentColor"))
			{
				UpdateColorButton();
			}
			else if (BindableObject.IsProperty(sender, e, "CurrentStrokeThickness"))
			{
				UpdateColorButton();
			}
			else if (BindableObject.IsProperty(sender, e, "CurrentFontSize"))
			{
				UpdateColorButton();
			}
			else if (BindableObject.IsProperty(sender, e, "CanModifyStrokeThickness"))
			{
				UpdateColorButton();
			}
			else if (BindableObject.IsProperty(sender, e, "CanModifyFontSize"))
			{
				UpdateColorButton();
			}
			else if (BindableObject.IsProperty(sender, e, "CanUndo") || BindableObject.IsProperty(sender, e, "CanRedo"))
			{
				UpdateUndoButton();
			}
		}

		#endregion

		#region UI Events

		/// <summary>
		/// Clicking the button for the panel already open closes it. From the other panel or from
		/// None, it opens the tool panel directly.
		/// </summary>
		private void DrawingToolButton_Click(object sender, EventArgs e)
		{
			if (m_expandedToolView == ToolView.DrawingTool)
			{
				m_expandedToolView = ToolView.None;
			}
			else
			{
				m_expandedToolView = ToolView.DrawingTool;
			}
			UpdateSubViews();
		}

		private void ColorButton_Click(object sender, EventArgs e)
		{
			if (m_expandedToolView == ToolView.Color)
			{
				m_expandedToolView = ToolView.None;
			}
			else
			{
				m_expandedToolView = ToolView.Color;
			}
			UpdateSubViews();
		}

		private void UndoButton_Click(object sender, EventArgs e)
		{
			if (m_drawingViewModel != null)
			{
				m_drawingViewModel.Undo();
				// The button is refreshed right after Undo, without waiting for a CanUndo or
				// CanRedo notification.
				UpdateUndoButton();
			}
		}

		private void ClearButton_Click(object sender, EventArgs e)
		{
			if (m_drawingViewModel != null)
			{
				// No button is refreshed here. Any change in undo state reaches the toolbar only
				// through the model's property notifications.
				m_drawingViewModel.Clear();
			}
		}

		#endregion
	}
}
