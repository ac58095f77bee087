/*
 * Delegate type for handlers receiving a sender and a CreateActivationResult.
 */
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session
{
    public delegate void CreateActivationResultHandler(object sender, CreateActivationResult result);
}
