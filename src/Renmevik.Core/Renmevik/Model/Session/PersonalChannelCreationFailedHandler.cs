/*
 * Failure callback type carrying the sender, a CreateChannelOperationStatusEnum value and an
 * Exception.
 */
using System;

using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session;

public delegate void PersonalChannelCreationFailedHandler(object sender, CreateChannelOperationStatusEnum status, Exception exception);
