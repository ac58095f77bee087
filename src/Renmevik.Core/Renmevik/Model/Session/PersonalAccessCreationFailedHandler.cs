/*
 * Failure callback type carrying the sender, a CreatePersonalAccessOperationStatusEnum value and
 * an Exception.
 */
using System;

using Renmevik.DCPSecurity.Base;

namespace Renmevik.Model.Session;

public delegate void PersonalAccessCreationFailedHandler(object sender, CreatePersonalAccessOperationStatusEnum status, Exception exception);
