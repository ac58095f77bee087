//
// Silverlight's Viewbox is missing its Template property
//

namespace System.Windows.Controls {
	/// <summary>
	/// This class wraps Silverlight's Viewbox in a ContentControl, providing the missing Template property.
	/// </summary>
	public class Viewbox : ContentControl {
		/// <summary>
		/// The template is parsed at construction from markup; the inner Viewbox resolves through
		/// the default namespace to the platform's own control.
		/// </summary>
		public Viewbox () {
			Template = (ControlTemplate)global::System.Windows.Markup.XamlReader.Load(@"
                <ControlTemplate
                    xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation"">
                    <Viewbox>
                        <ContentPresenter/>
                    </Viewbox>
                </ControlTemplate>");
		}
	}
}
