using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;

using System.Windows.Media.Animation;

namespace Renmevik.Control.Common
{
    /// <summary>
    /// This component is a simple panel that is shown with a wait cursor while IsFrozen is set to True,
    /// and collapsed otherwise
    /// </summary>
    public partial class Freezer : UserControl
    {
        /// <summary>
        /// Written on every change but not read in the code shown.
        /// </summary>
        private bool m_isFrozen;

        /// <summary>
        /// Public dependency property
        /// </summary>
        public static readonly DependencyProperty IsFrozenProperty = DependencyProperty.Register(
            "IsFrozen",
            typeof(bool),
            typeof(Freezer),
            new PropertyMetadata(new PropertyChangedCallback(IsFrozenPropertyChanged)));

        /// <summary>
        /// Public Property accessor
        /// </summary>
        public bool IsFrozen
        {
            // Use this property, not the protected setter, so bindings and the callback stay in
            // sync.
            get { return (bool)GetValue(IsFrozenProperty); }
            set { SetValue(IsFrozenProperty, value); }
        }

        /// <summary>
        /// The IsFrozen dependency property has changed
        /// </summary>
        public static void IsFrozenPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Freezer freezer = d as Freezer;
            if (freezer != null)
                freezer.IsFrozen_private = (bool)(e.NewValue);
        }

        /// <summary>
        /// Protected property accessor excecuted when the frozen state changes
        /// </summary>
        protected bool IsFrozen_private
        {
            set
            {
                m_isFrozen = value;
                // Collapsed removes the overlay from layout and hit testing, so input reaches the
                // controls underneath only when not frozen.
                Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                Cursor = value ? Cursors.Wait : Cursors.Arrow;
            }
        }

        /// <summary>
        /// Public dependency property
        /// </summary>
        public static readonly DependencyProperty ChildProperty = DependencyProperty.Register(
            "Child",
            typeof(UIElement),
            typeof(Freezer),
            new PropertyMetadata(new PropertyChangedCallback(ChildPropertyChanged)));

        /// <summary>
        /// Public Property accessor
        /// </summary>
        public UIElement Child
        {
            get { return (UIElement)GetValue(ChildProperty); }
            set { SetValue(ChildProperty, value); }
        }

        /// <summary>
        /// The Child dependency property has changed
        /// </summary>
        public static void ChildPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Freezer freezer = d as Freezer;
            if (freezer != null)
                freezer.Child_private = (UIElement)(e.NewValue);
        }

        /// <summary>
        /// Protected property accessor excecuted when the child changes
        /// </summary>
        protected UIElement Child_private
        {
            set
            {
                // Only one child is ever hosted; setting Child replaces the previous one.
                m_layoutRoot.Children.Clear();
                m_layoutRoot.Children.Add(value);
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Freezer()
        {
            InitializeComponent();
            // The dependency property default false never fires the callback, so the collapsed,
            // arrow-cursor state is applied explicitly here.
            IsFrozen_private = false;
        }
    }
}
