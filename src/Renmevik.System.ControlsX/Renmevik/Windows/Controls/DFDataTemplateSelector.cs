/*
 * Base selector whose SelectTemplate returns null unless a subclass overrides it.
 */
using System.Windows;

namespace Renmevik.Windows.Controls
{
	public class DFDataTemplateSelector : DependencyObject
	{
		public virtual DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			return null;
		}
	}
}
