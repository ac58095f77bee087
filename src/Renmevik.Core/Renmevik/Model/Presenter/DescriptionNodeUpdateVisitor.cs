/*
 * Copies a presenter item's Description into each description node the visitor is handed, wrapping
 * the string as constant data; the description is read at every visit, so nodes get its current
 * value.
 */
using Renmevik.Model.Data;
using Renmevik.Model.Drawing;
namespace Renmevik.Model.Presenter
{
    internal class DescriptionNodeUpdateVisitor : Renmevik.Model.Drawing.GroupVisitor, Renmevik.Model.Drawing.IVisitor<Renmevik.Model.Drawing.IDescriptionNode>
    {
        IPresenterItem  m_presenterItem;

        public DescriptionNodeUpdateVisitor(IPresenterItem presenterItem)
        {
            m_presenterItem = presenterItem;
        }

        public void Visit(Renmevik.Model.Drawing.IDescriptionNode descriptionNode)
        {
            descriptionNode.Text    = new Renmevik.Model.Data.StringConstData(m_presenterItem.Description);
        }
    }
}
