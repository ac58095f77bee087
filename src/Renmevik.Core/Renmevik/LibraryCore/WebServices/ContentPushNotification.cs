/*
 * Push notification for added content, carried as string key–value pairs. The base class's
 * MarshallTo calls MarshallDerivedTo, and its TryUnMarshallFrom checks IsA and then calls
 * TryUnMarshallDerivedFrom on a new instance. Only the type and reference keys are read back,
 * because both ids derive from DCPReference.
 */
using System;
using Renmevik.Library.Base;

namespace Renmevik.LibraryCore.WebServices
{
	public class ContentPushNotification : PushNotification
	{
        public enum KindEnum
        {
            ContentAdded,
        };

        private const string PUSH_COLLECTION_ID_KEY = "df.collection.id";
        private const string PUSH_CHANNEL_ID_KEY = "df.channel.id";
        private const string DCPREFERENCE_ID_KEY = "df.dcpref";
        private const string PUSH_NOTIFICATION_TYPE_KEY = "df.contentnotif.type";
        private const string ADDED_CONTENT_VALUE = "added";

        #region Content notification data members
        
        public KindEnum Kind { get; set; }

		/// <summary>
		/// Falls back to 0 when DCPReference is null; ChannelId below does the same.
		/// </summary>
		public long CollectionId => DCPReference?.CollectionId ?? 0; // the DCP.Collection uri immed. above the DCP.Match for which content was added

		public long ChannelId => DCPReference?.PoolId ?? 0;

		public DCPReference DCPReference { get; set; }   // reference to the uploaded collection

        /// <summary>
        /// Recognises the notification only when the type key maps exactly to "added"; a null
        /// puller or a missing key gives false.
        /// </summary>
        public static bool IsA(Func<string, string> puller)
        {
            if (puller == null)
                return false;

            var s = puller(PUSH_NOTIFICATION_TYPE_KEY);

            return ((s != null) && (s == ADDED_CONTENT_VALUE));
        }
		#endregion

		#region Marshalling (serialization) Methods

		protected override void MarshallDerivedTo(Action<string, string> pusher)
		{
            // A null reference throws before any pair is pushed, so no partial output is produced.
            if (DCPReference == null)
                throw new InvalidOperationException("Cannot invoke MarshallDerivedTo when DCPReference is null");

            pusher(PUSH_NOTIFICATION_TYPE_KEY, ADDED_CONTENT_VALUE);
		    pusher(DCPREFERENCE_ID_KEY, DCPReference.ToPathStringForm());
			pusher(PUSH_CHANNEL_ID_KEY, ChannelId.ToString());
			pusher(PUSH_COLLECTION_ID_KEY, CollectionId.ToString());
		}

		protected override bool TryUnMarshallDerivedFrom(Func<string, string> puller)
		{
		    var rawString = puller(PUSH_NOTIFICATION_TYPE_KEY);
            if (rawString == null)
		        return false;

            // Kind may already be set when a later step returns false, but DCPReference is
            // assigned only after the reference string parses.
            if (rawString == ADDED_CONTENT_VALUE)
                Kind = KindEnum.ContentAdded;
            else
                return false;

            rawString = puller(DCPREFERENCE_ID_KEY);
            if (rawString == null)
                return false;

            var dcpReference = new DCPReference();
            if (!dcpReference.TryCreateFromPathStringForm(rawString))
                return false;

		    DCPReference = dcpReference;

		    return true;
		}

        #endregion
	}
}
