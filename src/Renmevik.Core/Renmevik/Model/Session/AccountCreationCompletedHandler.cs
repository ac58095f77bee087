/*
 * Delegate type for handlers receiving a sender and a completed CreateAccountResult.
 */
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session
{
    public delegate void AccountCreationCompletedHandler(object sender, CreateAccountResult accountCreationResult);
}
