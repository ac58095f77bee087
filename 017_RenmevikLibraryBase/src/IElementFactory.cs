namespace Renmevik.Library.Base
{
    /// <summary>
    /// Factory interface to create the model element (which need a factory, but do not have a web dependency)
    /// </summary>
    public interface IElementFactory
    {
        /// <summary>
        /// Creates a new <see cref="TextualAnnotation"/>
        /// </summary>
        /// <returns>The created instance</returns>
        TextualAnnotation CreateTextualAnnotation();
        /// <summary>
        /// Creates a new TextualAnnotationList.
        /// </summary>
        TextualAnnotationList CreateTextualAnnotationList();
        /// <summary>
        /// Creates a new AuthorSignature.
        /// </summary>
        AuthorSignature CreateAuthorSignature();
        /// <summary>
        /// Creates a new <see cref="MediaProperties"/>
        /// </summary>
        /// <returns>The created instance</returns>
        MediaProperties CreateMediaProperties();
        /// <summary>
        /// Creates a new <see cref="Keyword"/>
        /// </summary>
        /// <returns>The created instance</returns>
        Keyword CreateKeyword();
        /// <summary>
        /// Creates a new <see cref="KeywordList"/>
        /// </summary>
        /// <returns>The created instance</returns>
        KeywordList CreateKeywordList();
        /// <summary>
        /// Creates a new AudioComment.
        /// </summary>
        AudioComment CreateAudioComment();
        /// <summary>
        /// Creates a new AudioCommentList.
        /// </summary>
        AudioCommentList CreateAudioCommentList();
    }
}
