/*
 * Formats an integer count for display as a space followed by the number in parentheses, so 12
 * gives " (12)". A null or non-int value throws at the unboxing cast, and conversion back is not
 * supported.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Renmevik.Model;
using Renmevik.Model.Session;
using Renmevik.Common;
using Renmevik.Control.Presenter.Resources;

namespace Renmevik.Control.MonoDroid.Presenter
{
	public class FormatFilterCountConverter : IValueConverter
	{
		public object Convert(object o, Type type, object parameter, CultureInfo culture)
		{
			int count = (int)o;
			return string.Format(" ({0})", count);
		}

		public object ConvertBack(object o, Type type, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
