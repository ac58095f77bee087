/*
 * Supplies the device orientation and the tagger and navigation bar rectangles used for layout.
 */
using System;
namespace Renmevik.ViewModel.Tagger
{
	public interface ITaggerLayoutInfoProvider
	{
		bool IsDeviceLandscape
		{
			get;
		}
		Renmevik.Math.Rect2 TaggerRect
		{
			get;
		}
		Renmevik.Math.Rect2 NavigationBarRect
		{
			get;
		}
	}
}
