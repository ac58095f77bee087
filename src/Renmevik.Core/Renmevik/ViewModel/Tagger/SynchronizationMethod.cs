/*
 * Three ways to align an imported notebook: by recording time, by the first scene, or by the first
 * event.
 */
namespace Renmevik.ViewModel.Tagger
{
	public enum SynchronizationMethod
	{
		UseRecordingTime,
		PlayheadOnFirstScene,
		PlayheadOnFirstEvent
	}
}
