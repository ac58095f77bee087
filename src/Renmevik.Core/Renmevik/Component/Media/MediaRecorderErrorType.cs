using System.Text;

namespace Renmevik.Component.Media
{
    /// <summary>
    /// Members take implicit values from zero upward, so inserting a member renumbers every later
    /// one; add new kinds at the end if values are stored or compared.
    /// </summary>
    public enum MediaRecorderErrorType
    {
        /// <summary>
        /// The error is unknown
        /// </summary>
        Unknown,

        /// <summary>
        /// The recording was interrupted but the file is still valid
        /// </summary>
        RecordingInterruptedValidFile,

        /// <summary>
        /// The recording failed to write, yet the file produced so far is still usable.
        /// </summary>
        WriteErrorValidFile,

        /// <summary>
        /// For some unknown reason, we were unable to record any video. The file may or may not exist, but should be invalid.
        /// </summary>
        WriteErrorInvalidFile,

        /// <summary>
        /// The maximum supported duration by Windows Media was reached
        /// </summary>
        MaxRecordingDurationExceeded,

        /// <summary>
        /// The file already exists
        /// </summary>
        WriteErrorFileExists,

        /// <summary>
        /// We don't have permissions to access the microphone
        /// </summary>
        MicrophoneAccessDeniedError,

        /// <summary>
        /// We don't have permissions to access the camera
        /// </summary>
        CameraAccessDeniedError,

        /// <summary>
        /// These kinds report that the capture device or its stream could not be used, so no valid
        /// file results.
        /// </summary>
        UnknownErrorInvalidFile,
        InvalidCaptureDevice,
        CaptureDeviceNotSupported,
        CannotConnectCaptureDevice,

        // IPCamera Encoding error types
        IPCameraEncodingProfileNotSupported,
        IPCameraEncodingProfileNotExist,
        IPCameraEncodingProfileNotFound,
        IPCameraEncodingProfileNoToken,
        IPCameraRTSPStreamIsNull,
        IPCameraUnreachable,

        /// <summary>
        /// Errors raised when recording from a buffer rather than a live device.
        /// </summary>
        BufferSourceNotFound,
        BufferSourceFormatNotSupported,
        CannotStartRecord, CannotRecordAudioFormat
    }
}
