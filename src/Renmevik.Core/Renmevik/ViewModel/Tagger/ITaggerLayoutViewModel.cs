/*
 * Declares a layout view model that takes a tagger view model and a layout info provider and
 * exposes screen rectangles for each tagger panel, from the playback view to the text property
 * editor. Both inputs are settable. Every rectangle is read-only, and Update is the only method
 * declared.
 */
using System;
namespace Renmevik.ViewModel.Tagger
{
	public interface ITaggerLayoutViewModel
	{
		ITaggerViewModel TaggerViewModel
		{
			get;
			set;
		}
		ITaggerLayoutInfoProvider TaggerLayoutInfoProvider
		{
			get;
			set;
		}
		/// <summary>
		/// VideoAspectRatio and IsVideoLandscape describe the video. The device orientation comes
		/// from the layout info provider.
		/// </summary>
		double VideoAspectRatio
		{
			get;
		}
		bool IsVideoLandscape
		{
			get;
		}
		bool MatchNavigatorSlideOver
		{
			get;
			set;
		}
		bool DisplayMatchNavigatorToolbar
		{
			get;
		}
		Renmevik.Math.Rect2 TaggerViewRect
		{
			get;
		}
		Renmevik.Math.Rect2 PlaybackViewRect
		{
			get;
		}
		Renmevik.Math.Rect2 PlaybackControlRect
		{
			get;
		}
		Renmevik.Math.Rect2 CompositionViewRect
		{
			get;
		}
		Renmevik.Math.Rect2 MatchNavigatorViewRect
		{
			get;
		}
		Renmevik.Math.Rect2 MatchNavigatorToolbarRect
		{
			get;
		}
		Renmevik.Math.Rect2 SearchViewRect
		{
			get;
		}
		Renmevik.Math.Rect2 DocumentEditorRect
		{
			get;
		}
		Renmevik.Math.Rect2 EditKeyPositionViewRect
		{
			get;
		}
		Renmevik.Math.Rect2 TextPropertyEditorRect
		{
			get;
		}
		Renmevik.Math.Rect2 NavigationBarRect
		{
			get;
		}
		Renmevik.Math.Rect2 DrawingToolbarRect
		{
			get;
		}
		Renmevik.Math.Rect2 PresenterItemInfoViewRect
		{
			get;
		}
		void Update();
	}
}
