/*
 * Integer error code values: 0 for unspecified and 1 for an invalid token.
 */
namespace Renmevik.Library.Web
{
    public class WPExceptionErrorCode
    {
        public const int WPEXCEPTION_UNSPECIFIED = 0x0000;
        public const int WPEXCEPTION_INVALID_TOKEN = 0x0001;
    }
}
