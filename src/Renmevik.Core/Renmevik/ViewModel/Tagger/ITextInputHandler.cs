/*
 * Receives key presses, typed characters and mouse clicks for text input. Only ProcessMouseDown
 * returns a bool result.
 */
using System;
using System.Windows.Input;
namespace Renmevik.ViewModel.Tagger
{
	public interface ITextInputHandler
	{
		void ProcessKeyDown(Key key, ModifierKeys modifierKeys);
		void ProcessChar(int ch);
		bool ProcessMouseDown(Renmevik.Math.Vector2 position, ModifierKeys modifierKeys);
	}
}
