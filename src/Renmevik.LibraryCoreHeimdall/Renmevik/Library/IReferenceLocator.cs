namespace Renmevik.Library
{
    /// <summary>
    /// An element that finds one of its children from the child's type and reference id.
    /// </summary>
    internal interface IReferenceLocator
    {
        IReferenceBuildable LocateReferencedItem(System.Type itemType, int referenceId);
    }
}
