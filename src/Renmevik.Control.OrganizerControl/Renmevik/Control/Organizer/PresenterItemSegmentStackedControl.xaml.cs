/*
 * Stacked presenter control that builds its markup in the constructor and supplies its container
 * pseudo-button through an override of GetContainerPseudoButton.
 */
using Renmevik.ViewModel.Organizer;
using Renmevik.Windows.Controls;

namespace Renmevik.Control.Organizer
{
    public partial class PresenterItemSegmentStackedControl : PresenterItemStackedBaseControl
    {
        public PresenterItemSegmentStackedControl()
        {
            InitializeComponent();
        }


        #region Content State Handling

        /// <summary>
        /// Returns the named m_container_PseudoButton element, which InitializeComponent sets when
        /// the constructor runs.
        /// </summary>
        public override DFPseudoButton GetContainerPseudoButton()
        {
            return m_container_PseudoButton;
        }

        #endregion
    }
}
