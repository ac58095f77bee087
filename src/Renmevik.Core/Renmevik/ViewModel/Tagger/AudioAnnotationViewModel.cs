/*
 * Drives playback of one audio annotation node through an injected audio player. Any property
 * change on the node makes the player play the node's AudioUrl, and any player state change sets
 * the node's State to Paused. The constructor subscribes to both events and DisposeDerived
 * unsubscribes and clears the references.
 */
using Renmevik.Common;
using Renmevik.Component.Media;
using Renmevik.ViewModel.Media;
using Renmevik.Model.Presenter;
using Renmevik.Model.Drawing;

namespace Renmevik.ViewModel.Tagger
{
	/// <summary>
	/// AudioAnnotationViewModel.
	/// </summary>
	public class AudioAnnotationViewModel
		: DisposableViewModelBase
		, IAudioAnnotationViewModel
	{	
		#region Constructor
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AudioAnnotationViewModel"/> class.
		/// </summary>
		/// <param name="audioPlayer"></param>
		/// <param name="annotatableItem"></param>
		/// <param name="audioAnnotationNode"></param>
		public AudioAnnotationViewModel(IAudioPlayer audioPlayer, IAnnotatableItem annotatableItem, IAudioAnnotationNode audioAnnotationNode)
		{	
			// A null player or node throws NullReferenceException at the subscription below.
			m_audioPlayer = audioPlayer;
			m_audioPlayer.AudioPlayerStateChanged += new AudioEventHandler(AudioPlayer_AudioPlayerStateChanged);
			
			m_audioAnnotationNode = audioAnnotationNode;
			m_audioAnnotationNode.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(AudioAnnotationNode_PropertyChanged);
		}

		/// <summary>
		/// Performs the dispose work.
		/// </summary>
		protected override void DisposeDerived()
		{
			if (null != m_audioPlayer)
			{
				m_audioPlayer.AudioPlayerStateChanged -= new AudioEventHandler(AudioPlayer_AudioPlayerStateChanged);
				// The player is only unsubscribed and dereferenced here, not disposed.
				m_audioPlayer = null;
			}
			
			if (null != m_audioAnnotationNode)
			{
				m_audioAnnotationNode.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(AudioAnnotationNode_PropertyChanged);
				m_audioAnnotationNode = null;
			}

			base.DisposeDerived();
		}

		#endregion

		#region IAudioAnnotationViewModel
					
		/// <summary>
		/// The <see cref="IAudioAnnotationNode"/> played by this viewmodel.
		/// </summary>
		public IAudioAnnotationNode AudioAnnotationNode
		{
			get
			{
				return m_audioAnnotationNode;
			}
		}
		
		#endregion

		#region Private Methods

		private void AudioAnnotationNode_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{	
			// The property name in the event arguments is not checked, so a change to any node
			// property calls Play with the node's AudioUrl.
			m_audioPlayer.Play(m_audioAnnotationNode.AudioUrl);
		}

		private void AudioPlayer_AudioPlayerStateChanged(object sender, AudioEventArgs audioEventArgs)
		{
			// The event arguments are not inspected, so every player state change sets the node to
			// Paused.
			m_audioAnnotationNode.State = AudioAnnotationNodeState.Paused;
		}
		#endregion

		#region Private Fields

		private IAudioPlayer m_audioPlayer;

		private IAudioAnnotationNode m_audioAnnotationNode;
		#endregion
	}
}
