/*
 * Shared delegate types and small interfaces through which the capture screens pass user choices
 * and gestures. They cover drawing color, tool, stroke thickness and font size picks, search text
 * events, scroll and over-scroll events, zoom and pan gestures, and requests to close the tagger
 * or toggle full view. They hold no state or logic and only fix the signatures that senders and
 * receivers must agree on.
 */
using AndroidX.Fragment.App;
using Renmevik.ViewModel.Tagger;
using Renmevik.Model.Presenter;
using Renmevik.Math;
using Android.BillingClient.Api;

namespace Renmevik.Application.EasyCapture
{
	public delegate void ColorSelectedHandler( IDrawingColor color );

    public delegate void DrawingToolSelectedHandler( IDrawingTool drawingTool );

    public delegate void StrokeThicknessSelectedHandler( double strokeThickness );

    public delegate void FontSizeSelectedHandler( double fontSize );

	public delegate void SearchTextUpdatedHandler(string text);

	public delegate void SearchTextFocusChangedHandler(bool hasFocus);

	public delegate void SearchTextDoneHandler(bool closeRequested);

	public enum NavigationDirection
    {
        Previous,
        Next
    }

	public enum OverScrolledPosition
    {
        Top,
        Bottom
    }

	public interface IToggleZoomListenerListener
	{
		void ToggleZoom(Vector2 center);
		void ToggleFullView(Vector2 center);
		void Swipe(int dir);
	}

	public interface IZoomListenerListener
    {
        double ZoomFactor { get; set; }

        void BeginZoom(Vector2 centerInViewSpace);
        void Zoom(Vector2 centerInViewSpace, double relativeZoomFactor);
        void EndZoom();

        void BeginShift(Vector2 centerInViewSpace);
        void Shift(Vector2 deltaInViewSpace);
        void EndShift();
    }

	public interface IActivityUpdateDrawer
	{
		void UpdateDrawer();
	}

	public delegate void JogScrollViewScrolledHandler(int l, int t, int oldl, int oldt);
    public delegate void JogScrollViewDraggingEndedHandler();
    public delegate void JogScrollViewDraggingStartedHandler();
    /// <summary>
    /// Reports which end was over-scrolled, using the two OverScrolledPosition values.
    /// </summary>
    public delegate void OverScrolledHandler(OverScrolledPosition position);

	/// <summary>
	/// Lets a caller pull the item currently shown instead of being told of changes.
	/// </summary>
	public interface IDocHubCurrentItem
	{
		IPresenterItem GetCurrentItem();
	}

	public delegate void MatchNavigatorColorButtonClickedHandler(MatchNavigatorColorButton sender);

	public delegate void CloseTaggerRequestedHandler();
	public delegate void ToggleFullViewRequestedHandler();
}
