/*
 * Items control that raises TemplateApplied with itself whenever a template is applied, before
 * running the base template logic.
 */
using System.Windows.Controls;


namespace Renmevik.Windows.Controls
{
	public class MyItemsControl : ItemsControl
	{
		public MyItemsControl() { }

		public event TemplateAppliedHandler TemplateApplied;

		public override void OnApplyTemplate()
		{
			if (TemplateApplied != null)
			{
				TemplateApplied(this);
			}

			base.OnApplyTemplate();
		}
	}
}
