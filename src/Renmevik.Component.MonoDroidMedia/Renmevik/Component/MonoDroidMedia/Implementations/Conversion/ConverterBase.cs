/*
 * Ties one transcoder's events to the converter's state and progress. PrepareStart resets the job
 * fields, subscribes four handlers and sets Converting synchronously, and a subclass then starts
 * the transcode. The handlers later move the state with SetStateAsync. Cancelling a running
 * transcode only asks the transcoder to stop and waits for its canceled event. CleanUp
 * unsubscribes the handlers and drops the transcoder and task, so the next PrepareStart builds a
 * new one.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Renmevik.Component.Media;

namespace Renmevik.Component.MonoDroidMedia.Implementations.Conversion
{
    /// <summary>
    /// A file converter running one AndroidMediaTranscoder job: PrepareStart opens the job (state
    /// Converting, progress 0..1), the subclass starts the transcode, and the transcoder's events
    /// end it as Completed, Cancelled or Failed. A cancelled or failed job deletes its partial
    /// output file.
    /// </summary>
    public abstract class ConverterBase : MediaConverterBase
    {
        protected AndroidMediaTranscoder mAndroidMediaTranscoder;

        /// <summary>
        /// The running transcode.
        /// </summary>
        protected Task mFutureConversionTask;

        /// <summary>
        /// Throws while a conversion runs and for a document without input or output.
        /// </summary>
        protected void PrepareStart(IConversionDocument conversionDocument)
        {
            // This check comes before any field is touched, so a running job's document and
            // transcoder are left intact when it throws.
            if (State == MediaConverterState.Converting)
            {
                throw new MediaComponentException("ConverterBase.Start: a conversion is already running, Cancel() first");
            }
            if (conversionDocument == null || conversionDocument.InputPath == null || conversionDocument.OutputPath == null)
            {
                throw new MediaComponentException("ConverterBase.Start: conversionDocument, InputPath and OutputPath are required");
            }

            // Both document fields get the same object, and progress restarts at 0 out of a total
            // of 1.0.
            m_conversionDocument = conversionDocument;
            m_conversionDocumentForNotification = conversionDocument;
            m_progress = new Progress(0.0, 1.0);
            m_lastNotifiedProgressRatio = 0.0;

            mAndroidMediaTranscoder = new AndroidMediaTranscoder();
            mAndroidMediaTranscoder.TranscodeCompleted += AndroidMediaTranscoder_transcodeCompleted;
            mAndroidMediaTranscoder.TranscodeFailed += AndroidMediaTranscoder_transcodeFailed;
            mAndroidMediaTranscoder.TranscodeCanceled += AndroidMediaTranscoder_transcodeCanceled;
            mAndroidMediaTranscoder.TranscodeProgress += AndroidMediaTranscoder_transcodeProgress;

            SetState(MediaConverterState.Converting, null);
        }

        protected virtual void AndroidMediaTranscoder_transcodeCompleted(object sender)
        {
            // Sets progress to the full total, so a completed job reports the whole amount even if
            // the last progress event stopped short, e.g. at 0.97.
            UpdateProgress(m_progress.Total);
            SetStateAsync(MediaConverterState.Completed, null);
        }

        private void AndroidMediaTranscoder_transcodeFailed(object sender, Exception error)
        {
            DeleteOutputFile();
            SetStateAsync(MediaConverterState.Failed, new MediaConverterException(MediaConverterErrorType.Conversion, false, "Error while converting " + m_conversionDocument.InputPath, error));
        }

        private void AndroidMediaTranscoder_transcodeCanceled(object sender)
        {
            DeleteOutputFile();
            SetStateAsync(MediaConverterState.Cancelled, null);
        }

        private void AndroidMediaTranscoder_transcodeProgress(object sender, double progress)
        {
            // The transcoder reports a fraction of the job, which is scaled by the total set in
            // PrepareStart: 0.25 × 1.0 gives 0.25.
            UpdateProgress(progress * m_progress.Total);
        }

        private void DeleteOutputFile()
        {
            try
            {
                // Errors from the delete are only logged, so the Failed or Cancelled state is
                // still set after a delete that throws.
                if (File.Exists(m_conversionDocument.OutputPath.LocalPath))
                {
                    File.Delete(m_conversionDocument.OutputPath.LocalPath);
                }
            }
            catch (Exception e)
            {
                Logger.LogError("ConverterBase: could not delete the output file " + e);
            }
        }

        /// <summary>
        /// A running transcode is cancelled; its Cancelled state then comes from the transcoder. Any
        /// other case goes to newState at once.
        /// </summary>
        protected override void CancelAndCleanUp(MediaConverterState newState, Exception error)
        {
            // This branch returns without CleanUp or SetState, so newState and error go unused
            // here. The transcoder's canceled event later deletes the output file and sets
            // Cancelled.
            if (State == MediaConverterState.Converting && mAndroidMediaTranscoder != null)
            {
                mAndroidMediaTranscoder.Cancel();
                return;
            }
            CleanUp();
            SetState(newState, error);
        }

        protected override void CleanUp()
        {
            // Unsubscribing before dropping the reference means a late event from this transcoder
            // can no longer reach the handlers and change the state of a later job.
            if (mAndroidMediaTranscoder != null)
            {
                mAndroidMediaTranscoder.TranscodeCompleted -= AndroidMediaTranscoder_transcodeCompleted;
                mAndroidMediaTranscoder.TranscodeFailed -= AndroidMediaTranscoder_transcodeFailed;
                mAndroidMediaTranscoder.TranscodeCanceled -= AndroidMediaTranscoder_transcodeCanceled;
                mAndroidMediaTranscoder.TranscodeProgress -= AndroidMediaTranscoder_transcodeProgress;
                mAndroidMediaTranscoder = null;
            }
            mFutureConversionTask = null;
        }
    }
}
