/*
 * Shows a busy animation while IsBusy is true, and an optional whole-number progress text while
 * HasProgress is true. Each public dependency property has a static change callback that passes
 * the new value to a protected setter. That setter updates the storyboard, the control's
 * visibility or the text block. The storyboard is begun once on Loaded and afterwards only paused
 * and resumed. m_isBusy carries any IsBusy value set before loading.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Interaction logic for BusyIndicator.xaml
    /// </summary>
    public partial class BusyIndicator : UserControl
    {
        //#####################
        #region Private members

        private Storyboard m_storyboard;

        #endregion
        //#####################
        #region Constructor(s)

        public BusyIndicator()
        {
            this.InitializeComponent();
            // The storyboard is looked up by key in the canvas resources, so InitializeComponent
            // must run first; every later Begin, Pause and Resume call uses this reference.
            m_storyboard = m_busyIndicatorCanvas.Resources["m_storyboardKey"] as Storyboard;
            // Starts hidden to match IsBusy's default of false, since the change callback does not
            // run for a value that never changes.
            this.Visibility = Visibility.Collapsed;
            this.Loaded += new RoutedEventHandler(BusyIndicator_Loaded);
        }

        void BusyIndicator_Loaded(object sender, RoutedEventArgs e)
        {
            m_storyboard.Begin();
            // Pause and Resume only act once Begin has run. So an IsBusy of true set before
            // loading only records m_isBusy; here the animation starts and keeps running, or is
            // paused at once when idle.
            if (!m_isBusy)
                m_storyboard.Pause();
        }

        #endregion
        //#####################
        #region "IsBusy" dependency property

        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy",
            typeof(Boolean), typeof(BusyIndicator),
            new PropertyMetadata(new PropertyChangedCallback(IsBusyPropertyChanged)));

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        /// <summary>
        /// Runs only when IsBusy actually changes; the as-cast and null check skip any object that
        /// is not a BusyIndicator.
        /// </summary>
        public static void IsBusyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BusyIndicator busyControl = d as BusyIndicator;
            if (busyControl != null)
                busyControl.IsBusy_private = (bool)e.NewValue;
        }
        protected bool IsBusy_private
        {
            set
            {
                m_isBusy = value;
                // Busy: resume the animation and show the control. Idle: pause it and collapse the
                // whole control, so the progress text disappears too.
                if (value)
                {
                    m_storyboard.Resume();
                    this.Visibility = Visibility.Visible;
                }
                else
                {
                    m_storyboard.Pause();
                    this.Visibility = Visibility.Collapsed;
                }
            }
        }
        #endregion
        #region "Progress" dependency property

        private bool m_isBusy;

        public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register("Progress",
            typeof(Double), typeof(BusyIndicator),
            new PropertyMetadata(new PropertyChangedCallback(ProgressPropertyChanged)));

        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }

        public static void ProgressPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BusyIndicator busyControl = d as BusyIndicator;
            if (busyControl != null)
                busyControl.Progress_private = (double)e.NewValue;
        }
        protected double Progress_private
        {
            set
            {
                m_progress = value;
                // The cast truncates toward zero, so 42.9 is shown as "42" and -0.5 as "0"; no
                // range check or percent sign is applied.
                int valueInt = (int)value;
                m_textBlock.Text = valueInt.ToString();
            }
        }
        #endregion
        #region "HasProgress" dependency property

        private double m_progress;

        public static readonly DependencyProperty HasProgressProperty = DependencyProperty.Register("HasProgress",
            typeof(Boolean), typeof(BusyIndicator),
            new PropertyMetadata(new PropertyChangedCallback(HasProgressPropertyChanged)));

        public bool HasProgress
        {
            get { return (bool)GetValue(HasProgressProperty); }
            set { SetValue(HasProgressProperty, value); }
        }

        public static void HasProgressPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BusyIndicator busyControl = d as BusyIndicator;
            if (busyControl != null)
                busyControl.HasProgress_private = (bool)e.NewValue;
        }
        protected bool HasProgress_private
        {
            set
            {
                m_hasProgress = value;
                // Only the text block's visibility changes; its text keeps following Progress
                // either way.
                m_textBlock.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        #endregion
        #region Unused private members

        private bool m_hasProgress;

        #endregion
    }
}
