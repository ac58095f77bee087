/*
 * Receives pointer down, move and up positions, a cancel at a position, and on-screen keyboard
 * show and hide. The show call carries the keyboard rectangle.
 */
using System;
namespace Renmevik.ViewModel.Tagger
{
	public interface IUIEventListener
	{
		void RaiseMouseDown(Renmevik.Math.Vector2 position);
		void RaiseMouseMove(Renmevik.Math.Vector2 position);
		void RaiseMouseUp(Renmevik.Math.Vector2 position);
		void CancelCurrentWork(Renmevik.Math.Vector2 position);
		void RaiseKeyboardDisplayed(Renmevik.Math.Rect2 keyboardRect);
		void RaiseKeyboardHidden();
	}
}
