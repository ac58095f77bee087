/*
 * Label, description and keywords, grouped as lists of strings, used for games and periods.
 */
using System.Collections.Generic;

namespace Renmevik.Component.TaggingSession
{
    public interface IMetadata
    {
        string Label { get; }

        string Description { get; }

        List<List<string>> Keywords { get; }
    }
}
