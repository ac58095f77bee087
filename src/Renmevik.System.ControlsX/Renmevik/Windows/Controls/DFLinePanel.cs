using System;
using System.Windows;
using System.Windows.Controls;

namespace Renmevik.Windows.Controls
{
	using Math = System.Math;
	/// <summary>
	/// Lays children in one row, left to right, with no wrapping. When they don't fit, the
	/// non-separator children share the width left after the separators.
	/// </summary>
	public class DFLinePanel : Panel
	{
		/// <summary>
		/// No metadata, so the default is false.
		/// </summary>
		public static readonly DependencyProperty IsSeparatorProperty =
						DependencyProperty.RegisterAttached("IsSeparator", typeof(bool), typeof(DFLinePanel), null);

		public DFLinePanel()
		{
			// Left alignment keeps the row at its measured width instead of being stretched across
			// its slot.
			HorizontalAlignment = HorizontalAlignment.Left;
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			var infinite = new Size(double.PositiveInfinity, double.PositiveInfinity);
			double totalWidth = 0;
			double resultHeight = 0;
			int countChildren = Children.Count;
			int notSeparators = 0;
			int separators = 0;
			double separatorsWidth = 0;

			//для каждого чайлда вычисляем ширину и высоту
			for (int i = countChildren - 1; i >= 0; i--)
			{
				var child = Children[i] as FrameworkElement;
				if (child != null)
				{
					child.Measure(availableSize);
					totalWidth += child.DesiredSize.Width;
					resultHeight = Math.Max(resultHeight, child.DesiredSize.Height);
					if (GetIsSeparator(child))
					{
						separators++;
						separatorsWidth += child.DesiredSize.Width;
					}
					else
					{
						notSeparators++;
					}
				}
			}

			//если суммарная ширина меньше доступной ширины - только что вычислили размер
			if (totalWidth <= availableSize.Width)
			{
				return new Size(totalWidth, resultHeight);
			}

			//если суммарная ширина больше доступной ширины
			//узнаем, находятся ли все разделители в видимой части панели,
			//если нет - то перестчитываем с учетом того, что этих разделителей не будет (равны 0)
			bool isSeparatorsVisible = true;
			// If the separators alone exceed the width, they are measured like ordinary children
			// within the shared slot.
			if (separatorsWidth > availableSize.Width)
			{
				separatorsWidth = 0;
				separators = 0;
				isSeparatorsVisible = false;
			}

			//Пересчет второй раз с учетом разделителей
			//количество доступной ширины теперь с учетом разделителей
			double width = 0;

			totalWidth = 0;
			resultHeight = 0;
			var newSize = new Size(availableSize.Width - separatorsWidth, availableSize.Height);

			//если в панели несколько элементов, то они все начинают фиксироваться на ширине 70% от доступной
			if (notSeparators > 1)
			{
				// Example: 500 available, 100 of separators and 3 other children give a first slot
				// of (500 - 100) * 0.7 = 280.
				newSize.Width *= 0.7;
			}

			//опять для каждого чайлда вычисляем ширину и высоту
			for (int i = countChildren - 1; i >= 0; i--)
			{
				var child = Children[i] as FrameworkElement;
				if (child != null)
				{
					if (GetIsSeparator(child) && isSeparatorsVisible)
					{
						child.Measure(availableSize);
						totalWidth += child.DesiredSize.Width;
						resultHeight = Math.Max(resultHeight, child.DesiredSize.Height);
					}
					else
					{
						child.Measure(newSize);
						totalWidth += child.DesiredSize.Width;
						width += child.DesiredSize.Width;
						resultHeight = Math.Max(resultHeight, child.DesiredSize.Height);

						//если мы перестчитали ширину, и она стала больше чем разные чайлды, то пересчитываем доступную ширину для остальных элементов
						if (child.DesiredSize.Width < newSize.Width && notSeparators > 1)
						{
							// Continuing the example, if that child wants only 120, the other two
							// get (500 - 100 - 120) / 2 = 140 each.
							newSize.Width = Math.Max(0, (availableSize.Width - separatorsWidth - width) / (notSeparators - 1));
							notSeparators--;
						}
					}
				}
			}

			return new Size(totalWidth, resultHeight);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			var current = new Point(0, 0);
			double resultHeight = 0;

			foreach (UIElement element in Children)
			{
				var child = element as FrameworkElement;

				if (child != null)
				{
					double elementWidth = child.DesiredSize.Width;

					// Arrange uses each child's DesiredSize, not finalSize, so a row wider than
					// its slot extends past it.
					child.Arrange(new Rect(current, new Point(current.X + elementWidth, current.Y + child.DesiredSize.Height)));
					resultHeight = Math.Max(resultHeight, child.DesiredSize.Height);
					current.X += elementWidth;
				}
			}

			return new Size(current.X, resultHeight);
		}


		public static void SetIsSeparator(DependencyObject obj, bool isSeparator)
		{
			obj.SetValue(IsSeparatorProperty, isSeparator);
		}

		public static bool GetIsSeparator(DependencyObject obj)
		{
			return (bool)(obj.GetValue(IsSeparatorProperty));
		}
	}
}
