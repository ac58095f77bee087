using System.Windows.Controls.Primitives;

namespace Renmevik.Windows.Controls
{
    /// <summary>
    /// Toggle button of the DF control set (009's scene list expander).
    /// </summary>
    public class DFToggleButton : ToggleButton
    {
    }
}
