/*
 * Gives each synchronisation failure a code and a fixed message. Every constructor goes through
 * the one taking a code and an inner exception. That constructor looks the message up in a static
 * table and keeps the code in Code.
 */
using System;
using System.Collections.Generic;

namespace Renmevik.Library.Synchronization
{
	public enum SynchronizationExceptionCode
	{
		Undefined,
		LocalDocumentIsLocked,
		LocalDocumentHasBeenDeleted,
		LocalCollectionIsLocked,
		LocalCollectionDoesNotExist
	}

	/// <summary>
	/// A synchronisation job that cannot go on with the local item it works on.
	/// </summary>
	public class SynchronizationException : Exception
	{
		/// <summary>
		/// A code with no entry here makes the constructor throw KeyNotFoundException, so a new
		/// enum member needs a message too.
		/// </summary>
		private static Dictionary<SynchronizationExceptionCode, string> s_exceptionMessages = new Dictionary<SynchronizationExceptionCode, string>()
		{
			{ SynchronizationExceptionCode.Undefined, "Unknown synchronization error." },
			{ SynchronizationExceptionCode.LocalDocumentIsLocked, "The local document is locked by another job." },
			{ SynchronizationExceptionCode.LocalDocumentHasBeenDeleted, "The local document has been deleted." },
			{ SynchronizationExceptionCode.LocalCollectionIsLocked, "The local collection is locked by another job." },
			{ SynchronizationExceptionCode.LocalCollectionDoesNotExist, "The local collection does not exist." }
		};

		public SynchronizationException(SynchronizationExceptionCode code)
			: this(code, null)
		{
		}

		public SynchronizationException(SynchronizationExceptionCode code, Exception innerException)
			: base(s_exceptionMessages[code], innerException)
		{
			Code = code;
		}

		/// <summary>
		/// The same as the constructor above, with the arguments swapped.
		/// </summary>
		public SynchronizationException(Exception innerException, SynchronizationExceptionCode code)
			: this(code, innerException)
		{
		}

		public SynchronizationExceptionCode Code { get; private set; }
	}
}
