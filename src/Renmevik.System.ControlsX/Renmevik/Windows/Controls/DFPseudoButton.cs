/*
 * Content control that acts as a button without deriving from one: it tracks hover and selection
 * in two dependency properties, maps them onto the Selected, MouseOver or Normal visual states,
 * and runs a bound command when the left button is released. Each dependency property's static
 * change callback forwards the new value to a protected setter, which copies it into a private
 * field and then recomputes either the visual state or the tooltip text. Tooltip text comes from
 * TooltipText formatted with up to three parameters, or, when that is empty, from the type of the
 * bound command. The text is kept in a field and handed to the shared DFTooltip.GlobalTooltip only
 * when the mouse enters, so changes made while hovering show on the next entry. While selected, a
 * 100 ms dispatcher timer re-applies the visual state; it is stopped on unload and restarted on
 * load.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Renmevik.Windows.Input;
using RoutedCommand = System.Windows.Input.RoutedCommand;
using System.Windows.Threading;


namespace Renmevik.Windows.Controls
{
    public class DFPseudoButton : ContentControl
    {
        #region Constructor

        /// <summary>
        /// Wires the hover, click and load handlers that drive the state flags, the shared tooltip
        /// and the selection timer.
        /// </summary>
        public DFPseudoButton()
        {
            // Events registrations
            MouseEnter += new MouseEventHandler(DFPseudoButton_MouseEnter);
            MouseMove += new MouseEventHandler(DFPseudoButton_MouseMove);
            MouseLeave += new MouseEventHandler(DFPseudoButton_MouseLeave);
            MouseLeftButtonUp += new MouseButtonEventHandler(DFPseudoButton_MouseLeftButtonUp);
            Loaded += new RoutedEventHandler(DFPseudoButton_Loaded);
            Unloaded += new RoutedEventHandler(DFPseudoButton_Unloaded);

            // Sets the offset through the dependency property, which is the value MouseEnter
            // passes to the tooltip; 0 is also the default for a double property, so the effective
            // value stays 0.
            VerticalTooltipOffset = 0;
            
        }

        #endregion
        #region Tooltip and tooltip parameters
        /// <summary>
        /// Exists only while the control is selected; it is stopped and released when selection
        /// changes, but only stopped on unload so that Loaded can restart it.
        /// </summary>
        private DispatcherTimer m_timer = null;
        void DFPseudoButton_MouseEnter(object sender, MouseEventArgs e)
        {
            // Setting the dependency property runs IsMouseOverExPropertyChanged, which updates
            // m_isMouseOverEx and the visual state; with IsSelected true the state stays Selected.
            IsMouseOverEx = true;
            if (DFTooltip.GlobalTooltip != null)
            {
                // The single shared tooltip is retargeted to this control with the precomputed
                // text and offset; if UpdateTooltip has never assigned the text, null is passed.
                DFTooltip.GlobalTooltip.SetTarget(this, m_finalTooltipText, VerticalTooltipOffset);
                
                // The enter event is forwarded as a mouse move; DFPseudoButton_MouseMove forwards
                // nothing, so this is the only move the tooltip receives from this control's
                // handlers.
                DFTooltip.GlobalTooltip.DoMouseMove(sender, e);
            }
        }

        void DFPseudoButton_MouseMove(object sender, MouseEventArgs e)
        {
        }

        void DFPseudoButton_MouseLeave(object sender, MouseEventArgs e)
        {
            // Clearing the flag returns the state to Normal unless the control is selected.
            IsMouseOverEx = false;
            if (DFTooltip.GlobalTooltip != null)
                DFTooltip.GlobalTooltip.DoMouseLeave(sender, e);
        }

        private void DFPseudoButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The tooltip is hidden before the command check, whether or not the command then
            // executes.
            if (DFTooltip.GlobalTooltip != null)
                DFTooltip.GlobalTooltip.Hide();

            // Nothing happens without a command or when the command cannot execute.
            if (Command != null && Command.CanExecute(CommandParameter))
                Command.Execute(CommandParameter);
        }


        #endregion
        /// <summary>
        /// Picks one visual state from the mirrored fields, with Selected taking precedence over
        /// MouseOver and MouseOver over Normal; for example, selected and hovered gives Selected.
        /// Transitions are off, so the state switches immediately, and a state missing from the
        /// template is simply not applied.
        /// </summary>
        private void Update()
        {
            if (m_isSelected == true)
            {
                VisualStateManager.GoToState(this, "Selected", false);
            }
            else if (m_isMouseOverEx == true)
            { VisualStateManager.GoToState(this, "MouseOver", false); }
            else
            { VisualStateManager.GoToState(this, "Normal", false); }
            
        }


        #region Dependency property: Command
        /// <summary>
        /// Registered without a default, so Command is null until bound; its change callback only
        /// refreshes the tooltip fallback text.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(System.Windows.Input.ICommand),
                                                                                                typeof(DFPseudoButton), new PropertyMetadata(CommandPropertyChanged));

        public System.Windows.Input.ICommand Command
        {
            get { return (System.Windows.Input.ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Xaml")]
        public static void CommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A callback on an object that is not a DFPseudoButton does nothing; every change
            // callback below uses the same cast-and-forward pattern.
            DFPseudoButton control = d as DFPseudoButton;
            if (control != null)
            {
                control.Command_private = (System.Windows.Input.ICommand)e.NewValue;
            }
        }

        protected System.Windows.Input.ICommand Command_private
        {
            set 
            {
                // UpdateTooltip reads Command from the dependency property, which already holds
                // the new value when this callback runs, so the fallback text follows the new
                // command's type.
                UpdateTooltip();
            }
        }
        #endregion
        #region Dependency property: CommandParameter
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object),
                                                                                                          typeof(DFPseudoButton), new PropertyMetadata(CommandParameterPropertyChanged));

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Xaml")]
        public static void CommandParameterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFPseudoButton control = d as DFPseudoButton;
            if (control != null)
            {
                control.CommandParameter_private = e.NewValue;
            }
        }

        protected object CommandParameter_private
        {
            set
            {
            }
        }
        #endregion
        #region TooltipText


        private string m_finalTooltipText;
        private string m_tooltipText;
        private string m_tooltipTextParam0;
        private string m_tooltipTextParam1;
        private string m_tooltipTextParam2;
        /// <summary>
        /// Example: TooltipText "Zoom {0}%" with TooltipTextParam0 "150" gives "Zoom 150%".
        /// Parameters that are not set format as empty text, and a placeholder above {2} makes
        /// String.Format throw a FormatException.
        /// </summary>
        protected string FormattedTooltipText
        {
            get
            {
                // Formatting happens only once at least one parameter is set, so while all three
                // are null, text containing literal braces is returned unchanged.
                if (m_tooltipTextParam0 != null || m_tooltipTextParam1 != null || m_tooltipTextParam2 != null)
                {
                    return String.Format(m_tooltipText, m_tooltipTextParam0, m_tooltipTextParam1, m_tooltipTextParam2);
                }
                else
                {
                    return m_tooltipText;
                }
            }
        }
        /// <summary>
        /// Updates the tooltip with the xaml's string if any; else get the command's name
        /// </summary>
        protected void UpdateTooltip()
        {
            // Explicit text wins over any command; with no text and a command that is null or of
            // another type, neither branch runs and the previous final text is kept.
            if (!String.IsNullOrEmpty(m_tooltipText))
            {
                m_finalTooltipText = FormattedTooltipText;
            }
            else if (Command is RelayCommand)
            {
                m_finalTooltipText = "___RelayCommand___";
            }
            else if (Command is RoutedCommand)
            {
                // Example: a RoutedCommand named "Copy" yields "___Copy___".
                m_finalTooltipText = "___" + (Command as RoutedCommand).Name + "___";
            }
        }


        public static readonly DependencyProperty TooltipTextProperty = DependencyProperty.Register("TooltipText", typeof(string),
                                                                                                     typeof(DFPseudoButton), new PropertyMetadata(TooltipTextPropertyChanged));

        public string TooltipText
        {
            get { return (string)GetValue(TooltipTextProperty); }
            set { SetValue(TooltipTextProperty, value); }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Xaml")]
        public static void TooltipTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFPseudoButton control = d as DFPseudoButton;
            if (control != null)
            {
                control.TooltipText_private = (string)e.NewValue;
            }
        }

        protected string TooltipText_private
        {
            get { return m_tooltipText; }
            // The field is stored before UpdateTooltip runs, and each parameter setter does the
            // same, so the text and the three parameters can be set in any order and every change
            // recomputes the final text.
            set { m_tooltipText = value;
                UpdateTooltip();
            }
        }

        public static readonly DependencyProperty TooltipTextParam0Property = DependencyProperty.Register("TooltipTextParam0", typeof(string),
                                                                                                          typeof(DFPseudoButton), new PropertyMetadata(TooltipTextParam0PropertyChanged));

        public string TooltipTextParam0
        {
            get { return (string)GetValue(TooltipTextParam0Property); }
            set { SetValue(TooltipTextParam0Property, value); }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Xaml")]
        public static void TooltipTextParam0PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFPseudoButton control = d as DFPseudoButton;
            if (control != null)
            {
                control.TooltipTextParam0_private = (string)e.NewValue;
            }
        }

        protected string TooltipTextParam0_private
        {
            set 
            { 
                m_tooltipTextParam0 = value;
                UpdateTooltip();
            }
        }
        public static readonly DependencyProperty TooltipTextParam1Property = DependencyProperty.Register("TooltipTextParam1", typeof(string),
                                                                                                          typeof(DFPseudoButton), new PropertyMetadata(TooltipTextParam1PropertyChanged));

        public string TooltipTextParam1
        {
            get { return (string)GetValue(TooltipTextParam1Property); }
            set { SetValue(TooltipTextParam1Property, value); }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Xaml")]
        public static void TooltipTextParam1PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFPseudoButton control = d as DFPseudoButton;
            if (control != null)
            {
                control.TooltipTextParam1_private = (string)e.NewValue;
            }
        }
        protected string TooltipTextParam1_private
        {
            set
            {
                m_tooltipTextParam1 = value;
                UpdateTooltip();
            }
        }
        public static readonly DependencyProperty TooltipTextParam2Property = DependencyProperty.Register("TooltipTextParam2", typeof(string),
                                                                                                          typeof(DFPseudoButton), new PropertyMetadata(TooltipTextParam2PropertyChanged));

        public string TooltipTextParam2
        {
            get { return (string)GetValue(TooltipTextParam2Property); }
            set { SetValue(TooltipTextParam2Property, value); }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Xaml")]
        public static void TooltipTextParam2PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFPseudoButton control = d as DFPseudoButton;
            if (control != null)
            {
                control.TooltipTextParam2_private = (string)e.NewValue;
            }
        }

        protected string TooltipTextParam2_private
        {
            set
            {
                m_tooltipTextParam2 = value;
                UpdateTooltip();
            }
        }

        #region Dependency property: VerticalTooltipOffset


        private double m_verticalTooltipOffset;

        public static readonly DependencyProperty VerticalTooltipOffsetProperty = DependencyProperty.Register("VerticalTooltipOffset", typeof(double),
                                                                                                              typeof(DFPseudoButton), new PropertyMetadata(VerticalTooltipOffsetPropertyChanged));

        public double VerticalTooltipOffset
        {
            get { return (double)GetValue(VerticalTooltipOffsetProperty); }
            set { SetValue(VerticalTooltipOffsetProperty, value); }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Xaml")]
        public static void VerticalTooltipOffsetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFPseudoButton control = d as DFPseudoButton;
            if (control != null)
            {
                control.VerticalTooltipOffset_private = (double)e.NewValue;
            }
        }

        protected double VerticalTooltipOffset_private
        {
            set
            {
                m_verticalTooltipOffset = value;
            }
        }
        #endregion

        #endregion
        #region states

        /// <summary>
        /// Mirrors of IsMouseOverEx and IsSelected, kept current by the change callbacks; Update
        /// reads these fields rather than the dependency properties.
        /// </summary>
        private bool m_isMouseOverEx = false;
        private bool m_isSelected = false;

        #region Dependency property: IsMouseOver
        public static readonly DependencyProperty IsMouseOverExProperty = DependencyProperty.Register("IsMouseOverEx", typeof(bool),
                                                                                                       typeof(DFPseudoButton), new PropertyMetadata(IsMouseOverExPropertyChanged));


        /// <summary>
        /// This flag is separate from the framework's IsMouseOver and is set only by this control's
        /// enter and leave handlers or by outside code.
        /// </summary>
        public bool IsMouseOverEx
        {
            get { return (bool)GetValue(IsMouseOverExProperty); }
            set { SetValue(IsMouseOverExProperty, value); }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Xaml")]
        public static void IsMouseOverExPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFPseudoButton control = d as DFPseudoButton;
            if (control != null)
            {
                control.IsMouseOver_private = (bool)e.NewValue;
            }
        }

        protected bool IsMouseOver_private
        {
            set
            {
                m_isMouseOverEx = value;
                Update();
            }
        }
        #endregion
        #region Dependency property: IsSelected
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool),
                                                                                                   typeof(DFPseudoButton), new PropertyMetadata(IsSelectedPropertyChanged));

        /// <summary>
        /// The property is registered as bool and the getter unboxes it as bool before converting
        /// it to bool?, so a read never gives null.
        /// </summary>
        public bool? IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Xaml")]
        public static void IsSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFPseudoButton control = d as DFPseudoButton;
            if (control != null)
            {
                control.IsSelected_private = (bool)e.NewValue;
            }
        }

        protected bool IsSelected_private
        {
            set
            {
                // Any running timer is stopped and dropped first, so reselecting never leaves two
                // timers ticking.
                if (m_timer != null)
                {
                    m_timer.Stop();
                    m_timer = null;
                }

                m_isSelected = value;
                if (m_isSelected == true)
                {
                    // While selected, Update re-runs every 100 ms on the dispatcher thread; the
                    // TimeSpan arguments are days, hours, minutes, seconds and milliseconds.
                    m_timer = new DispatcherTimer();
                    m_timer.Interval = new TimeSpan(0, 0, 0, 0, 100);
                    m_timer.Start();
                    // Ticks are raised later on the dispatcher, not inside Start, so the handler
                    // attached here still receives the first tick.
                    m_timer.Tick += new EventHandler(m_timer_Tick);
                }
                // Runs once immediately so the new state is applied without waiting for a tick.
                Update();
            }
        }

        void m_timer_Tick(object sender, EventArgs e)
        {
            Update();
        }

        private void DFPseudoButton_Unloaded(object sender, RoutedEventArgs e)
        {
            // Only stops the timer and keeps the instance, so Loaded can resume it if the control
            // is shown again.
            if (m_timer != null)
                m_timer.Stop();
        }

        private void DFPseudoButton_Loaded(object sender, RoutedEventArgs e)
        {
            // Restarts only while still selected; a control deselected while unloaded has already
            // dropped its timer.
            if (m_timer != null && m_isSelected)
                m_timer.Start();
        }
        #endregion
        #endregion
    }
}
