/*
 * Text plus a selection given by start index and length.
 */
namespace Renmevik.ViewModel
{
    public interface ITextSelection
    {
        string Text { get; set; }
        int SelectionStart { get; set; }
        int SelectionLength { get; set; }
    }
}
