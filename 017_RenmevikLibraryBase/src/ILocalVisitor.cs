namespace Renmevik.Library.Base
{
    /// <summary>
    /// Visitor declaration for classes local to this compilation unit
    /// </summary>
    public interface ILocalVisitor
    {
        /// <summary>
        /// Called for each AudioComment visited.
        /// </summary>
        void VisitAudioComment(AudioComment comment);
    }
}
