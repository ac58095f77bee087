/*
 * Shows a presenter item as a tile whose content is built in stages and whose look follows three
 * flags. IsSelected, IsMouseOverEx and IsEditable are dependency properties. Each change callback
 * copies the value into a field and calls Update, which picks one visual state and the selection
 * border colour. Building starts on Loaded and advances one stage per deferred call. The Loaded
 * event of a child added in one stage schedules the next, with m_builtStage enforcing the order.
 * Every stage also requires the tile to sit inside a DFVirtualizingPanel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Renmevik.ViewModel;
using Renmevik.Common;
using Renmevik.Model.Session;
using Renmevik.Model.Presenter;
using Renmevik.Windows.Controls;
using Renmevik.Control.Common;

namespace Renmevik.Control.Organizer
{
    public partial class PresenterItemTiledGenericControl : System.Windows.Controls.UserControl
    {
        public PresenterItemTiledGenericControl()
        {
            InitializeComponent();

            Loaded += new RoutedEventHandler(PresenterItemTiledGenericControl_Loaded);
        }
        #region Member variables

        /// <summary>
        /// These fields hold copies of the three dependency-property values, filled in by their
        /// change callbacks, and Update reads only them. They start false to match the properties'
        /// default, since a callback fires only when a value changes.
        /// </summary>
        private bool m_isSelected = false;
        private bool m_isMouseOverEx = false;
        private bool m_isEditable = false;
        // The last stage built; a stage runs once, so a card loaded again adds nothing twice.
        private int m_builtStage = 0;

        #endregion
        #region Events

        private void PresenterItemMatchTiled_MouseEnter(object sender, MouseEventArgs e)
        {
            // Setting the property rather than the field goes through
            // IsMouseOverExPropertyChanged, so Update runs.
            IsMouseOverEx = true;
        }

        private void PresenterItemMatchTiled_MouseLeave(object sender, MouseEventArgs e)
        {
            IsMouseOverEx = false;
        }

        #endregion
        #region Dependency properties

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(PresenterItemTiledGenericControl), new PropertyMetadata(new PropertyChangedCallback(IsSelectedPropertyChanged)));

        /// <summary>
        /// WPF calls this only when the value actually changes; the unboxing cast holds because the
        /// property is registered as bool.
        /// </summary>
        public static void IsSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PresenterItemTiledGenericControl x = d as PresenterItemTiledGenericControl;
            if (x != null)
            {
                x.IsSelected_private = (bool)e.NewValue;
            }
        }

        protected bool IsSelected_private
        {
            set
            {
                m_isSelected = value;
                Update();
            }
        }

        public bool IsMouseOverEx
        {
            get { return (bool)GetValue(IsMouseOverExProperty); }
            set { SetValue(IsMouseOverExProperty, value); }
        }

        public static readonly DependencyProperty IsMouseOverExProperty =
            DependencyProperty.Register("IsMouseOverEx", typeof(bool), typeof(PresenterItemTiledGenericControl), new PropertyMetadata(new PropertyChangedCallback(IsMouseOverExPropertyChanged)));

        public static void IsMouseOverExPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PresenterItemTiledGenericControl x = d as PresenterItemTiledGenericControl;
            if (x != null)
            {
                x.IsMouseOver_private = (bool)e.NewValue;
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

        public bool IsEditable
        {
            get { return (bool)GetValue(IsEditableProperty); }
            set { SetValue(IsEditableProperty, value); }
        }

        public static readonly DependencyProperty IsEditableProperty =
            DependencyProperty.Register("IsEditable", typeof(bool), typeof(PresenterItemTiledGenericControl), new PropertyMetadata(new PropertyChangedCallback(IsEditablePropertyChanged)));

        public static void IsEditablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PresenterItemTiledGenericControl x = d as PresenterItemTiledGenericControl;
            if (x != null)
            {
                x.IsEditable_private = (bool)e.NewValue;
            }
        }

        protected bool IsEditable_private
        {
            set
            {
                m_isEditable = value;
                Update();
            }
        }

        #endregion
        #region Public properties

        protected System.Windows.Input.CommandBindingCollection CommandBindings = new System.Windows.Input.CommandBindingCollection();

        #endregion
        #region Progressive Rendering

        /// <summary>
        /// Loaded can fire more than once, for example when the tile is reattached, and
        /// RenderingStep1 ignores repeats through m_builtStage. The first stage runs later via
        /// TimedInvoke rather than inside this handler.
        /// </summary>
        protected void PresenterItemTiledGenericControl_Loaded(object sender, RoutedEventArgs e)
        {
            ExtendedDispatcher ed = new ExtendedDispatcher(Dispatcher);
            ed.TimedInvoke(10, delegate { RenderingStep1(); });
        }

        private void RenderingStep1()
        {
            // Advances only from stage 0 and only inside a DFVirtualizingPanel. A skipped call
            // leaves the stage at 0, so a later Loaded of the tile retries it.
            if (m_builtStage == 0 && IsInVirtualizingPanel() == true)
            {
                m_builtStage = 1;
                var bottomComponent = new PresenterItemTiledNameControl();
                var overlayButton = new PresenterItemTiledOverlayButtonControl();
                overlayButton.Loaded += OverlayButton_Loaded;
                // AddHandler with handledEventsToo set to true makes these handlers run even after
                // the overlay button marks the press or release as handled, so DFItemsControl
                // still receives it.
                overlayButton.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(OverlayButton_MouseLeftButtonDown), true);
                overlayButton.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(OverlayButton_MouseLeftButtonUp), true);

                this.m_containerStackPanel.Children.Add(bottomComponent);
                this.m_containerImageGrid.Children.Add(overlayButton);

                // Applies the current flags now that the tile has its first children.
                Update();
            }
        }

        private void OverlayButton_Loaded(object sender, RoutedEventArgs e)
        {
            ExtendedDispatcher ed = new ExtendedDispatcher(Dispatcher);
            ed.TimedInvoke(10, delegate { RenderingStep2(); });
        }

        private void RenderingStep2()
        {
            // Triggered by the overlay button's Loaded. If the check fails, the stage stays 1 and
            // a later Loaded of that button retries it.
            if (m_builtStage == 1 && IsInVirtualizingPanel() == true)
            {
                m_builtStage = 2;
                var realImageControl = new PresenterItemTiledImageControl();
                realImageControl.Loaded += RealImage_Loaded;

                // Insert at index 1 puts the image ahead, in child order, of whatever sits at
                // index 1 and beyond, and in a Grid later children draw on top. Insert throws if
                // the grid holds no children yet.
                this.m_containerImageGrid.Children.Insert(1, realImageControl);
            }
        }

        private void RealImage_Loaded(object sender, RoutedEventArgs e)
        {
            ExtendedDispatcher ed = new ExtendedDispatcher(Dispatcher);
            ed.TimedInvoke(10, delegate { RenderingStep3(); });
        }

        private void RenderingStep3()
        {
            // A match wins when DataContext implements both interfaces, and with neither the stage
            // still becomes 3 with nothing added. Only the match branch hooks a Loaded handler, so
            // segment tiles stop at stage 3 and never reach MatchRenderingStep4.
            if (m_builtStage == 2 && IsInVirtualizingPanel() == true)
            {
                m_builtStage = 3;
                var match = DataContext as IPresenterItemMatch;
                var segment = DataContext as IPresenterItemSegment;

                if (match != null)
                {
                    var specificImageControl = new PITSpecificMatchButtonsControl();
                    specificImageControl.Loaded += MatchSpecificPart_Loaded;
                    // The specific image goes in at index 2, right after the image control
                    // inserted at index 1 in stage 2; the buttons go into the separate
                    // placeholder.
                    this.m_containerImageGrid.Children.Insert(2, new PITSpecificMatchImageControl());
                    this.m_specificPartPlaceHolder.Children.Add(specificImageControl);
                }
                else if (segment != null)
                {
                    this.m_containerImageGrid.Children.Insert(2, new PITSpecificSegmentImageControl());
                    this.m_specificPartPlaceHolder.Children.Add(new PITSpecificSegmentButtonsControl());
                }
            }
        }

        private void MatchSpecificPart_Loaded(object sender, RoutedEventArgs e)
        {
            ExtendedDispatcher ed = new ExtendedDispatcher(Dispatcher);
            ed.TimedInvoke(10, delegate { MatchRenderingStep4(); });
        }

        private void MatchRenderingStep4()
        {
            // Runs only for match tiles that reached stage 3, so only they get a drop-target
            // advisor registered with DragDropManager.
            if (m_builtStage == 3 && IsInVirtualizingPanel() == true)
            {
                m_builtStage = 4;
                DragDropManager.SetDropTargetAdvisor(this, new PresenterItemDropTarget());
            }
        }

        private bool IsInVirtualizingPanel()
        {
            // A non-null result means a DFVirtualizingPanel ancestor was found; each stage calls
            // this afresh.
            return (DFVisualUtilities.FindParent<DFVirtualizingPanel>(this) != null);
        }

        #endregion
        #region Update visual state

        protected void Update()
        {
            // Selection outranks the other flags, and mouse-over matters only when editing is on.
            // Example: selected, hovered and editable gives Selected; hovered but not editable
            // gives Normal; hovered and editable gives MouseOverEditable.
            if (m_isSelected == true)
            {
                System.Windows.VisualStateManager.GoToState(this.m_containerPseudoButton, "Selected", true);
            }
            else if (m_isMouseOverEx == true && m_isEditable == true)
            {
                System.Windows.VisualStateManager.GoToState(this.m_containerPseudoButton, "MouseOverEditable", true);
            }
            else if (m_isEditable == true)
            {
                System.Windows.VisualStateManager.GoToState(this.m_containerPseudoButton, "NormalEditable", true);
            }
            else
            {
                System.Windows.VisualStateManager.GoToState(this.m_containerPseudoButton, "Normal", true);
            }

            // The border colour is set apart from the state chosen above and is white only while
            // selected.
            if (m_isSelected == true)
            {
                this.m_whiteSelectedBorder.BorderBrush = new SolidColorBrush(Colors.White);
            }
            else
            {
                this.m_whiteSelectedBorder.BorderBrush = new SolidColorBrush(Colors.Transparent);
            }
        }

        #endregion
        #region UI elements handlers

        protected void OverlayButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Passes this tile, not the overlay button, as the child to DFItemsControl.
            DFItemsControl.MouseLeftButtonDownFromChild(this, e);
        }

        protected void OverlayButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DFItemsControl.MouseLeftButtonUpFromChild(this, e);
        }

        protected void OverlayButton_MouseMove(object sender, MouseEventArgs e)
        {
            DFItemsControl.MouseMoveFromChild(this, e);
        }

        protected void ToolButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Paired with ToolButton_MouseLeftButtonUp, which calls MouseLeftButtonRelease on
            // DFItemsControl.
            DFItemsControl.MouseLeftButtonLock();
        }

        protected void ToolButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DFItemsControl.MouseLeftButtonRelease();
        }

        #endregion
    }
}
