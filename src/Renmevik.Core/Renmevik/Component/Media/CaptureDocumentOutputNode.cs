/*
 * Pairs an output node id with its encoding profile and derives the node's media type from the
 * profile interfaces the profile implements. Both values are fixed at construction and read-only
 * afterwards.
 */
namespace Renmevik.Component.Media
{
	public class CaptureDocumentOutputNode : ICaptureDocumentOutputNode
	{
		int m_id;
		IEncodingProfile m_encodingProfile;

		public CaptureDocumentOutputNode(int id, IEncodingProfile encodingProfile)
		{
			m_id = id;
			m_encodingProfile = encodingProfile;
		}

		public int Id
		{
			get { return m_id; }
		}

		public IEncodingProfile EncodingProfile
		{
			get { return m_encodingProfile; }
		}

		/// <summary>
		/// VideoAudio is tested first, so a profile implementing that interface is never reported
		/// as plain Video or Audio; a null or unrecognised profile falls through to None.
		/// </summary>
		public CaptureDocumentOutputNodeType Type
		{
			get
			{
				if (m_encodingProfile is IVideoAudioEncodingProfile)
				{
					return CaptureDocumentOutputNodeType.VideoAudio;
				}
				else if (m_encodingProfile is IVideoEncodingProfile)
				{
					return CaptureDocumentOutputNodeType.Video;
				}
				else if (m_encodingProfile is IAudioEncodingProfile)
				{
					return CaptureDocumentOutputNodeType.Audio;
				}
				else if (m_encodingProfile is IDataEncodingProfile)
				{
					return CaptureDocumentOutputNodeType.Data;
				}
				else
				{
					return CaptureDocumentOutputNodeType.None;
				}
			}
		}
	}
}
