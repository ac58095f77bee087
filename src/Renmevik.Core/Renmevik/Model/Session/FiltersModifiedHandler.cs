/*
 * Parameterless delegate type that signals a filter change, carrying no sender or data.
 */
namespace Renmevik.Model.Session
{
    public delegate void FiltersModifiedHandler();
}
