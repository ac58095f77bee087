/*
 * Provides the visual shown while a presenter item is dragged. GetGhost returns the control
 * itself, and the dragged element and a hint element are supplied through dependency properties.
 * After each layout pass, it checks whether the dragged element's bottom plus a 20-unit margin
 * would pass the application's height. It then moves HintContent above or below that element on
 * the canvas.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Renmevik.ViewModel;
using Renmevik.ViewModel.Presenter;
using Renmevik.Windows.Controls;
using Renmevik.Control.Common;

namespace Renmevik.Control.Organizer
{
    public partial class PresenterItemDragGhostControl : UserControl, IDragSourceGhost
    {
        public PresenterItemDragGhostControl()
        {
            InitializeComponent();

            // Pointing DataContext at the control itself lets the XAML bind straight to
            // VisualFeedback and HintUIElement.
            DataContext = this;

            // LayoutUpdated fires after any layout pass on the dispatcher, not only this
            // control's, so the hint placement is recomputed often while the ghost moves.
            LayoutUpdated += new EventHandler(PresenterItemDragGhostControl_LayoutUpdated);
        }

        #region Properties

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
            DependencyProperty.Register("VisualFeedback", typeof(UIElement), typeof(PresenterItemDragGhostControl), new PropertyMetadata(new PropertyChangedCallback(VisualFeedbackPropertyChanged)));

        public static void VisualFeedbackPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PresenterItemDragGhostControl x = d as PresenterItemDragGhostControl;
            if (x != null)
            {
            }
        }

        public UIElement HintUIElement
        {
            get { return (UIElement)GetValue(HintUIElementProperty); }
            set { SetValue(HintUIElementProperty, value); }
        }
        public static readonly DependencyProperty HintUIElementProperty =
            DependencyProperty.Register("HintUIElement", typeof(UIElement), typeof(PresenterItemDragGhostControl), new PropertyMetadata(new PropertyChangedCallback(HintUIElementPropertyChanged)));

        public static void HintUIElementPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PresenterItemDragGhostControl x = d as PresenterItemDragGhostControl;
            if (x != null)
            {
            }
        }

        #endregion

        #region Events

        private void PresenterItemDragGhostControl_LayoutUpdated(object sender, EventArgs e)
        {
            // Both elements must be set; HintUIElement is only checked here, while the position
            // comes from VisualFeedback and is applied to HintContent.
            if (VisualFeedback != null && HintUIElement != null)
            {
                // Any exception is dropped, for example when VisualFeedback is not a
                // FrameworkElement. The layout pass goes on and the hint keeps its previous Top.
                try
                {
                    // Needs VisualFeedback's DataContext to be an IPresenterItem whose Extension
                    // is an IPresenterItemViewModel with a SystemUIHandler; if any link is
                    // missing, placement is skipped.
                    var model = (VisualFeedback as FrameworkElement).DataContext as Model.Presenter.IPresenterItem;
                    
                    if (model != null)
                    {
                        var i = model.Extension as IPresenterItemViewModel;
                        if (i != null && i.SystemUIHandler != null)
                        {
                            // Example: an element top at Y 500 with height 80 gives 600. Against
                            // an application height of 580 the hint goes to Top -24; against 700
                            // it goes to Top 34.
                            var br = DFVisualUtilities.GetAbsolutePosition(VisualFeedback).Y + VisualFeedback.DesiredSize.Height + 20;
                            if (br > i.SystemUIHandler.ApplicationInfo.ApplicationSize.Height)
                            {
                                HintContent.SetValue(Canvas.TopProperty, -24.0);
                            }
                            else
                            {
                                HintContent.SetValue(Canvas.TopProperty, 34.0);
                            }
                        }
                    }
                }
                catch (Exception) { }
            }
        }

        #endregion
    }
}
