using Renmevik.Model.Session;
using Renmevik.Library.Base;

namespace Renmevik.Model.WebPresenter
{
    /// <summary>
    /// <para>
    /// Implementation of <see cref="IElementFactory"/> used by DocumentDeserializer
    /// </para>
    /// </summary>
    public class DocumentElementFactory : LibraryExtension.DocumentDeserializerFactory
    {

        #region Singleton
        /// <summary>
        /// <para>
        /// Singleton mecanism
        /// </para>
        /// </summary>
        private static DocumentElementFactory m_instance = null;

        /// <summary>
        /// <para>
        /// Singleton mecanism
        /// </para>
        /// </summary>
        public static DocumentElementFactory Instance
        {
            // Null until Initialize has run, so reading it any earlier gives null.
            get { return m_instance; }
        }

        /// <summary>
        /// <para>
        /// Singleton mecanism
        /// </para>
        /// </summary>
        internal static void Initialize(IMediaManager mediaManager)
        {
            // Calling this again replaces the shared instance; code that already holds the earlier
            // instance keeps that one.
            m_instance = new DocumentElementFactory(mediaManager);
        }
        #endregion //Singleton

        #region Private Constructors

        /// <summary>
        /// <para>
        /// Constructor
        /// </para>
        /// </summary>
        private DocumentElementFactory(IMediaManager mediaManager) : 
            base(mediaManager)
        {
        }
        #endregion //Private Constructors


    }
}
