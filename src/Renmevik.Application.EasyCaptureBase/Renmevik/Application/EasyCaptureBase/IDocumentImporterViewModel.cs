namespace Renmevik.Application.EasyCaptureBase
{
    /// <summary>
    /// The document import manager the application view model holds (ApplicationViewModel.DocumentImporterViewModel).
    /// </summary>
    public interface IDocumentImporterViewModel
    {
    }
}
