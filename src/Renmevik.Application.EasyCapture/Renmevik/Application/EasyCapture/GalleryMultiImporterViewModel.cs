/*
 * Gallery importer view model that passes the urls, presenter context and video component factory
 * to its base and leaves all three status hooks empty, so status display is left to listeners of
 * the base class's events.
 */
using Renmevik.Application.EasyCaptureBase;
using Renmevik.Model.Presenter;

namespace Renmevik.Application.EasyCapture
{
	public class GalleryMultiImporterViewModel : MultiVideoImporterViewModelBase
	{
		public GalleryMultiImporterViewModel(string[] urls,
			IPresenterContext presenterContext,
            Component.Media.IVideoComponentFactory videoComponentFactory)
			: base(urls, presenterContext, videoComponentFactory)
		{
		}

		protected override void ShowStatus(string message, float progress)
		{
		}

		protected override void ShowSuccessStatus(string message)
		{
		}

		protected override void HideStatus()
		{
		}
	}
}
