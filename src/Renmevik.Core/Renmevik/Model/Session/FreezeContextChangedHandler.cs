/*
 * Delegate type for handlers receiving a sender and FreezeContextChangedArgs.
 */
namespace Renmevik.Model.Session
{
    public delegate void FreezeContextChangedHandler(object sender, FreezeContextChangedArgs e);
}
