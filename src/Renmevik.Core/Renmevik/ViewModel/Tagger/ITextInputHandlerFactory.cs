/*
 * Builds a text input handler from an edited text node provider and a time provider.
 */
namespace Renmevik.ViewModel.Tagger
{
	public interface ITextInputHandlerFactory
	{
		ITextInputHandler CreateTextInputHandler(IEditedTextNodeProvider editedTextNodeProvider, ITimeProvider timeProvider);
	}
}
