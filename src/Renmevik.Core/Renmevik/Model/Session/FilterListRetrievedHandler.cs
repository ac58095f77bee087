/*
 * Handlers share one IEnumerator instance, so a handler that advances it moves it for later
 * handlers.
 */
using System.Collections.Generic;

namespace Renmevik.Model.Session
{
    public delegate void FilterListRetrievedHandler(
        IEnumerator<FilteringKeywordTyped> filteringKeywordTypedList
        );
}
