using Renmevik.Library.Base;
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;

namespace Renmevik.Model.Presenter
{
    /// <summary>
    /// Copies the text of each description node back into the presenter item description; if
    /// several nodes are visited, the last one wins.
    /// </summary>
    internal class PIDescriptionUpdateVisitor : Renmevik.Model.Drawing.GroupVisitor, Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IDescriptionNode>
    {
        IPresenterItem  m_presenterItem;

        public PIDescriptionUpdateVisitor(IPresenterItem presenterItem) 
        {
            m_presenterItem = presenterItem;
        }

        public void Visit(Renmevik.Model.Drawing.IDescriptionNode descriptionNode)
        {
            // The text is read at time zero, so any time-varying text keeps only its value at the
            // start.
            m_presenterItem.Description = descriptionNode.Text.GetValue(DataTime.Zero);
        }
    }
}
