/*
 * Contract for recording a presenter scene into the files described by an IRecordingDocument, with
 * stop, pause and resume, recorded duration, state, a master clock, a preview transport and data
 * input device selection; state changes and stops are raised as events.
 */
using System;
using Renmevik.Library.Base;
using Renmevik.Model;

namespace Renmevik.Component.Media
{
	#region ISceneRecorder

	public interface ISceneRecorder : IDisposable
	{
		Model.Presenter.IPresenterItemScene     Scene                       { get;set; }
		void                                    StartRecord                 (IRecordingDocument recordingDocument);
		void                                    StopRecord                  (bool stopImmediately = false);
		/// <summary>
		/// Reports whether PauseRecord and ResumeRecord are available on this recorder.
		/// </summary>
		bool                                    CanPauseResumeRecord        { get; }
		void                                    PauseRecord                 ();
		void                                    ResumeRecord                ();
		long                                    GetRecordedDuration         ();
		RecorderState                           State                       { get; }
		IClock                                  MasterClock                 { get; }
		IPreviewTransportControl                PreviewTransportControl     { get; }
		void                                    SelectDataInputDevice       (IDataCaptureDevice device);

		event SceneRecorderStateChangedHandler      StateChanged;
		event SceneRecorderRecordingStoppedHandler  RecordingStopped;
	}

	#endregion
}
