/*
 * Chooses between two data templates for navigation group view models: the tiled one unless the
 * group shows its name to the right of the thumbnail, in which case the stacked one. The same
 * choice is also offered as a one-way value converter, so a binding can yield the template
 * directly. Items that are not navigation groups go to the base selector.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Renmevik.ViewModel.Organizer;
using Renmevik.Windows.Controls;

namespace Renmevik.Control.Organizer {

  public class NavigationGroupTemplateSelector : DFFrameworkTemplateSelector, IValueConverter {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
        // A binding has no container, so null is passed; the choice for navigation groups depends
        // only on the item.
        return SelectTemplate(value, null);
    }
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
      throw new NotSupportedException();
    }

    /// <summary>
    /// Defaults to null, so if this template is never set, matching items get a null template.
    /// </summary>
    public static readonly DependencyProperty NavigationGroupTiledProperty =
      DependencyProperty.Register("NavigationGroupTiled", typeof(DataTemplate), typeof(NavigationGroupTemplateSelector), new PropertyMetadata(null));
    public DataTemplate NavigationGroupTiled {
      get {
        return (DataTemplate)GetValue(NavigationGroupTiledProperty);
      }
      set {
        SetValue(NavigationGroupTiledProperty, value);
      }
    }
    
    public static readonly DependencyProperty NavigationGroupStackedProperty =
      DependencyProperty.Register("NavigationGroupStacked", typeof(DataTemplate), typeof(NavigationGroupTemplateSelector), new PropertyMetadata(null));
    public DataTemplate NavigationGroupStacked {
      get {
        return (DataTemplate)GetValue(NavigationGroupStackedProperty);
      }
      set {
        SetValue(NavigationGroupStackedProperty, value);
      }
    }


    public override FrameworkTemplate SelectTemplate(object item, DependencyObject container) {
      var contentListViewModel = item as INavigationGroupViewModel;
      if (contentListViewModel != null) {
        if (!contentListViewModel.ShowNameRightThumbnail)
          return NavigationGroupTiled;
        else
          return NavigationGroupStacked;
      }

      return base.SelectTemplate(item, container);
    }
  }
}
