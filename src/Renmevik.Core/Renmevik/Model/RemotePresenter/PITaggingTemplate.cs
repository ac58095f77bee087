/*
 * Gives the remote presenter its own tagging template type, adding nothing to the web presenter's
 * template.
 */
using Renmevik.Library.Base;
using Renmevik.Model.WebPresenter;

namespace Renmevik.Model.RemotePresenter
{
    /// <summary>
    /// The base is qualified because the bare name would resolve to this class itself.
    /// </summary>
    public class PITaggingTemplate : WebPresenter.PITaggingTemplate
    {
        /// <summary>
        /// Internal, so only code in this assembly can build one from a basic template.
        /// </summary>
        internal PITaggingTemplate(TaggingTemplateBasic taggingTemplateBasic)
            : base(taggingTemplateBasic)
        {
        }
    }
}
