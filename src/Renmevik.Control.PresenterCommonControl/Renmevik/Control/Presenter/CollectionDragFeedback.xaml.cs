/*
 * Shows the name of a dragged collection as its drag feedback. Setting Collection writes the name
 * into the text block at once.
 */
using System.Windows;
using System.Windows.Controls;
using Renmevik.Model.Presenter;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Drag feedback of a collection: its name.
    /// </summary>
    public partial class CollectionDragFeedback : UserControl
    {
        public CollectionDragFeedback()
        {
            InitializeComponent();
        }

        public IPresenterItemCollection Collection
        {
            get { return m_collection; }
            set
            {
                m_collection = value;
                // A null collection clears the text instead of throwing.
                m_collection_TextBlock.Text = (value != null) ? value.Name : null;
            }
        }

        private IPresenterItemCollection m_collection;
    }
}
