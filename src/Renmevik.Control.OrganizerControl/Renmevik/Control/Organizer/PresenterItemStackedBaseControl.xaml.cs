/*
 * Base for stacked item controls that mark the current item: setting IsCurrent stores the value
 * and updates the subclass's container pseudo button selection and its storyboard button
 * visibility.
 */
namespace Renmevik.Control.Organizer {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Windows.Controls;
    using Common;

    public class PresenterItemStackedBaseControl : UserControl {
        #region Properties

        // IsCurrent
        public static readonly DependencyProperty IsCurrentProperty =
                DependencyProperty.Register("IsCurrent", typeof(bool), typeof(PresenterItemStackedBaseControl),
                new PropertyMetadata(IsCurrentPropertyChanged));

        public bool IsCurrent {
            get { return (bool)this.GetValue(IsCurrentProperty); }
            set { this.SetValue(IsCurrentProperty, value); }
        }

        /// <summary>
        /// WPF calls this only when the value actually changes, so Update does not run when the
        /// same value is assigned again.
        /// </summary>
        public static void IsCurrentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            PresenterItemStackedBaseControl sender = d as PresenterItemStackedBaseControl;
            if (sender != null) {
                sender.IsCurrent_private = (bool)e.NewValue;
            }
        }

        protected bool IsCurrent_private {
            set {
                this.m_isCurrent = value;
                this.Update();
            }
        }
        private bool m_isCurrent;

        #endregion // Properties

        /// <summary>
        /// Subclasses must override this, since every IsCurrent change reaches Update, which calls
        /// it without a null check.
        /// </summary>
        public virtual DFPseudoButton GetContainerPseudoButton() {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returning null, the default, means there is no storyboard button to show or hide.
        /// </summary>
        public virtual DFButton GetStoryboardButton() {
            return null;
        }

        private void Update() {
            GetContainerPseudoButton().IsSelected = m_isCurrent;

            // update play button
            DFButton storyboardButton = this.GetStoryboardButton();
            if (storyboardButton != null) {
                // Collapsed, not Hidden, so the button takes no layout space when the item is not
                // current.
                storyboardButton.Visibility = m_isCurrent ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
