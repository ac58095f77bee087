/*
 * Mutable capture settings with change notification: display toggles, recording profile and
 * dimensions, document reference state, download targets, live preview delay and a live document
 * reference.
 */
using System.ComponentModel;
using Renmevik.ViewModel;

namespace Renmevik.ViewModel.Session
{
	public interface IEasyCaptureSettings : ISettings, INotifyPropertyChanged
	{
		// showing
		bool ShowHelp { get; set; }
		bool ShowIntro { get; set; }
		bool UseCellularData { get; set; }
		bool ShowAudioPlayer { get; set; }
		bool ShowSegmentNavigator { get; set; }
		bool EnableSound { get; set; }

		// settings

        RecordingProfileEnum RecordingProfile { get; set; }

		/// <summary>
		/// Width, height and frame rate are settable on their own beside RecordingProfile, whose
		/// enum includes a Custom value.
		/// </summary>
		int RecordingWidth { get; set; }
		int RecordingHeight { get; set; }
		int RecordingFrameRate { get; set; }
                
		bool ShowCaptureGrid { get; set; }

		// transent settings

        string CurrentDCPRefString { get; set; }
		/// <summary>
		/// The only method in this settings contract; IsDefaultDCPRefString beside it is read-only.
		/// </summary>
		void SetDefaultDCPRefString();
		bool IsDefaultDCPRefString { get; }

		// download back settings
        long DefaultDownloadToCollection { get; set; }
        long DefaultBrandedChannel { get; set; }

        // download over network settings

	    int MaxLivePreviewDelay { get; set; }
		
		// master
		string LiveDocumentReference { get; set; }
	}
}
