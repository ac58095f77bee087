/*
 * Lays out a horizontal strip made of an items control with an optional button at each end. The
 * three children arrive through dependency properties whose change callbacks store them in fields,
 * add them to Children and wire them up. ItemsSource is kept in a field until an items control
 * exists to receive it. Measuring takes the tallest height among the items control, its generated
 * containers and the buttons. Arranging gives each button its desired width at its end and the
 * space between to the items control. Item changes and mouse button releases invalidate the
 * measure so the layout keeps up, and each button runs a RelayCommand that is created on first
 * use.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Renmevik.Windows.Input;

namespace Renmevik.Windows.Controls
{
    using Math = System.Math;
    /// <summary>
    /// Panel that hosts an items control and optional left and right scroll buttons; it places
    /// the buttons at either end with the items control between them.
    /// </summary>
    public class DFTabItemsControl : System.Windows.Controls.Panel
    {
        public DFTabItemsControl()
        {
            // The handler is attached to the panel itself, so a release over any child that
            // bubbles up unhandled also triggers a remeasure.
            MouseLeftButtonUp += new MouseButtonEventHandler(DFTabItemsControl_MouseLeftButtonUp);
        }

        /// <summary>
        /// Clicking a tab may change item sizes, so the strip is measured again.
        /// </summary>
        void DFTabItemsControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            InvalidateMeasure();
        }

        /// <summary>
        /// Takes all available width and the tallest child's height. An infinite available width is
        /// replaced by the children's total desired width.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            // With no children at all, h stays 0 and the panel asks for zero height.
            double h = 0;
            if (m_itemsControl != null)
            {
                // The items control is offered the whole available size, not the space left over
                // after the buttons.
                m_itemsControl.Measure(availableSize);
                h = m_itemsControl.DesiredSize.Height;
            }
            // Containers not yet generated give null and are skipped, so the height can grow after
            // ItemsChanged triggers a remeasure.
            for (int i = 0; m_itemsControl != null && i < m_itemsControl.Items.Count; i++)
            {
                FrameworkElement child = m_itemsControl.ItemContainerGenerator.ContainerFromIndex(i) as FrameworkElement;
                if (child != null)
                {
                    // Each container is measured here directly, so its height counts toward h even
                    // when the items control reports a smaller desired height.
                    child.Measure(availableSize);
                    h = Math.Max(h, child.DesiredSize.Height);
                }
            }
            if (m_leftButton != null)
            {
                m_leftButton.Measure(availableSize);
                h = Math.Max(h, m_leftButton.DesiredSize.Height);
            }
            if (m_rightButton != null)
            {
                m_rightButton.Measure(availableSize);
                h = Math.Max(h, m_rightButton.DesiredSize.Height);
            }
            // A finite width is claimed in full whatever the content needs. Example: with 500
            // available, an items control wanting 300 and two 20px buttons, the result is 500
            // wide; with infinite width it is 300+20+20 = 340.
            double w = availableSize.Width;
            if (double.IsInfinity(w))
            {
                w = (m_itemsControl != null ? m_itemsControl.DesiredSize.Width : 0)
                    + (m_leftButton != null ? m_leftButton.DesiredSize.Width : 0)
                    + (m_rightButton != null ? m_rightButton.DesiredSize.Width : 0);
            }
            return new Size(w, h);
        }

        /// <summary>
        /// Example: width 500 with 20px buttons puts the left button at 0..20, the right button at
        /// 480..500, and the items control at 20 with width 460.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double left = 0;
            double right = finalSize.Width;
            if (m_leftButton != null)
            {
                // Min keeps the left button inside the panel when the panel is narrower than the
                // button wants.
                left = Math.Min(m_leftButton.DesiredSize.Width, finalSize.Width);
                m_leftButton.Arrange(new Rect(0, 0, left, finalSize.Height));
            }
            if (m_rightButton != null)
            {
                // Max stops the right button overlapping the left one. Example: width 30 with two
                // 20px buttons gives right = max(20, 10) = 20, so the right button gets 10px and
                // the items control gets 0.
                right = Math.Max(left, finalSize.Width - m_rightButton.DesiredSize.Width);
                m_rightButton.Arrange(new Rect(right, 0, finalSize.Width - right, finalSize.Height));
            }
            // Right is never less than left, so the items control's width is never negative.
            if (m_itemsControl != null)
                m_itemsControl.Arrange(new Rect(left, 0, right - left, finalSize.Height));
            return finalSize;
        }

        public int TabIndex
        {
            get { return (int)GetValue(TabIndexProperty); }
            set { SetValue(TabIndexProperty, value); }
        }

        public static void TabIndexPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFTabItemsControl container = d as DFTabItemsControl;
            if (container != null)
                container.TabIndex_private = (int)e.NewValue;
        }

        protected int TabIndex_private
        {
            set { m_tabIndex = value; }
        }

        public System.Windows.Controls.ItemsControl ItemsControl
        {
            get { return (System.Windows.Controls.ItemsControl)GetValue(ItemsControlProperty); }
            set { SetValue(ItemsControlProperty, value); }
        }

        /// <summary>
        /// The framework calls this only when the value actually changes, so assigning the same
        /// items control again does not add it a second time.
        /// </summary>
        public static void ItemsControlPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFTabItemsControl container = d as DFTabItemsControl;
            if (container != null)
                container.ItemsControl_private = (System.Windows.Controls.ItemsControl)e.NewValue;
        }

        /// <summary>
        /// Adds the control as a child and subscribes each time the property is set; the previous
        /// control is not removed or unsubscribed, and null would throw here.
        /// </summary>
        protected System.Windows.Controls.ItemsControl ItemsControl_private
        {
            set
            {
                // The field is set before the handlers and ItemsSource are wired, because the
                // measure pass and the ItemsChanged handler read it.
                m_itemsControl = value;
                Children.Add(m_itemsControl);
                // ItemsChanged fires as containers are added or removed, and the remeasure then
                // picks up the heights of newly generated containers.
                m_itemsControl.ItemContainerGenerator.ItemsChanged += new System.Windows.Controls.Primitives.ItemsChangedEventHandler(ItemContainerGenerator_ItemsChanged);
                // Applies a source set before the control arrived.
                m_itemsControl.ItemsSource = m_itemsSource;

                InvalidateMeasure();
            }
        }

        void ItemContainerGenerator_ItemsChanged(object sender, System.Windows.Controls.Primitives.ItemsChangedEventArgs e)
        {
            InvalidateMeasure();
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public static void ItemsSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFTabItemsControl container = d as DFTabItemsControl;
            if (container != null)
                container.ItemsSource_private = (IEnumerable)e.NewValue;
        }

        /// <summary>
        /// May arrive before or after ItemsControl; the field bridges the order either way.
        /// </summary>
        protected IEnumerable ItemsSource_private
        {
            set
            {
                // Stored even when there is no items control yet, so ItemsControl_private can
                // apply it later.
                m_itemsSource = value;
                if (m_itemsControl != null)
                {
                    m_itemsControl.ItemsSource = m_itemsSource;
                    InvalidateMeasure();
                }
            }
        }

        public DFButton LeftButton
        {
            get { return (DFButton)GetValue(LeftButtonProperty); }
            set { SetValue(LeftButtonProperty, value); }
        }

        /// <summary>
        /// Runs on each change, so a button replaced by another goes through LeftButton_private
        /// again.
        /// </summary>
        public static void LeftButtonPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFTabItemsControl container = d as DFTabItemsControl;
            if (container != null)
                container.LeftButton_private = (DFButton)e.NewValue;
        }

        /// <summary>
        /// Binds the button to the scroll command and adds it as a child; like ItemsControl, a
        /// replaced button stays in Children and null would throw.
        /// </summary>
        protected DFButton LeftButton_private
        {
            // The cached ScrollLeftCommand is assigned, so the button and any binding to the
            // property share one instance.
            set { m_leftButton = value;
            m_leftButton.Command = ScrollLeftCommand;
            Children.Add(m_leftButton);
            }
        }

        public DFButton RightButton
        {
            get { return (DFButton)GetValue(RightButtonProperty); }
            set { SetValue(RightButtonProperty, value); }
        }

        public static void RightButtonPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DFTabItemsControl container = d as DFTabItemsControl;
            if (container != null)
                container.RightButton_private = (DFButton)e.NewValue;
        }

        protected DFButton RightButton_private
        {
            // Mirrors the left button: it is bound to ScrollRightCommand and appended to Children,
            // which ArrangeOverride places at the right edge.
            set { m_rightButton = value;
            m_rightButton.Command = ScrollRightCommand;
            Children.Add(m_rightButton);
            }
        }

        #region ScrollLeftCommand

        /// <summary>
        /// Created once and cached so both buttons and bindings see the same command instance.
        /// </summary>
        public ICommand ScrollLeftCommand
        {
            // The delegates route to ScrollLeft and CanScrollLeft, so changing those two members
            // changes what the button does and whether the command can run.
            get
            {
                if (m_ScrollLeftCommand == null)
                {
                    m_ScrollLeftCommand = new RelayCommand(new System.Action(ScrollLeft_Execute), new System.Func<bool>(ScrollLeft_CanExecute));
                }
                return this.m_ScrollLeftCommand;
            }
        }

        private void ScrollLeft_Execute()
        {
            ScrollLeft();
        }

        private bool ScrollLeft_CanExecute()
        {
            return CanScrollLeft;
        }
        
        /// <summary>
        /// Currently does nothing while CanScrollLeft is always true, so the button is always
        /// enabled.
        /// </summary>
        public void ScrollLeft()
        {
        }

        public bool CanScrollLeft
        {
            get
            {
                return true;
            }
        }
        #endregion // ScrollLeftCommand

        #region ScrollRightCommand


        /// <summary>
        /// Built lazily like ScrollLeftCommand, with its delegates routed to ScrollRight and
        /// CanScrollRight.
        /// </summary>
        public ICommand ScrollRightCommand
        {
            get
            {
                if (m_ScrollRightCommand == null)
                {
                    m_ScrollRightCommand = new RelayCommand(new System.Action(ScrollRight_Execute), new System.Func<bool>(ScrollRight_CanExecute));
                }
                return this.m_ScrollRightCommand;
            }
        }

        private void ScrollRight_Execute()
        {
            ScrollRight();
        }

        private bool ScrollRight_CanExecute()
        {
            return CanScrollRight;
        }

        /// <summary>
        /// Currently does nothing while CanScrollRight is always true.
        /// </summary>
        public void ScrollRight()
        {
        }

        public bool CanScrollRight
        {
            get
            {
                return true;
            }
        }

        #endregion // ScrollRightCommand

        /// <summary>
        /// Only written by TabIndexPropertyChanged; nothing shown reads it.
        /// </summary>
        private int m_tabIndex = 0;
        /// <summary>
        /// Stays null until the ItemsControl property is set, and each layout step checks for that.
        /// </summary>
        private System.Windows.Controls.ItemsControl m_itemsControl = null;
        /// <summary>
        /// Holds the latest ItemsSource whether or not an items control exists to receive it.
        /// </summary>
        private IEnumerable m_itemsSource = null;
        /// <summary>
        /// A null button takes no space in ArrangeOverride and is skipped when measuring.
        /// </summary>
        DFButton m_leftButton = null;
        DFButton m_rightButton = null;
        /// <summary>
        /// Filled on first read of the matching command property and reused after that.
        /// </summary>
        ICommand m_ScrollLeftCommand = null;
        ICommand m_ScrollRightCommand = null;

        /// <summary>
        /// No default values are given, so TabIndex starts at 0 and the reference properties start
        /// at null; the callbacks do not run for defaults, so the fields stay at their initial
        /// values until a property is set.
        /// </summary>
        public static readonly DependencyProperty TabIndexProperty =
            DependencyProperty.Register("TabIndex", typeof(int), typeof(DFTabItemsControl), new PropertyMetadata(new PropertyChangedCallback(TabIndexPropertyChanged)));
        public static readonly DependencyProperty ItemsControlProperty =
            DependencyProperty.Register("ItemsControl", typeof(System.Windows.Controls.ItemsControl), typeof(DFTabItemsControl), new PropertyMetadata(new PropertyChangedCallback(ItemsControlPropertyChanged)));
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(DFTabItemsControl), new PropertyMetadata(new PropertyChangedCallback(ItemsSourcePropertyChanged)));
        public static readonly DependencyProperty LeftButtonProperty =
            DependencyProperty.Register("LeftButton", typeof(DFButton), typeof(DFTabItemsControl), new PropertyMetadata(new PropertyChangedCallback(LeftButtonPropertyChanged)));
        public static readonly DependencyProperty RightButtonProperty =
            DependencyProperty.Register("RightButton", typeof(DFButton), typeof(DFTabItemsControl), new PropertyMetadata(new PropertyChangedCallback(RightButtonPropertyChanged)));
    }
}
