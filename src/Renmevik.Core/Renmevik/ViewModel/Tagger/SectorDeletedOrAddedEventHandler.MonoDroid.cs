/*
 * Defines TRACE and DEBUG, then declares a handler signature for sector events.
 */
#define TRACE
#define DEBUG

using Renmevik.Common;
using Renmevik.ViewModel;
using Renmevik.SessionModel;


namespace Renmevik.ViewModel.Tagger
{
    /// <summary>
    /// Handlers receive the sender and a SectorEventArgs.
    /// </summary>
    public delegate void SectorDeletedOrAddedEventHandler(object sender, SectorEventArgs e);
}
