/*
 * Abstract base whose SelectTemplate returns null unless a derived class overrides it.
 */
using System.Windows;

namespace Renmevik.Windows.Controls
{
	public abstract class DFFrameworkTemplateSelector : DependencyObject
	{
		public virtual FrameworkTemplate SelectTemplate(object item, DependencyObject container)
		{
			return null;
		}
	}
}
