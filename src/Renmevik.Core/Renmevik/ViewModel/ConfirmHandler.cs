/*
 * Callback type that receives a single boolean result named ok.
 */
namespace Renmevik.ViewModel
{
    public delegate void ConfirmHandler(bool ok);
}
