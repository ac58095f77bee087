/*
 * Declares a callback passing capture and recording documents, the presenter scene, and an
 * exception argument.
 */
using System;
using Renmevik.Model.Presenter;

namespace Renmevik.Component.Media
{
	public delegate void SceneRecorderRecordingStoppedHandler(ICaptureDocument captureDocument, 
		IRecordingDocument recordingDocument, IPresenterItemScene scene, Exception error);
}
