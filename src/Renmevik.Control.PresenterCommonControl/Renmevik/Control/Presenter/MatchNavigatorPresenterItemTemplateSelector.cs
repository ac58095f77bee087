/*
 * Picks the DataTemplate for a presenter item by its interface: match, scene or segment, checked
 * in that order, so an item implementing several gets the first. Each template is a dependency
 * property, and an unset one yields null. Items that are not IPresenterItem, or implement none of
 * the three, fall through to the base selector. Implementing IValueConverter lets the same
 * selection run in a one-way binding.
 */
#region Usings
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Renmevik.Model.Presenter;
using Renmevik.Windows.Controls;
#endregion

namespace Renmevik.Control.Presenter
{
	public class MatchNavigatorPresenterItemTemplateSelector : DFFrameworkTemplateSelector, IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The converter path ignores targetType, parameter and culture and passes no
			// container.
			return SelectTemplate(value, null);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Conversion back to an item is unsupported, so bindings must be one-way.
			throw new NotSupportedException();
		}

		#region DataTemplate properties
		public DataTemplate PresenterItemMatch
		{
			get { return (DataTemplate)GetValue(PresenterItemMatchProperty); }
			set { SetValue(PresenterItemMatchProperty, value); }
		}
		public static readonly DependencyProperty PresenterItemMatchProperty =
			DependencyProperty.Register("PresenterItemMatch", typeof(DataTemplate), typeof(MatchNavigatorPresenterItemTemplateSelector), new PropertyMetadata(null));

		public DataTemplate PresenterItemScene
		{
			get { return (DataTemplate)GetValue(PresenterItemSceneProperty); }
			set { SetValue(PresenterItemSceneProperty, value); }
		}
		public static readonly DependencyProperty PresenterItemSceneProperty =
			DependencyProperty.Register("PresenterItemScene", typeof(DataTemplate), typeof(MatchNavigatorPresenterItemTemplateSelector), new PropertyMetadata(null));

		public DataTemplate PresenterItemSegment
		{
			get { return (DataTemplate)GetValue(PresenterItemSegmentProperty); }
			set { SetValue(PresenterItemSegmentProperty, value); }
		}
		public static readonly DependencyProperty PresenterItemSegmentProperty =
			DependencyProperty.Register("PresenterItemSegment", typeof(DataTemplate), typeof(MatchNavigatorPresenterItemTemplateSelector), new PropertyMetadata(null));
		#endregion

		public override FrameworkTemplate SelectTemplate(object item, DependencyObject container)
		{
			var presenterItem = item as IPresenterItem;
			if (presenterItem != null)
			{
				if (presenterItem is IPresenterItemMatch)
					return PresenterItemMatch;

				if (presenterItem is IPresenterItemScene)
					return PresenterItemScene;

				if (presenterItem is IPresenterItemSegment)
					return PresenterItemSegment;
			}
			return base.SelectTemplate(item, container);
		}
	}
}
