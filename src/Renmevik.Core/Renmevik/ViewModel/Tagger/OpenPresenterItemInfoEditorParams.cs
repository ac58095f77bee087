/*
 * Plain parameter holder pairing a presenter item with which of its properties to edit.
 */
using Renmevik.Model.Presenter;


namespace Renmevik.ViewModel.Tagger
{
    public class OpenPresenterItemInfoEditorParams
    {
        public IPresenterItem PresenterItem { get; set; }
        public PropertyToEditEnum PropertyToEdit { get; set; }
    }
}
