/*
 * Extends the WPF Button with three behaviours wired up in the constructor: a shared tooltip fed
 * from mouse moves, an optional auto-repeat that keeps executing the bound command while the left
 * button is held, and optional coupling of Visibility to IsEnabled. UpdateTooltip resolves the
 * tooltip from TooltipText plus up to three format parameters, or else from a placeholder built
 * from the command, and caches it in m_finalTooltipText, which every MouseMove hands to
 * DFTooltip.GlobalTooltip. The repeater runs from press, to a delayed StartRepeater, to
 * DispatcherTimer ticks, and ends on release, lost capture or disabling, coordinated through
 * m_leftButtonDown and m_repeaterTimer. Most dependency properties share one pattern: a static
 * change callback forwards the new value to a protected setter, which may copy it into a field and
 * trigger an update.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using Renmevik.Windows.Input;
using RoutedCommand = System.Windows.Input.RoutedCommand;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using Renmevik.Common;


namespace Renmevik.Windows.Controls
{
    /// <summary>
    /// Base/main class for Renmevik buttons.
    /// </summary>
    public class DFButton : Button
    {
        #region Constructors

        /// <summary>
        /// Every subscription the button relies on is made here, once per instance, so the tooltip,
        /// repeater and visibility logic work even if the button is never loaded.
        /// </summary>
        public DFButton() : base()
        {
			// Update the tooltip whenever the command is assigned/changed                        
			DependencyPropertyDescriptor cmdDescriptor = DependencyPropertyDescriptor.FromProperty(Button.CommandProperty, typeof(Button));
			// The descriptor reports value changes of Button.Command on this instance. The tooltip
			// placeholder depends on the command type, so it must be rebuilt whenever the command
			// is assigned or replaced, including through a binding.
			if (cmdDescriptor != null) cmdDescriptor.AddValueChanged(this, CommandChanged);
			// Loaded and Unloaded remove and re-add the Command subscription so that it is active
			// only while the button is in a loaded tree.
			this.Loaded += DFButton_Loaded;
			this.Unloaded += DFButton_Unloaded;

			// The helper is created with this button and the name "Visibility". Its
			// PropertyValueChanged event lets the button resync its visual state after it becomes
			// visible again.
			m_visibilityChangedHelper = new DependencyPropertyChangedHelper<Visibility>(this, "Visibility");
			m_visibilityChangedHelper.PropertyValueChanged += m_visibilityChangedHelper_PropertyValueChanged;

			this.IsEnabledChanged += DFButton_IsEnabledChanged;
			// Losing capture is treated like a leave plus a release: it ends any running repeat.
			this.LostMouseCapture += DFButton_LostMouseCapture;

			this.MouseEnter += DFButton_MouseEnter;
			this.MouseMove += DFButton_MouseMove;
			this.MouseLeave += DFButton_MouseLeave;
			this.Click += DFButton_Click;

			// Repeater defaults:
			IsRepeater = false;
			// These assignments go through the dependency property setters, so they become local
			// values. For the two that differ from the type default, the change callbacks copy
			// them into the mirror fields. With 40 ms, a held button executes its command about 25
			// times per second once the 500 ms delay has passed.
			WaitBeforeRepeatingMS = 500;
			RepeatingIntervalMS = 40;
        }

        /// <summary>
        /// The finalizer undoes the Command value-changed registration made in the constructor or
        /// in Loaded, using the same descriptor lookup and the same handler.
        /// </summary>
        ~DFButton()
        {
			DependencyPropertyDescriptor cmdDescriptor = DependencyPropertyDescriptor.FromProperty(Button.CommandProperty, typeof(Button));
			if (cmdDescriptor != null) cmdDescriptor.RemoveValueChanged(this, CommandChanged);
        }

        #endregion Constructors


        #region Private event management

		private void DFButton_MouseEnter(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// On every move the global tooltip is re-targeted to this button with the current cached
		/// text and offset, so a change to TooltipText or VerticalTooltipOffset shows up on the
		/// next move without re-entering the button. Nothing happens when no global tooltip exists.
		/// </summary>
		private void DFButton_MouseMove(object sender, MouseEventArgs e)
		{
            if (DFTooltip.GlobalTooltip != null)
            {
				// VerticalTooltipOffset is read from the dependency property itself, not from
				// m_verticalTooltipOffset.
				DFTooltip.GlobalTooltip.SetTarget(this, m_finalTooltipText, VerticalTooltipOffset);
				DFTooltip.GlobalTooltip.DoMouseMove(sender, e);
			}
		}

		/// <summary>
		/// The leave is forwarded only when a global tooltip exists. Which target it affects is
		/// decided inside DFTooltip.
		/// </summary>
		private void DFButton_MouseLeave(object sender, MouseEventArgs e)
		{
			if (DFTooltip.GlobalTooltip != null)
				DFTooltip.GlobalTooltip.DoMouseLeave(sender, e);
		}


		private void DFButton_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Hide tooltip when mouse is clicked since there is a high risk the button state / bound command
			// will change and then the tooltip would be incorrect.
			if (DFTooltip.GlobalTooltip != null) 
				DFTooltip.GlobalTooltip.Hide();
		}

		/// <summary>
		/// Losing capture can happen without a button-up, for example when another element takes
		/// the capture. Without this handler, m_leftButtonDown would stay true and the timer would
		/// keep executing the command.
		/// </summary>
		private void DFButton_LostMouseCapture(object sender, MouseEventArgs e)
		{
			// This runs the OnMouseLeave override chain directly with the capture event args, so
			// leave handling in this class's bases and subclasses runs even though the pointer may
			// still be over the button.
			OnMouseLeave(e);

			// The flag is cleared as well as the timer stopped. That way a StartRepeater call that
			// is still scheduled from the press also does nothing when it fires.
			if (IsRepeater)
			{
				m_leftButtonDown = false;
				StopRepeater();
			}
		}

		/// <summary>
		/// Loaded can run again after Unloaded, for example when the button is moved in the tree,
		/// so the subscription is restored here and the tooltip is recomputed in case Command
		/// changed while the button was unloaded.
		/// </summary>
		private void DFButton_Loaded(object sender, RoutedEventArgs e)
		{
			DependencyPropertyDescriptor cmdDescriptor = DependencyPropertyDescriptor.FromProperty(Button.CommandProperty, typeof(Button));
			if (cmdDescriptor != null)
			{
				// Removing before adding keeps exactly one registration, whether or not Unloaded
				// ran before. A first load after the constructor would otherwise add a second
				// handler, and UpdateTooltip would run twice per command change.
				cmdDescriptor.RemoveValueChanged(this, CommandChanged);
				cmdDescriptor.AddValueChanged(this, CommandChanged);
			}
			// This also covers a Command set before loading, and a RoutedCommand whose Name is
			// only available by now.
			UpdateTooltip();
		}

		/// <summary>
		/// After unload, command changes no longer refresh the tooltip. The next Loaded restores
		/// the subscription and recomputes the tooltip once.
		/// </summary>
		private void DFButton_Unloaded(object sender, RoutedEventArgs e)
		{
			DependencyPropertyDescriptor cmdDescriptor = DependencyPropertyDescriptor.FromProperty(Button.CommandProperty, typeof(Button));
			if (cmdDescriptor != null) cmdDescriptor.RemoveValueChanged(this, CommandChanged);
		}

		#endregion Private event management
		

        #region Protected methods & data

		/// <summary>
		/// Any change of Command rebuilds m_finalTooltipText. An explicit TooltipText still takes
		/// precedence inside UpdateTooltip.
		/// </summary>
		private void CommandChanged(object sender, EventArgs e)
		{
			UpdateTooltip();
		}

        private void UpdateSelectedVisualState()
        {
        }

        /// <summary>
        /// Be sure to call this in protected overrides of OnXXX.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The base runs first so that Button's own press handling and capture happen before
            // the repeat is scheduled. Overrides in subclasses must call this method to keep the
            // repeater working.
            base.OnMouseLeftButtonDown(e);

            if (IsRepeater)
            {
                // Start repeater
                ExtendedDispatcher.Dispatcher.TimedInvoke(WaitBeforeRepeatingMS, StartRepeater);
                // The flag is set here and read only when StartRepeater eventually runs. If the
                // button is released, loses capture or becomes disabled within
                // WaitBeforeRepeatingMS, the flag is false by then and no timer starts. For
                // example, a 200 ms click with the 500 ms default produces only the normal single
                // click.
                m_leftButtonDown = true;
            }
        }

        /// <summary>
        /// Be sure to call this in protected overrides of OnXXX.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // The repeater is stopped here. The normal Click that Button raises on release still
            // executes the command once through the standard Button path.
            base.OnMouseLeftButtonUp(e);

            if (IsRepeater)
            {
                // Stop repeater
                m_leftButtonDown = false;
                StopRepeater();
            }
        }

        /// <summary>
        /// This is the callback scheduled by OnMouseLeftButtonDown. It turns a held press into
        /// periodic command execution.
        /// </summary>
        private void StartRepeater()
        {
            // Start repeater only if mouse is still down
            if (m_leftButtonDown)
            {
                // Stopping first guarantees that at most one timer runs, for example when a second
                // press happened while an earlier delayed call was still pending.
                StopRepeater();
                m_repeaterTimer = new DispatcherTimer();
                // TimeSpan ticks are 100 ns, so milliseconds times 10,000 gives ticks. The default
                // of 40 ms becomes 400,000 ticks. RepeatingIntervalMS is read only here, so
                // changing it during a hold takes effect on the next press.
                m_repeaterTimer.Interval = new TimeSpan(RepeatingIntervalMS * 1000 * 10);
                m_repeaterTimer.Tick += m_repeaterTimer_Tick;
                m_repeaterTimer.Start();
            }
        }

        /// <summary>
        /// Each tick executes the bound command directly and does not raise Click, so Click
        /// handlers, including the tooltip hiding in DFButton_Click, do not run per tick. A tick
        /// with no Command does nothing.
        /// </summary>
        private void m_repeaterTimer_Tick(object sender, EventArgs e)
        {
            if (Command != null)
            {
                RoutedCommand rc = Command as RoutedCommand;
                // For a RoutedCommand, CanExecute and Execute are called with this button as the
                // target, so routing starts at the button. The else branch is reached both for
                // commands that are not routed and for a routed command whose targeted CanExecute
                // returned false. It then tries the plain ICommand overloads.
                if (rc != null && rc.CanExecute(CommandParameter, this))
                {
                    rc.Execute(CommandParameter, this);
                }
                else if (Command.CanExecute(CommandParameter))
                {
                    // Execution is gated on CanExecute every tick, so a command that becomes
                    // non-executable mid-hold (for example, a value reaching its limit) simply
                    // stops running while the timer keeps ticking.
                    Command.Execute(CommandParameter);
                }
            }
        }

        /// <summary>
        /// Calling this is harmless when nothing is repeating. The timer is dropped after stopping,
        /// and StartRepeater always creates a fresh one.
        /// </summary>
        private void StopRepeater()
        {
            if (m_repeaterTimer != null)
            {
                m_repeaterTimer.Stop();
                m_repeaterTimer = null;
            }
        }

        /// <summary>
        /// The tooltip template is formatted only when at least one parameter is non-null, and null
        /// parameters format as empty text. For example, "Zoom {0}%" with TooltipTextParam0 "150"
        /// gives "Zoom 150%". Without parameters, the raw text is returned unformatted, so a
        /// template with braces is shown as written.
        /// </summary>
        protected string FormattedTooltipText
        {
            get
            {
				string tooltipText;

				// UpdateTooltip only reads this property when m_tooltipText is non-empty, so
				// string.Format is never given a null format from there. A template referring to
				// an index above {2} throws a FormatException here.
				if (m_tooltipTextParam0 != null || m_tooltipTextParam1 != null || m_tooltipTextParam2 != null)
					tooltipText = string.Format(m_tooltipText,
						m_tooltipTextParam0,
						m_tooltipTextParam1,
						m_tooltipTextParam2);
				else
					tooltipText = m_tooltipText;

				// The pattern is a C# string of two characters, a backslash followed by n, not a
				// newline. For example, the text Open\nfile written with a literal backslash in
				// markup becomes "Openfile".
				if (tooltipText != null)
				    // Remove \n since tooltips as strings with \n don't work...
				    tooltipText = tooltipText.Replace("\\n", String.Empty);

				return tooltipText;
			}
        }

        /// <summary>
        /// Precedence runs from explicit TooltipText (formatted), to a placeholder for a
        /// RelayCommand, to a placeholder built from a RoutedCommand's Name. If none applies, the
        /// previous m_finalTooltipText is left as it was. This method is called on load, on command
        /// changes and on every change of the text or its three parameters, and subclasses can
        /// override it to supply their own text.
        /// </summary>
        protected virtual void UpdateTooltip()
        {
            if (!String.IsNullOrEmpty(m_tooltipText))
            {
                m_finalTooltipText = FormattedTooltipText;
            }
            else if (this.Command is RelayCommand)
            {
                // Because this check comes before the RoutedCommand branch, a RelayCommand always
                // gets this fixed placeholder.
                m_finalTooltipText = "___RelayCommand___";
            }
            else if (this.Command is RoutedCommand)
            {
                // The placeholder is the routed command's Name framed by three underscores on each
                // side. For example, a command named "Save" gives "___Save___".
                m_finalTooltipText = "___" + (Command as RoutedCommand).Name + "___";
            }
        }

        /// <summary>
        /// This acts only once m_isVisibilityBoundToEnabled has a value. That happens only after
        /// IsVisibilityBoundToEnabled has actually changed, because change callbacks do not fire
        /// for the default false. Until then, Visibility is left alone.
        /// </summary>
        protected void UpdateVisibility()
        {
            // The "is Boolean" test on a Nullable<bool> is true only when the nullable has a
            // value.
            if (m_isVisibilityBoundToEnabled is Boolean)
            {
                if ((bool)m_isVisibilityBoundToEnabled)
                {
                    // When bound, a disabled button is collapsed rather than hidden, so it gives
                    // up its layout space. For example, with the flag true, IsEnabled false gives
                    // Collapsed, and re-enabling gives Visible. Visibility is assigned as a local
                    // value.
                    Visibility = (IsEnabled ? Visibility.Visible : Visibility.Collapsed);
                }
                else
                {
                    // Switching the binding back off forces the button visible, so a button
                    // collapsed while disabled does not stay collapsed.
                    Visibility = Visibility.Visible;
                }
            }
        }

		/// <summary>
		/// This calls ICommand.RaiseCanExecuteChanged, if the command supports it
		/// </summary>
		public void RaiseCanExecuteChanged()
		{
			// Commands that do not implement IRaiseCanExecuteChanged are ignored, so the call is a
			// no-op for them.
			var raiseCanExecuteChangedCommand = 
                Command as IRaiseCanExecuteChanged;
            
			if (raiseCanExecuteChangedCommand != null) {
				// Off the UI thread the raise is queued with BeginInvoke and runs later, so the
				// caller returns before CanExecuteChanged handlers have run. On the UI thread it
				// runs synchronously.
				var disp = Dispatcher;
				// With no dispatcher available, the raise happens directly on the calling thread.
				if (disp != null)
				{
					// On UI thread?
					if (disp.CheckAccess())
						raiseCanExecuteChangedCommand.RaiseCanExecuteChanged();
					else
						disp.BeginInvoke(new Action(raiseCanExecuteChangedCommand.RaiseCanExecuteChanged));
				}
				else
					raiseCanExecuteChangedCommand.RaiseCanExecuteChanged();
			}
		}

        #endregion
		
		#region Dependency Properties

        #region StyleProperties

        #region IsSelected

        /// <summary>
        /// Like every dependency property below, its value lives in the dependency property store.
        /// The change callback sees only actual changes, so the mirror field keeps its default
        /// until the first change.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// Registered with no default value in the metadata, so the default is the type default
        /// (false here). The callback is the only link between this property and m_isSelected.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected",
            typeof(bool), typeof(DFButton), new PropertyMetadata(IsSelectedPropertyChanged));

        /// <summary>
        /// The type check means the callback ignores any other DependencyObject this property is
        /// set on, and changes only DFButton instances.
        /// </summary>
        public static void IsSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).IsSelected_private = (bool)e.NewValue;
            }
        }

        /// <summary>
        /// Updates m_isSelected and then calls UpdateSelectedVisualState.
        /// </summary>
        protected bool IsSelected_private
        {
            set
            {
                m_isSelected = value;
                UpdateSelectedVisualState();
            }
        }

        private bool m_isSelected;

        #endregion IsSelected

        #region IsVisibilityBoundToEnabled

        /// <summary>
        /// Setting this to true ties Visibility to IsEnabled through UpdateVisibility. Setting it
        /// back to false forces Visible.
        /// </summary>
        public bool IsVisibilityBoundToEnabled
        {
            get { return (bool)GetValue(IsVisibilityBoundToEnabledProperty); }
            set { SetValue(IsVisibilityBoundToEnabledProperty, value); }
        }

        public static readonly DependencyProperty IsVisibilityBoundToEnabledProperty = DependencyProperty.Register("IsVisibilityBoundToEnabled",
            typeof(bool), typeof(DFButton), new PropertyMetadata(IsVisibilityBoundToEnabledPropertyChanged));

        public static void IsVisibilityBoundToEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).IsVisibilityBoundToEnabled_private = (bool)e.NewValue;
            }
        }

        /// <summary>
        /// This setter both records the value and applies it at once. Later IsEnabled changes
        /// reapply it through DFButton_IsEnabledChanged.
        /// </summary>
        protected bool IsVisibilityBoundToEnabled_private
        {
            set
            {
                m_isVisibilityBoundToEnabled = value;
                UpdateVisibility();
            }
        }

        /// <summary>
        /// Null means the property has never changed on this instance. UpdateVisibility uses that
        /// to leave Visibility untouched.
        /// </summary>
        private Nullable<bool> m_isVisibilityBoundToEnabled = null;

        #endregion IsVisibilityBoundToEnabled

        #region RaiseCanExecuteChangedOnLoaded

        public bool RaiseCanExecuteChangedOnLoaded
        {
            get { return (bool)GetValue(RaiseCanExecuteChangedOnLoadedProperty); }
            set { SetValue(RaiseCanExecuteChangedOnLoadedProperty, value); }
        }

        public static readonly DependencyProperty RaiseCanExecuteChangedOnLoadedProperty = DependencyProperty.Register("RaiseCanExecuteChangedOnLoaded",
            typeof(bool), typeof(DFButton), new PropertyMetadata(RaiseCanExecuteChangedOnLoadedPropertyChanged));

        public static void RaiseCanExecuteChangedOnLoadedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).RaiseCanExecuteChangedOnLoaded_private = (bool)e.NewValue;
            }
        }

        protected bool RaiseCanExecuteChangedOnLoaded_private
        {
            set
            {
                m_raiseCanExecuteChangedOnLoaded = value;
            }
        }

        private bool m_raiseCanExecuteChangedOnLoaded;

        #endregion RaiseCanExecuteChangedOnLoaded

        #region TooltipText

        /// <summary>
        /// The raw template for the tooltip, formatted with TooltipTextParam0 to TooltipTextParam2
        /// by FormattedTooltipText. Empty or null falls back to a command placeholder in
        /// UpdateTooltip.
        /// </summary>
        public string TooltipText
        {
            get { return (string)GetValue(TooltipTextProperty); }
            set { SetValue(TooltipTextProperty, value); }
        }

        public static readonly DependencyProperty TooltipTextProperty = DependencyProperty.Register("TooltipText",
            typeof(string), typeof(DFButton), new PropertyMetadata(TooltipTextPropertyChanged));

        public static void TooltipTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).TooltipText_private = (string)e.NewValue;
            }
        }

        /// <summary>
        /// The getter returns the mirrored value, which equals TooltipText after its last change.
        /// The setter recomputes the cached tooltip at once.
        /// </summary>
        protected string TooltipText_private
        {
            get
            {
                return m_tooltipText;
            }
            set
            {
                m_tooltipText = value;
                UpdateTooltip();
            }
        }
        /// <summary>
        /// This field is protected, so subclasses can read it, for example in an UpdateTooltip
        /// override.
        /// </summary>
        protected string m_tooltipText;

        #endregion TooltipText

        #region TooltipTextParam0

        /// <summary>
        /// Each of the three parameters feeds one placeholder, {0} to {2}, of TooltipText. Setting
        /// any of them to a non-null value makes FormattedTooltipText run string.Format, and each
        /// change triggers UpdateTooltip.
        /// </summary>
        public string TooltipTextParam0
        {
            get { return (string)GetValue(TooltipTextParam0Property); }
            set { SetValue(TooltipTextParam0Property, value); }
        }

        public static readonly DependencyProperty TooltipTextParam0Property = DependencyProperty.Register("TooltipTextParam0",
            typeof(string), typeof(DFButton), new PropertyMetadata(TooltipTextParam0PropertyChanged));

        public static void TooltipTextParam0PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).TooltipTextParam0_private = (string)e.NewValue;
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
        protected string m_tooltipTextParam0;

        #endregion TooltipTextParam0

        #region TooltipTextParam1

        public string TooltipTextParam1
        {
            get { return (string)GetValue(TooltipTextParam1Property); }
            set { SetValue(TooltipTextParam1Property, value); }
        }

        public static readonly DependencyProperty TooltipTextParam1Property = DependencyProperty.Register("TooltipTextParam1",
            typeof(string), typeof(DFButton), new PropertyMetadata(TooltipTextParam1PropertyChanged));

        public static void TooltipTextParam1PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).TooltipTextParam1_private = (string)e.NewValue;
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
        protected string m_tooltipTextParam1;

        #endregion TooltipTextParam1

        #region TooltipTextParam2

        public string TooltipTextParam2
        {
            get { return (string)GetValue(TooltipTextParam2Property); }
            set { SetValue(TooltipTextParam2Property, value); }
        }

        public static readonly DependencyProperty TooltipTextParam2Property = DependencyProperty.Register("TooltipTextParam2",
            typeof(string), typeof(DFButton), new PropertyMetadata(TooltipTextParam2PropertyChanged));

        public static void TooltipTextParam2PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).TooltipTextParam2_private = (string)e.NewValue;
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
        protected string m_tooltipTextParam2;

        #endregion TooltipTextParam2

        #region Tooltip vertical offset

        /// <summary>
        /// Passed to the global tooltip on every mouse move through the property getter, so the
        /// value takes effect on the next move.
        /// </summary>
        public double VerticalTooltipOffset
        {
            get { return (double)GetValue(VerticalTooltipOffsetProperty); }
            set { SetValue(VerticalTooltipOffsetProperty, value); }
        }

        public static readonly DependencyProperty VerticalTooltipOffsetProperty = DependencyProperty.Register("VerticalTooltipOffset",
            typeof(double), typeof(DFButton), new PropertyMetadata(VerticalTooltipOffsetPropertyChanged));

        public static void VerticalTooltipOffsetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
			if (d is DFButton)
			{
				((DFButton)d).VerticalTooltipOffset_private = (double)e.NewValue;
			}
		}

		protected double VerticalTooltipOffset_private
        {
			set
			{
				m_verticalTooltipOffset = value;
			}
		}

        double m_verticalTooltipOffset;
		#endregion

        #region PictoStyle

        public Style PictoStyle
        {
            get { return (Style)GetValue(PictoStyleProperty); }
            set { SetValue(PictoStyleProperty, value); }
        }

        public static readonly DependencyProperty PictoStyleProperty = DependencyProperty.Register("PictoStyle",
            typeof(Style), typeof(DFButton), new PropertyMetadata(PictoStylePropertyChanged));

        public static void PictoStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).PictoStyle_private = (Style)e.NewValue;
            }
        }

        protected Style PictoStyle_private
        {
            set
            {
                m_pictoStyle = value;
            }
        }

        Style m_pictoStyle;

        #endregion PictoStyle

        #region NormalBackground

        /// <summary>
        /// This and the other Brush properties keep their value only in the dependency property
        /// store. Their forwarding setters store nothing, so code needing the brush must read the
        /// property getter.
        /// </summary>
        public Brush NormalBackground
        {
            get { return (Brush)GetValue(NormalBackgroundProperty); }
            set { SetValue(NormalBackgroundProperty, value); }
        }

        public static readonly DependencyProperty NormalBackgroundProperty = DependencyProperty.Register("NormalBackground",
            typeof(Brush), typeof(DFButton), new PropertyMetadata(NormalBackgroundPropertyChanged));

        public static void NormalBackgroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).NormalBackground_private = (Brush)e.NewValue;
            }
        }

        /// <summary>
        /// The callback routes every change here, but the setter body is empty and keeps no copy.
        /// </summary>
        protected Brush NormalBackground_private
        {
            set
            {
            }
        }

        #endregion NormalBackground

        #region MouseOverBackground

        public Brush MouseOverBackground
        {
            get { return (Brush)GetValue(MouseOverBackgroundProperty); }
            set { SetValue(MouseOverBackgroundProperty, value); }
        }

        public static readonly DependencyProperty MouseOverBackgroundProperty = DependencyProperty.Register("MouseOverBackground",
            typeof(Brush), typeof(DFButton), new PropertyMetadata(MouseOverBackgroundPropertyChanged));

        public static void MouseOverBackgroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).MouseOverBackground_private = (Brush)e.NewValue;
            }
        }

        protected Brush MouseOverBackground_private
        {
            set
            {
            }
        }

        #endregion MouseOverBackground

        #region PressedBackground

        public Brush PressedBackground
        {
            get { return (Brush)GetValue(PressedBackgroundProperty); }
            set { SetValue(PressedBackgroundProperty, value); }
        }

        public static readonly DependencyProperty PressedBackgroundProperty = DependencyProperty.Register("PressedBackground",
            typeof(Brush), typeof(DFButton), new PropertyMetadata(PressedBackgroundPropertyChanged));

        public static void PressedBackgroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).PressedBackground_private = (Brush)e.NewValue;
            }
        }

        protected Brush PressedBackground_private
        {
            set
            {
            }
        }

        #endregion PressedBackground

        #region DisabledBackground

        public Brush DisabledBackground
        {
            get { return (Brush)GetValue(DisabledBackgroundProperty); }
            set { SetValue(DisabledBackgroundProperty, value); }
        }

        public static readonly DependencyProperty DisabledBackgroundProperty = DependencyProperty.Register("DisabledBackground",
            typeof(Brush), typeof(DFButton), new PropertyMetadata(DisabledBackgroundPropertyChanged));

        public static void DisabledBackgroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).DisabledBackground_private = (Brush)e.NewValue;
            }
        }

        protected Brush DisabledBackground_private
        {
            set
            {
            }
        }

        #endregion DisabledBackground

        #region NormalForeground

        public Brush NormalForeground
        {
            get { return (Brush)GetValue(NormalForegroundProperty); }
            set { SetValue(NormalForegroundProperty, value); }
        }

        public static readonly DependencyProperty NormalForegroundProperty = DependencyProperty.Register("NormalForeground",
            typeof(Brush), typeof(DFButton), new PropertyMetadata(NormalForegroundPropertyChanged));

        public static void NormalForegroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).NormalForeground_private = (Brush)e.NewValue;
            }
        }

        protected Brush NormalForeground_private
        {
            set
            {
            }
        }

        #endregion NormalForeground

        #region MouseOverForeground

        public Brush MouseOverForeground
        {
            get { return (Brush)GetValue(MouseOverForegroundProperty); }
            set { SetValue(MouseOverForegroundProperty, value); }
        }

        public static readonly DependencyProperty MouseOverForegroundProperty = DependencyProperty.Register("MouseOverForeground",
            typeof(Brush), typeof(DFButton), new PropertyMetadata(MouseOverForegroundPropertyChanged));

        public static void MouseOverForegroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).MouseOverForeground_private = (Brush)e.NewValue;
            }
        }

        protected Brush MouseOverForeground_private
        {
            set
            {
            }
        }

        #endregion MouseOverForeground

        #region PressedForeground

        public Brush PressedForeground
        {
            get { return (Brush)GetValue(PressedForegroundProperty); }
            set { SetValue(PressedForegroundProperty, value); }
        }

        public static readonly DependencyProperty PressedForegroundProperty = DependencyProperty.Register("PressedForeground",
            typeof(Brush), typeof(DFButton), new PropertyMetadata(PressedForegroundPropertyChanged));

        public static void PressedForegroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).PressedForeground_private = (Brush)e.NewValue;
            }
        }

        protected Brush PressedForeground_private
        {
            set
            {
            }
        }

        #endregion PressedForeground

        #region DisabledForeground

        public Brush DisabledForeground
        {
            get { return (Brush)GetValue(DisabledForegroundProperty); }
            set { SetValue(DisabledForegroundProperty, value); }
        }

        public static readonly DependencyProperty DisabledForegroundProperty = DependencyProperty.Register("DisabledForeground",
            typeof(Brush), typeof(DFButton), new PropertyMetadata(DisabledForegroundPropertyChanged));

        public static void DisabledForegroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).DisabledForeground_private = (Brush)e.NewValue;
            }
        }

        protected Brush DisabledForeground_private
        {
            set
            {
            }
        }

        #endregion DisabledForeground

        #region Stroke

        public Brush Stroke
        {
            get { return (Brush)GetValue(StrokeProperty); }
            set { SetValue(StrokeProperty, value); }
        }

        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke",
            typeof(Brush), typeof(DFButton), new PropertyMetadata(StrokePropertyChanged));

        public static void StrokePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).Stroke_private = (Brush)e.NewValue;
            }
        }

        protected Brush Stroke_private
        {
            set
            {
            }
        }

        #endregion Stroke

        #region StrokeThickness

        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness",
            typeof(double), typeof(DFButton), new PropertyMetadata(StrokeThicknessPropertyChanged));

        public static void StrokeThicknessPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).StrokeThickness_private = (double)e.NewValue;
            }
        }

        protected double StrokeThickness_private
        {
            set
            {
                m_strokeThickness = value;
            }
        }
        private double m_strokeThickness;

        #endregion StrokeThickness

        #region RadiusX

        public double RadiusX
        {
            get { return (double)GetValue(RadiusXProperty); }
            set { SetValue(RadiusXProperty, value); }
        }

        public static readonly DependencyProperty RadiusXProperty = DependencyProperty.Register("RadiusX",
            typeof(double), typeof(DFButton), new PropertyMetadata(RadiusXPropertyChanged));

        public static void RadiusXPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).RadiusX_private = (double)e.NewValue;
            }
        }

        protected double RadiusX_private
        {
            set
            {
                m_radiusX = value;
            }
        }
        private double m_radiusX;

        #endregion RadiusX

        #region RadiusY

        public double RadiusY
        {
            get { return (double)GetValue(RadiusYProperty); }
            set { SetValue(RadiusYProperty, value); }
        }

        public static readonly DependencyProperty RadiusYProperty = DependencyProperty.Register("RadiusY",
            typeof(double), typeof(DFButton), new PropertyMetadata(RadiusYPropertyChanged));

        public static void RadiusYPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).RadiusY_private = (double)e.NewValue;
            }
        }

        protected double RadiusY_private
        {
            set
            {
                m_radiusY = value;
            }
        }
        private double m_radiusY;

        #endregion RadiusY

        #region InactiveOnCtrlPressed

        public bool InactiveOnCtrlPressed
        {
            get { return (bool)GetValue(InactiveOnCtrlPressedProperty); }
            set { SetValue(InactiveOnCtrlPressedProperty, value); }
        }

        public static readonly DependencyProperty InactiveOnCtrlPressedProperty = DependencyProperty.Register("InactiveOnCtrlPressed",
            typeof(bool), typeof(DFButton), new PropertyMetadata(InactiveOnCtrlPressedPropertyChanged));

        public static void InactiveOnCtrlPressedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion InactiveOnCtrlPressed

        #region IsRepeater

        /// <summary>
        /// OnMouseLeftButtonDown, OnMouseLeftButtonUp, lost capture and IsEnabled changes all read
        /// this getter, not m_isRepeater. Turning it off during a hold therefore leaves a running
        /// timer until another stop path runs.
        /// </summary>
        public bool IsRepeater
        {
            get { return (bool)GetValue(IsRepeaterProperty); }
            set { SetValue(IsRepeaterProperty, value); }
        }

        public static readonly DependencyProperty IsRepeaterProperty = DependencyProperty.Register("IsRepeater",
            typeof(bool), typeof(DFButton), new PropertyMetadata(IsRepeaterPropertyChanged));

        public static void IsRepeaterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).IsRepeater_private = (bool)e.NewValue;
            }
        }

        protected bool IsRepeater_private
        {
            set
            {
                m_isRepeater = value;
            }
        }
        private bool m_isRepeater;

        #endregion IsRepeater
        #region WaitBeforeRepeatingMS

        /// <summary>
        /// Delay in milliseconds between the press and the first repeat. It is read once per press,
        /// when the delayed StartRepeater is scheduled, so changing it during a hold does not
        /// affect the pending start.
        /// </summary>
        public int WaitBeforeRepeatingMS
        {
            get { return (int)GetValue(WaitBeforeRepeatingMSProperty); }
            set { SetValue(WaitBeforeRepeatingMSProperty, value); }
        }

        public static readonly DependencyProperty WaitBeforeRepeatingMSProperty = DependencyProperty.Register("WaitBeforeRepeatingMS",
            typeof(int), typeof(DFButton), new PropertyMetadata(WaitBeforeRepeatingMSPropertyChanged));

        public static void WaitBeforeRepeatingMSPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).WaitBeforeRepeatingMS_private = (int)e.NewValue;
            }
        }

        protected int WaitBeforeRepeatingMS_private
        {
            set
            {
                m_waitBeforeRepeatingMS = value;
            }
        }
        private int m_waitBeforeRepeatingMS;

        #endregion WaitBeforeRepeatingMS

        #region RepeatingIntervalMS

        /// <summary>
        /// Period in milliseconds between repeated executions once the delay has passed. It is
        /// converted to TimeSpan ticks in StartRepeater.
        /// </summary>
        public int RepeatingIntervalMS
        {
            get { return (int)GetValue(RepeatingIntervalMSProperty); }
            set { SetValue(RepeatingIntervalMSProperty, value); }
        }

        public static readonly DependencyProperty RepeatingIntervalMSProperty = DependencyProperty.Register("RepeatingIntervalMS",
            typeof(int), typeof(DFButton), new PropertyMetadata(RepeatingIntervalMSPropertyChanged));

        public static void RepeatingIntervalMSPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DFButton)
            {
                ((DFButton)d).RepeatingIntervalMS_private = (int)e.NewValue;
            }
        }

        /// <summary>
        /// Only the field is updated. A running timer keeps the interval it was created with.
        /// </summary>
        protected int RepeatingIntervalMS_private
        {
            set
            {
                m_repeatingIntervalMS = value;
            }
        }
        private int m_repeatingIntervalMS;

        #endregion RepeatingIntervalMS
        
        #endregion StyleProperties
        #endregion Dependency Properties



		#region Private helpers

		/// <summary>
		/// Both steps depend on IsEnabled. Visibility may collapse or reappear through
		/// UpdateVisibility, and a button disabled while held stops repeating immediately instead
		/// of ticking against a command that is likely no longer executable.
		/// </summary>
		void DFButton_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateVisibility();

            // The flag is cleared too, so a StartRepeater call still pending from the press does
            // not restart the timer after the disable.
            if (IsRepeater)
            {
                m_leftButtonDown = false;
                StopRepeater();
            }
        }

        /// <summary>
        /// If the Visibility property of the button transitions from Collapsed to Visible, then we need to 
        /// make sure that the visual state (MouseOver or Normal) matches with the part is under the mouse
        /// or not.
        /// </summary>
        void m_visibilityChangedHelper_PropertyValueChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only transitions to Visible are handled. The state is set with transitions off, so
            // it snaps to MouseOver or Normal without animation.
            if ((Visibility)e.NewValue == Visibility.Visible)
            {
                if (MouseHelper.IsMouseOver(this))
                    VisualStateManager.GoToState(this, "MouseOver", false);
                else
                    VisualStateManager.GoToState(this, "Normal", false);
            }
        }

		#endregion Private helpers



		#region Private data


		/// <summary>
		/// Created once in the constructor and held for the button's lifetime. Its
		/// PropertyValueChanged event drives the visual-state resync.
		/// </summary>
		private DependencyPropertyChangedHelper<Visibility> m_visibilityChangedHelper;

		/// <summary>
		/// True from a repeater press until release, lost capture or disabling. StartRepeater reads
		/// it when the delay ends to decide whether to start ticking.
		/// </summary>
		bool          m_leftButtonDown;
        /// <summary>
        /// Null whenever no repeat is running. StopRepeater keeps at most one instance alive.
        /// </summary>
        DispatcherTimer m_repeaterTimer;
		/// <summary>
		/// The text handed to the global tooltip on each mouse move. It stays null until
		/// UpdateTooltip first resolves a text and keeps its last value when no source applies.
		/// </summary>
		String        m_finalTooltipText;

		#endregion Private data
	}
}
