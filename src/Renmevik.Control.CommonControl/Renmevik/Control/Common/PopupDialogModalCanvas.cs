using System.Windows.Controls;

namespace Renmevik.Control.Common
{
    /// <summary>
    /// This canvas is loated in the MainWindow, set above all other UI elements
    /// Modal dialogs should then appear over all UI elements
    /// </summary>
    public class PopupDialogModalCanvas : Canvas
    {
        /// <summary>
        /// Singleton pointer
        /// </summary>
        static PopupDialogModalCanvas m_instance;

        /// <summary>
        /// Constructor, Canvas instance will be automatically set once the PopUpDialogModalCanvas control has loaded
        /// </summary>
        public PopupDialogModalCanvas()
        {
            // Registration waits for Loaded, so Instance throws until this canvas has been loaded
            // into the visual tree at least once.
            this.Loaded += new System.Windows.RoutedEventHandler(PopupDialogModalCanvas_Loaded);
        }

        /// <summary>
        /// Set instance pointer to itsef when the control is loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PopupDialogModalCanvas_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            PopupDialogModalCanvas canvas = sender as PopupDialogModalCanvas;
            if (canvas != null)
            {
                // Each load overwrites the static, so with several canvases the most recently
                // loaded one wins; unloading never clears it.
                m_instance = canvas;
            }

        }

        /// <summary>
        /// Return the instance of PopupDialogModalCanvas
        /// </summary>
        public static PopupDialogModalCanvas Instance
        {
            get
            {
                // Throws rather than returning null so a caller that shows a modal dialog before
                // the canvas has loaded fails loudly.
                if (m_instance == null)
                    throw new System.NotSupportedException("PopupDialogModalCanvas instance shouldn't be null");

                return m_instance;
            }
        }
    }
}
