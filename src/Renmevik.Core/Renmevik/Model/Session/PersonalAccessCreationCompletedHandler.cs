/*
 * Callback type giving the sender and the CreatePersonalAccessResult of a completed creation.
 */
using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session;

public delegate void PersonalAccessCreationCompletedHandler(object sender, CreatePersonalAccessResult creationResult);
