/*
 * Contract exposing a LocationContext, supplied through Init or UpdateLocationContext, and a
 * settable current match reference, with change notification. CreateContentContext builds an
 * IContentContext from a search context and a document-target flag.
 */
using System.ComponentModel;
using Renmevik.Library.Common;
using Renmevik.Library.Base;

namespace Renmevik.Model.Session
{
    public interface ILocationManager : INotifyPropertyChanged
    {
        void Init(
            LocationContext locationContext
            );
        LocationContext LocationContext { get; }
        DCPReference CurrentMatchContentReference { get; set; }

        void UpdateLocationContext(
            LocationContext newLocationContext
            );

        IContentContext CreateContentContext(
            SearchContext searchContext,
            bool documentIsTarget
            );
    }
}
