/*
 * Callback type giving the sender and the CreateChannelResult of a completed creation.
 */
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session;

public delegate void PersonalChannelCreationCompletedHandler(object sender, CreateChannelResult creationResult);
