using System.Windows;
using System.Windows.Controls;
using Renmevik.Model.Presenter;

namespace Renmevik.Control.Presenter
{
    /// <summary>
    /// Hint shown while presenter items are dragged over a collection: the collection they go to.
    /// </summary>
    public partial class CollectionManageDropHint : UserControl
    {
        public CollectionManageDropHint()
        {
            InitializeComponent();
        }

        public IPresenterItemCollection Collection
        {
            get { return m_collection; }
            set
            {
                m_collection = value;
                m_collection_TextBlock.Text = (value != null) ? value.Name : null;
            }
        }

        private IPresenterItemCollection m_collection;
    }
}
