/*
 * Extends CheckBox so that it drives the shared DFTooltip.GlobalTooltip instead of a tooltip of
 * its own. Each dependency property callback copies the new text or format parameter into a
 * protected field through a _private setter. Those setters call UpdateTooltip, which caches the
 * formatted result in m_finalTooltipText. A mouse move points the shared tooltip at this box with
 * the cached text and VerticalTooltipOffset, a mouse leave is passed on to it, and a click hides
 * it. When GlobalTooltip is null, every handler does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Renmevik.Windows.Controls
{
	public class DFCheckBox : CheckBox
	{
		/// <summary>
		/// Cached result of UpdateTooltip. It stays null until the text or a parameter property
		/// first changes, so the mouse-move handler can pass null to SetTarget.
		/// </summary>
		private string m_finalTooltipText;

		public DFCheckBox()
		{
			MouseMove += DFCheckBox_MouseMove;
			MouseLeave += DFCheckBox_MouseLeave;
			Click += DFCheckBox_Click;
		}

		#region Events

		/// <summary>
		/// SetTarget runs on every move, before DoMouseMove, so the shared tooltip carries this
		/// box's text and offset even if another control targeted it last.
		/// </summary>
		private void DFCheckBox_MouseMove(object sender, MouseEventArgs e)
		{
			if (DFTooltip.GlobalTooltip != null)
			{
				DFTooltip.GlobalTooltip.SetTarget(this, m_finalTooltipText, VerticalTooltipOffset);
				DFTooltip.GlobalTooltip.DoMouseMove(sender, e);
			}
		}

		private void DFCheckBox_MouseLeave(object sender, MouseEventArgs e)
		{
			if (DFTooltip.GlobalTooltip != null)
			{
				DFTooltip.GlobalTooltip.DoMouseLeave(sender, e);
			}
		}

		/// <summary>
		/// A click hides the shared tooltip.
		/// </summary>
		private void DFCheckBox_Click(object sender, RoutedEventArgs e)
		{
			if (DFTooltip.GlobalTooltip != null)
			{
				DFTooltip.GlobalTooltip.Hide();
			}
		}

		#endregion

		#region Tooltip Helpers

		/// <summary>
		/// Formats only when at least one parameter is non-null. For example, text "{0} of {1}"
		/// with parameters "3" and "5" gives "3 of 5", and a null parameter formats as empty. A
		/// placeholder above {2} makes string.Format throw. Afterwards each literal backslash-n
		/// character pair is removed, while real newline characters stay.
		/// </summary>
		protected string FormattedTooltipText
		{
			get
			{
				string str;
				if (m_tooltipTextParam0 != null || m_tooltipTextParam1 != null || m_tooltipTextParam2 != null)
					str = string.Format(m_tooltipText, m_tooltipTextParam0, m_tooltipTextParam1, m_tooltipTextParam2);
				else
					str = m_tooltipText;

				if (str != null)
					str = str.Replace(@"\n", string.Empty);

				return str;
			}
		}

		/// <summary>
		/// Null or empty text gives an empty result whatever the parameters hold, and this keeps a
		/// null format string away from string.Format.
		/// </summary>
		protected virtual void UpdateTooltip()
		{
			if (!string.IsNullOrEmpty(m_tooltipText))
			{
				m_finalTooltipText = FormattedTooltipText;
			}
			else
			{
				m_finalTooltipText = string.Empty;
			}
		}

		#endregion

		#region DependencyProperties

		public static readonly DependencyProperty TooltipTextProperty = DependencyProperty.Register("TooltipText", typeof(string),
						typeof(DFCheckBox), new PropertyMetadata(TooltipTextPropertyChanged));
		public string TooltipText
		{
			get
			{
				return (string)GetValue(TooltipTextProperty);
			}
			set
			{
				SetValue(TooltipTextProperty, value);
			}
		}
		/// <summary>
		/// Property callbacks run only when the value actually changes. The cast accepts null,
		/// which the setter stores before it re-runs UpdateTooltip.
		/// </summary>
		public static void TooltipTextPropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			DFCheckBox instance = d as DFCheckBox;
			if (instance != null)
			{
				instance.TooltipText_private = (string)e.NewValue;
			}
		}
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
		} protected string m_tooltipText;

		/// <summary>
		/// Parameters fill {0}, {1} and {2}. A parameter set while TooltipText is empty is stored,
		/// and it takes effect once text is set.
		/// </summary>
		public static readonly DependencyProperty TooltipTextParam0Property = DependencyProperty.Register("TooltipTextParam0", typeof(string),
						typeof(DFCheckBox), new PropertyMetadata(TooltipTextParam0PropertyChanged));
		public string TooltipTextParam0
		{
			get
			{
				return (string)GetValue(TooltipTextParam0Property);
			}
			set
			{
				SetValue(TooltipTextParam0Property, value);
			}
		}
		public static void TooltipTextParam0PropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			DFCheckBox instance = d as DFCheckBox;
			if (instance != null)
			{
				instance.TooltipTextParam0_private = (string)e.NewValue;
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



		public static readonly DependencyProperty TooltipTextParam1Property = DependencyProperty.Register("TooltipTextParam1", typeof(string),
						typeof(DFCheckBox), new PropertyMetadata(TooltipTextParam1PropertyChanged));
		public string TooltipTextParam1
		{
			get
			{
				return (string)GetValue(TooltipTextParam1Property);
			}
			set
			{
				SetValue(TooltipTextParam1Property, value);
			}
		}
		public static void TooltipTextParam1PropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			DFCheckBox instance = d as DFCheckBox;
			if (instance != null)
			{
				instance.TooltipTextParam1_private = (string)e.NewValue;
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
		

		public static readonly DependencyProperty TooltipTextParam2Property = DependencyProperty.Register("TooltipTextParam2", typeof(string),
						typeof(DFCheckBox), new PropertyMetadata(TooltipTextParam2PropertyChanged));
		public string TooltipTextParam2
		{
			get
			{
				return (string)GetValue(TooltipTextParam2Property);
			}
			set
			{
				SetValue(TooltipTextParam2Property, value);
			}
		}
		public static void TooltipTextParam2PropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			DFCheckBox instance = d as DFCheckBox;
			if (instance != null)
			{
				instance.TooltipTextParam2_private = (string)e.NewValue;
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
		

		/// <summary>
		/// The mouse-move handler reads this property's value directly when it points the tooltip
		/// at this box.
		/// </summary>
		public static readonly DependencyProperty VerticalTooltipOffsetProperty = DependencyProperty.Register("VerticalTooltipOffset", typeof(double),
						typeof(DFCheckBox), new PropertyMetadata(VerticalTooltipOffsetPropertyChanged));
		public double VerticalTooltipOffset
		{
			get
			{
				return (double)GetValue(VerticalTooltipOffsetProperty);
			}
			set
			{
				SetValue(VerticalTooltipOffsetProperty, value);
			}
		}
		public static void VerticalTooltipOffsetPropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			DFCheckBox instance = d as DFCheckBox;
			if (instance != null)
			{
				instance.VerticalTooltipOffset_private = (double)e.NewValue;
			}
		}
		protected double VerticalTooltipOffset_private
		{
			set
			{
				m_verticalTooltipOffset = value;
			}
		}
		private double m_verticalTooltipOffset;

		#endregion
	}
}
