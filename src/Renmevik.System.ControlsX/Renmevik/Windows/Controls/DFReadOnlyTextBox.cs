using System.Windows.Input;
using Renmevik.Windows.Input;


namespace Renmevik.Windows.Controls
{
    public class DFReadOnlyTextBox : DFTextBox
    {
        #region Constructor
        public DFReadOnlyTextBox() : base() { }
        #endregion

        /// <summary>
        /// Arrow keys and Ctrl+A and Ctrl+C reach the base handler unhandled. Every other key is
        /// marked handled before the base call, so it cannot edit the text.
        /// </summary>
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Left || e.Key == System.Windows.Input.Key.Right ||
                e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Down)
            {
                // Navigation keys become pass throught to allows zoom and scroll
                base.OnKeyDown(e);
                return;
            }

            // This is a bitwise test, so Ctrl+Shift+C also passes.
            if ((System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Control) == System.Windows.Input.ModifierKeys.Control)
            {
                // On the ReadOnly text box, only a few ctlr hot keys are allowed
                if (e.Key == System.Windows.Input.Key.A || e.Key == System.Windows.Input.Key.C)
                {
                    base.OnKeyDown(e);
                    return;
                }
            }

            // Other key modifiers are forbidden
            e.Handled = true;
            base.OnKeyDown(e);
        }
    }
}
