using System.Windows.Controls;
using System.Windows.Data;

namespace Renmevik.Windows.Controls
{
    /// <summary>
    /// Text box whose Text binding updates its source on each change, unless
    /// UpdateSourceOnTextChanged is turned off (then on focus loss, as a plain TextBox does).
    /// </summary>
    public class DFTextBox : TextBox
    {
        public DFTextBox()
        {
            UpdateSourceOnTextChanged = true;
        }

        public bool UpdateSourceOnTextChanged { get; set; }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);

            if (UpdateSourceOnTextChanged)
            {
                BindingExpression binding = GetBindingExpression(TextProperty);
                if (binding != null)
                    binding.UpdateSource();
            }
        }
    }
}
