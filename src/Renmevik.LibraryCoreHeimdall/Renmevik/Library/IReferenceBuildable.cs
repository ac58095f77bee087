namespace Renmevik.Library
{
    /// <summary>
    /// An element that ReferenceBuilder can put on a reference path, by its reference id.
    /// </summary>
    internal interface IReferenceBuildable
    {
        int ReferenceId { get; }
    }
}
