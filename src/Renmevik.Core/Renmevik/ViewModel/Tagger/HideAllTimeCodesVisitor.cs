/*
 * Hides each visited text node whose Text is a TimeCodeData and leaves the visibility of all other
 * text nodes untouched.
 */
using Renmevik.Common;

namespace Renmevik.ViewModel.Tagger
{
    internal class HideAllTimeCodesVisitor : Model.Drawing.GroupVisitor, Model.Drawing.IVisitor<Model.Drawing.ITextNode>
    {
        public HideAllTimeCodesVisitor()
        {
        }

        public void Visit(Model.Drawing.ITextNode textNode)
        {
            if (textNode.Text is Model.Data.TimeCodeData)
                textNode.IsVisible = false;

        }
    }
}
