/*
 * Ties one annotatable item and one audio annotation node to a shared recorder view model by
 * subscribing to the recorder's state-change and recording-stopped events and to the node's action
 * event. Construction attaches all three handlers, and DisposeDerived detaches them and drops the
 * references, so disposal is what stops the recorder and node from holding this instance through
 * their event lists. The item itself is only stored and exposed. StartRecording and StopRecording
 * both throw NotSupportedException, and a node action arriving while the node is in the Recording
 * state is routed into StopRecording.
 */
using System;

using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.ViewModel.Media;
using Renmevik.Model.Presenter;
using Renmevik.Model.Drawing;
using AudioAnnotationRecorderStateChangedHandler = Renmevik.ViewModel.Media.AudioAnnotationRecorderStateChangedHandler;
using AudioAnnotationRecorderRecordingStoppedHandler = Renmevik.ViewModel.Media.AudioAnnotationRecorderRecordingStoppedHandler;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// AudioAnnotationRecordingViewModel.
	/// </summary>
	public class AudioAnnotationRecordingViewModel
		: DisposableViewModelBase
		, IAudioAnnotationRecordingViewModel
	{
		#region Constructor
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AudioAnnotationRecordingViewModel"/> class.
		/// </summary>
		/// <param name="audioAnnotationRecorderViewModel"></param>
		/// <param name="annotatableItem"></param>
		/// <param name="audioAnnotationNode"></param>
		public AudioAnnotationRecordingViewModel(
			IAudioAnnotationRecorderViewModel audioAnnotationRecorderViewModel,
			IAnnotatableItem annotatableItem,
			IAudioAnnotationNode audioAnnotationNode)
		{
			// The arguments are not checked, so a null recorder or node throws
			// NullReferenceException at its event subscription.
			m_audioAnnotationRecorderViewModel = audioAnnotationRecorderViewModel;
			m_audioAnnotationRecorderViewModel.RecorderStateChanged += new AudioAnnotationRecorderStateChangedHandler(AudioAnnotationRecorderViewModel_RecorderStateChanged);			
			m_audioAnnotationRecorderViewModel.RecordingStopped += new AudioAnnotationRecorderRecordingStoppedHandler(AudioAnnotationRecorderViewModel_RecordingStopped);
			
			m_annotatableItem = annotatableItem;

			m_audioAnnotationNode = audioAnnotationNode;
			m_audioAnnotationNode.ActionTriggered += new AudioAnnotationActionTriggeredHandler(AudioAnnotationNode_ActionTriggered);
		}
				
		/// <summary>
		/// Performs the dispose work.
		/// </summary>
		protected override void DisposeDerived()
		{
			// Each block clears its field after detaching, so a repeated DisposeDerived call skips
			// the unsubscribing instead of touching released objects.
			if (null != m_audioAnnotationRecorderViewModel)
			{
				// Removing a freshly created delegate works because delegates compare equal when
				// they wrap the same method on the same instance, so these lines undo the
				// constructor's subscriptions.
				m_audioAnnotationRecorderViewModel.RecorderStateChanged -= new AudioAnnotationRecorderStateChangedHandler(AudioAnnotationRecorderViewModel_RecorderStateChanged);				
				m_audioAnnotationRecorderViewModel.RecordingStopped -= new AudioAnnotationRecorderRecordingStoppedHandler(AudioAnnotationRecorderViewModel_RecordingStopped);
				m_audioAnnotationRecorderViewModel = null;
			}

			m_annotatableItem = null;

			if (null != m_audioAnnotationNode)
			{
				m_audioAnnotationNode.ActionTriggered -= new AudioAnnotationActionTriggeredHandler(AudioAnnotationNode_ActionTriggered);
				m_audioAnnotationNode = null;
			}

			base.DisposeDerived();
		}

		#endregion
		
		#region IAudioAnnotationRecordingViewModel

		/// <summary>
		/// The source <see cref="IAnnotatableItem"/> for the <see cref="AudioAnnotationNode"/>.
		/// </summary>
		public IAnnotatableItem AnnotatableItem
		{
			get
			{
				return m_annotatableItem;
			}
		}

		/// <summary>
		/// The <see cref="IAudioAnnotationNode"/> being recorded by this viewmodel.
		/// </summary>
		public IAudioAnnotationNode AudioAnnotationNode
		{
			get
			{
				return m_audioAnnotationNode;
			}
		}

		/// <summary>
		/// Executes the command that starts recording of an <see cref="IAudioAnnotationNode"/>.
		/// </summary>
		public void StartRecording()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Executes the command that stops recording of an <see cref="IAudioAnnotationNode"/>.
		/// </summary>
		public void StopRecording()
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// Fired when the the state of this recording has changed.
		/// </summary>
		public event AudioAnnotationRecordingStateChangedHandler RecordingStateChanged;
		
		#endregion

		#region Private Methods

		private void AudioAnnotationNode_ActionTriggered(IAudioAnnotationNode audioCommentNode)
		{
			// Actions in any other node state are ignored. In the Recording state, StopRecording
			// throws NotSupportedException back to whatever raised ActionTriggered.
			if (audioCommentNode.State == AudioAnnotationNodeState.Recording)
				this.StopRecording();
		}

		private void AudioAnnotationRecorderViewModel_RecordingStopped(IAnnotatableItem annotatableItem, Exception error)
		{
			MediaRecorderException mre = error as MediaRecorderException;
			// The result is true only when the error is a MediaRecorderException with
			// IsRecordedFileValid set. A null error or any other exception type gives false.
			bool recordedFileIsValid = mre != null ? mre.IsRecordedFileValid : false;
		}

		private void AudioAnnotationRecorderViewModel_RecorderStateChanged(IAnnotatableItem annotatableItem, RecorderState oldState, RecorderState newState)
		{			
		}
		
		#endregion

		#region Private Fields

		private IAudioAnnotationRecorderViewModel m_audioAnnotationRecorderViewModel;

		private IAnnotatableItem m_annotatableItem;

		private IAudioAnnotationNode m_audioAnnotationNode;

		#endregion
	}
}
