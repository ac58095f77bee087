/*
 * Delegate type for handlers receiving a sender and a CreateSecurityTokenResult.
 */
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session
{
    public delegate void ExternalAccountCreationCompletedHandler(object sender, CreateSecurityTokenResult result);
}
