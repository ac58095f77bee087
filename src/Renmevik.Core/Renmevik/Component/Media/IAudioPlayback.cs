/*
 * Volume and mute controls, plus a toggle between the muted and unmuted states.
 */
namespace Renmevik.Component.Media
{
	public interface IAudioPlayback
	{
		double Volume { get; set; }

		bool IsMute { get; set; }

		void ToggleVolumeOnOff();
	}
}
