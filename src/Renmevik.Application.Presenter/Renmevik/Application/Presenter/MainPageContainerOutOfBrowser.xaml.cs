using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

/// <summary>
///THIS CLASS IS ONLY USED TO SHOW THE APP WITHOUT A BROWSER
/// </summary>
namespace Renmevik.Application.Presenter
{
    public partial class MainPageContainerOutOfBrowser : UserControl
    {
        public MainPageContainerOutOfBrowser()
        {
            this.InitializeComponent();
        }

        public void SetControl(UserControl control)
        {
            // Clearing first keeps at most one hosted view in the root; passing null just empties
            // it.
            LayoutRoot.Children.Clear();
            if (control != null)
                LayoutRoot.Children.Add(control);
        }
    }
}
