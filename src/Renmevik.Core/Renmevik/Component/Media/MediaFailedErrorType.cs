/*
 * Media failure reasons, numbered upward from Unknown (0) in declaration order, plus a
 * parameterless recovery callback type.
 */
namespace Renmevik.Component.Media
{
	public enum MediaFailedErrorType
	{
	    Unknown = 0,

	    NoConnection,
		NoConnection2,
		NoConnectionServerNotReached,
		NoConnectionDuringPlayback,

	    InvalidUrl,
		InvalidUrl2,

	    InvalidVideoFormat,
	    CannotCompleteAction,
		EmptyDocument,
		/// <summary>
		/// None of these carry explicit values, so inserting a name shifts every later number;
		/// EmptyDocument is 9 and UnsupportedFormat 10.
		/// </summary>
		UnsupportedFormat, AlreadyInUse, InsufficientJitDownload, SourceNotFound, NetworkUnavailable, NetworkError, FileNotValid, UnsupportedFileType, Default, ConnectionFailed, NetworkDown, MediaFailedSourceError, NetworkProblem, UnknownURL, I_O, UnknownError, VideoFormatInvalid, BadOperation, Unspecified, FindNextMotionFailed, GetKeyCodeFailed, GetTimeOfDayFailed, PlayBackFailed, SetPlayerSettingFailed, FindPreviousMotionFailed, GetMotionInfoFailed, XMLParseFailed, InitializeMotionDetectionFailed, InitializeMotionParserFailed, OpenAndGetMediaPropertyFailed, FileNotFound
	}

	public delegate void MediaFailedRecoveryHandler();
}
