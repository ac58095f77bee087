using System;
using Android.Content;
using Renmevik.Library.Common;

namespace Renmevik.Application.EasyCapture
{
    public static class TvContextRecreationHelper
    {
        /// <summary>
        /// Intent extra key whose non-empty string value both marks a recreation intent and carries
        /// the serialized context.
        /// </summary>
        private const string TVCONTEXTRECREATION_KEY = "df.tv.context.recreate";

        // Indicates whether the passed down intent is for recreating an activity in order to sync TV context
        public static bool IsIntentTvContextRecreation(Intent intent)
        {
            // An empty string counts as absent, so an extra set to "" is not treated as a
            // recreation intent.
            return intent?.Extras != null && !String.IsNullOrEmpty(intent.Extras.GetString(TVCONTEXTRECREATION_KEY));
        }

        // Converts the serialized context string from the passed down bundle into an IApplicationContext
        public static IApplicationContext IntentToTvContext(Intent intent)
        {
            // Returns null when the intent is not a recreation intent, so callers need no separate
            // check.
            return IsIntentTvContextRecreation(intent) ? ApplicationContext.FromStringRepresentation(intent.Extras.GetString(TVCONTEXTRECREATION_KEY)) : null;
        }

        // Copies Tv Context from one intent to another, overwriting any TV context already set on the destination intent
        public static bool CopyTvContextToFrom(Intent toIntent, Intent fromIntent)
        {
            if (toIntent == null || fromIntent?.Extras == null || !IsIntentTvContextRecreation(fromIntent))
                return false;

            string contextAsString = fromIntent.Extras.GetString(TVCONTEXTRECREATION_KEY);
            if (String.IsNullOrEmpty(contextAsString))
                return false;

            toIntent.PutExtra(TVCONTEXTRECREATION_KEY, contextAsString);
            return true;
        }

        /// <summary>
        /// Returns false and leaves toIntent unchanged when either argument is null or the context
        /// serializes to an empty string.
        /// </summary>
        public static bool AddTvContextAsExtraTo(IApplicationContext applicationContext, Intent toIntent)
        {
            if (toIntent == null || applicationContext == null)
                return false;
            string contextAsString = ApplicationContext.ToStringRepresentation(applicationContext);
            if (String.IsNullOrEmpty(contextAsString))
                return false;
            toIntent.PutExtra(TVCONTEXTRECREATION_KEY, contextAsString);
            return true;
        }
    }
}
