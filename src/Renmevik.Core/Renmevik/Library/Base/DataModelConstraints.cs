
namespace Renmevik.Library.Base
{
    /// <summary>
    /// Statically exposing the data model constraints in terms of maximum accepted length.
    /// However unspecified length extera data can still be preserved at this level.
    /// Constraints are applied at the instance level 
    /// either when setting public properties or members via xml data
    /// </summary>
    public static class DataModelConstraints
    {
        /// <summary>
        /// Max number of Unicode characters
        /// </summary>
        public const int MATCH_NAME_LENGTH = 128;

        /// <summary>
        /// Max number of Unicode characters
        /// </summary>
        public const int MATCH_DESCRIPTION_LENGTH = 16384;

        /// <summary>
        ///Max number of Unicode characters
        /// </summary>
        public const int MATCH_THUMBNAIL_PATH_LENGTH = 256;

        /// <summary>
        ///Max number of Unicode characters
        /// </summary>
        public const int MATCH_MEDIA_ROOT_DIR_LENGTH = 256;

        /// <summary>
        ///Max number of Unicode characters
        /// </summary>
        public const int MATCH_TRAILER_PATH_LENGTH = 256;
              
        /// <summary>
        ///Max number of Unicode characters
        /// Generous size. Likely overkill, keywords seem to be limited to 128.
        /// However the constraints applies to the serialized keyword values.
        /// That serialization is of an unspecified type.
        /// </summary>
        public const int MATCH_KEYWORD_SERIALIZED_MAX_LENGTH = 4000;

        /// <summary>
        /// All limits in this class count Unicode characters, not bytes.
        /// </summary>
        public const int DRAWING_IMAGE_URI_MAX_LENGTH = 256;

        public const int SCENE_NAME_LENGTH = 128;

        public const int SCENE_DESCRIPTION_LENGTH = 16384;

        /// <summary>
        /// Size limit for the serialized cue-in and cue-out values of a scene.
        /// </summary>
        public const int SCENE_CUEIN_CUEOUT_SIZE = 64;

        public const int SCENE_THUMBNAIL_PATH_LENGTH = 256;

        public const int SCENE_KEYWORD_SERIALIZED_MAX_LENGTH = 4000;

        public const int SEGMENT_NAME_LENGTH = 128;

        public const int SEGMENT_DESCRIPTION_LENGTH = 16384;

        public const int SEGMENT_CUEIN_CUEOUT_SIZE = 64;

        public const int SEGMENT_THUMBNAIL_PATH_LENGTH = 256;

        public const int SEGMENT_COLOR_MAX_LENGTH = 128;

        public const int SEGMENT_KEYWORD_SERIALIZED_MAX_LENGTH = 4000;

        public const int TEXTUALCOMMENT_TITLE_LENGTH = 128;

        public const int TEXTUALCOMMENT_COMMENT_LENGTH = 4000;

        public const int AUDIOCOMMENT_NAME_LENGTH = 128;

        public const int AUDIOCOMMENT_PATH_LENGTH = 256;

        /// <summary>
        /// Used in for playlists name
        /// </summary>
        public const int CONTENTPOOL_NAME_LENGTH = 50;

        public const int CONTENTPOOL_ALLURL_LENGTH = 256;

        public const int CONTENTPOOL_DESCRIPTION_LENGTH = 16384;

        public const int CONTENTPOOL_KEYWORD_SERIALIZED_MAX_LENGTH = 4000;

        public const int DEVICE_TRACK_LABEL_LENGTH = 64;

        public const int DEVICE_TRACK_PROPERTY_THUMBNAIL_PATH_LENGTH = 256;

        /// <summary>
        /// Collection names share the 50-character limit of content pool names rather than the 128
        /// used for most other names.
        /// </summary>
        public const int COLLECTION_NAME_LENGTH = 50;

        public const int COLLECTION_DESCRIPTION_LENGTH = 1024;

        public const int COLLECTION_LONG_DESCRIPTION_LENGTH = 16384;

        public const int COLLECTION_BANNER_URL_LENGTH = 256;

        public const int COLLECTION_KEYWORD_SERIALIZED_MAX_LENGTH = 4000;

        public const int MEDIA_ANY_PATH_LENGTH = 256;

        public const int MEDIA_THUMBNAIL_PATH_LENGTH = 256;

        public const int MEDIAFILE_KEYWORD_SERIALIZED_MAX_LENGTH = 4000;

        public const int KEYWORD_ITEM_MAX_LENGTH = 128;

        public const int TAGGING_TEMPLATE_NAME_LENGTH = 128;

        public const int TAGGING_TEMPLATE_DESCRIPTION_LENGTH = 16384;

        public const int TAGGING_TEMPLATE_KEYWORD_SERIALIZED_MAX_LENGTH = 4000;

        public const int TAGGING_TEMPLATE_LANGUAGE_LENGTH = 128;

        /// <summary>
        /// The tagging template thumbnail path is limited to 128, not the 256 used for other
        /// thumbnail paths.
        /// </summary>
        public const int TAGGING_TEMPLATE_THUMBNAIL_PATH_LENGTH = 128;

        public const int TAGGING_TEMPLATE_MEDIA_ROOT_DIR_LENGT = 256;


        #region Various Evaluation Methods

        /// <summary>
        /// The evaluator corresponding to the format used in ClipInfo.ConvertKeyWordToDBMapping() for
        /// writing keywords in a database. Should match all uses of DBMapping outside of ClipInfo.
        /// Returns 0 if kwl is null.
        /// </summary>
        /// <param name="kwl">Keylist to test</param>
        /// <returns>The Length</returns>
        public static int EvalLengthOfDBMapping(KeywordList kwl)
        {
            // A null list counts as length zero, so callers can check the limit without a null
            // test.
            if (kwl != null)
                return kwl.EvalLengthOfDBMappingString();
            else
                return 0;
        }
        #endregion
    }
}
