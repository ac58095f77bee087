using System;
using Renmevik.Library.Base;

namespace Renmevik.LibraryCore.WebServices
{
	/// <summary>
	/// Base for notices carried as key/value string pairs; derived types push their own keys and
	/// are recognised on the way back by a type key.
	/// </summary>
	public abstract class PushNotification
	{
		#region Marshalling (serialization) Methods

		protected abstract void MarshallDerivedTo(Action<string, string> pusher);

		protected abstract bool TryUnMarshallDerivedFrom(Func<string, string> puller);
        
		public void MarshallTo(Action<string, string> pusher)
		{
            if (pusher == null)
                throw new ArgumentNullException(nameof(pusher));

			MarshallDerivedTo(pusher);
		}

        // Because this method has to parse a serialized notification, it may fail,
        // in which case it returns null. Does NOT throw an exception.
        public static PushNotification TryUnMarshallFrom(Func<string, string> puller)
        {
            if (puller == null)
                return null;

            // IsA checks the type key before an instance is built, so unrelated payloads never
            // reach the derived parser.
            if (ContentPushNotification.IsA(puller))
            {
                var result = new ContentPushNotification();

                // make sure we can unmarshal the base properties
                if (result.UnMarshallBase(puller))
                {
                    // and unmarshal the derived properties
                    if (result.TryUnMarshallDerivedFrom(puller))
                        return result;
                }
            }

            return null;
        }

        protected bool UnMarshallBase(Func<string, string> puller)
        {
            // currently no base fields to unmarshal
            return true;
        }

        #endregion
	}
}
