namespace Renmevik.Library
{
    /// <summary>
    /// Defines a robot object used to visit the document and provide informations about it
    /// in a way which does not communicate with remote database.
    /// Use DBAConnectionImpl::ComputeSynchRequiredStatus for actual remote communication logic.
    /// </summary>
    public interface ILibraryEntityVisitor
    {
        /// <summary>
        /// IScene and ISegment do not declare Accept themselves. Only IDocument is visitable.
        /// </summary>
        void VisitDocument(IDocument entity);
        void VisitScene(IScene scene);
        void VisitSegment(ISegment segment);
        void VisitMarker(IMarker marker);
    }
}
