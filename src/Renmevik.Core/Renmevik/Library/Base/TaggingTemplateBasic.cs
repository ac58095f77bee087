using System;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// Summary of a tagging template as a search returns it.
    /// </summary>
    public class TaggingTemplateBasic : ContentBase
    {
        public DateTimeOffset CreationDate { get; set; }

        public DateTimeOffset ModifiedDate { get; set; }

        public TaggingTemplateKindEnum Kind { get; set; }

        public long ContentPoolId { get; set; }
    }
}
