/*
 * Wraps the markup-defined image element m_image and the element m_defaultPicto in a user control,
 * and exposes three dependency properties for them. Each property's change callback casts the new
 * value and writes it to the matching element through a _private setter. Source and Stretch go to
 * m_image, and DefaultPictoStyle goes to the Style of m_defaultPicto. The constructor sets Stretch
 * to UniformToFill, so that is the image's starting stretch.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Renmevik.Windows.Controls
{
	/// <summary>
	/// Interaction logic for DFImage.xaml
	/// </summary>
	public partial class DFImage : UserControl
	{
		public DFImage()
		{
			InitializeComponent();

			// This set fires StretchPropertyChanged because UniformToFill differs from the default
			// None. The callback writes to m_image, which exists only after InitializeComponent.
			Stretch = Stretch.UniformToFill;

			m_image.ImageFailed += m_image_ImageFailed;
		}

		void m_image_ImageFailed(object sender, System.Windows.ExceptionRoutedEventArgs e)
		{
		}

		#region Source

		public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource),
						typeof(DFImage), new PropertyMetadata(SourcePropertyChanged));
		public ImageSource Source
		{
			get
			{
				return (ImageSource)GetValue(SourceProperty);
			}
			set
			{
				SetValue(SourceProperty, value);
			}
		}
		/// <summary>
		/// The value reaches m_image unchanged, so a null value leaves the image with no source.
		/// </summary>
		public static void SourcePropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			DFImage instance = d as DFImage;
			if (instance != null)
			{
				instance.Source_private = (ImageSource)e.NewValue;
			}
		}
		protected ImageSource Source_private
		{
			set
			{
				m_image.Source = value;
			}
		}

		#endregion

		#region DefaultPictoStyle

		public static readonly DependencyProperty DefaultPictoStyleProperty = DependencyProperty.Register("DefaultPictoStyle", typeof(Style),
						typeof(DFImage), new PropertyMetadata(DefaultPictoStylePropertyChanged));
		public Style DefaultPictoStyle
		{
			get
			{
				return (Style)GetValue(DefaultPictoStyleProperty);
			}
			set
			{
				SetValue(DefaultPictoStyleProperty, value);
			}
		}
		public static void DefaultPictoStylePropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			DFImage instance = d as DFImage;
			if (instance != null)
			{
				instance.DefaultPictoStyle_private = (Style)e.NewValue;
			}
		}
		protected Style DefaultPictoStyle_private
		{
			set
			{
				m_defaultPicto.Style = value;
			}
		}

		#endregion

		#region Stretch

		public static readonly DependencyProperty StretchProperty = DependencyProperty.Register("Stretch", typeof(Stretch),
						typeof(DFImage), new PropertyMetadata(StretchPropertyChanged));
		public Stretch Stretch
		{
			get
			{
				return (Stretch)GetValue(StretchProperty);
			}
			set
			{
				SetValue(StretchProperty, value);
			}
		}
		/// <summary>
		/// Callbacks fire only on a real change, so assigning the current value does not touch
		/// m_image.
		/// </summary>
		public static void StretchPropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			DFImage instance = d as DFImage;
			if (instance != null)
			{
				instance.Stretch_private = (Stretch)e.NewValue;
			}
		}
		protected Stretch Stretch_private
		{
			set
			{
				m_image.Stretch = value;
			}
		}

		#endregion
	}
}
