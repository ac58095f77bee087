/*
 * Creates and destroys audio elements keyed by a caller-supplied long id.
 */
namespace Renmevik.Component.Media
{
	public interface IAudioElementFactory
	{	
		IAudioElement CreateAudioElement(long id);
		
		void DestroyAudioElement(long id);
	}
}
