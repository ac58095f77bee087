/*
 * An abstract activity base that keeps two values across activity recreation: whether a TV-context
 * recreation intent has already been used, and a deferred recreation context. OnSaveInstanceState
 * writes both to the saved-instance bundle and OnCreate reads them back.
 * ShouldHonorTVContextRecreationIntent gives subclasses a yes/no check. Acting on the intent is
 * left to TryHonorIntentAsTvContextRecreation, which each subclass implements.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Renmevik.Library.Common;

namespace Renmevik.Application.EasyCapture
{
    public abstract class TVContextRecreationActivityBase : AppCompatActivity
    {
        /// <summary>
        /// Bundle keys used only by the save and restore code in this class.
        /// </summary>
        private const string RECREATION_INTENT_CONSUMED_KEY = "RECREATION_INTENT_CONSUMED";
        private const string DEFERRED_RECREATION_CONTEXT_KEY = "DEFERRED_RECREATION_CONTEXT";

        public TVContextRecreationActivityBase() : base()
        {
            IsRecreationIntentConsumed = false;
            DeferredRecreationContext = null;
        }

        protected TVContextRecreationActivityBase(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
            IsRecreationIntentConsumed = false;
            DeferredRecreationContext = null;
        }

        protected IApplicationContext DeferredRecreationContext { get; set; }

        protected bool IsRecreationIntentConsumed { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (savedInstanceState != null)
            {
                // If the key is missing, the value falls back to the current one, which is false
                // after construction.
                IsRecreationIntentConsumed = savedInstanceState.GetBoolean(RECREATION_INTENT_CONSUMED_KEY, IsRecreationIntentConsumed);
                DeferredRecreationContext = Renmevik.Library.Common.ApplicationContext.FromStringRepresentation(savedInstanceState.GetString(DEFERRED_RECREATION_CONTEXT_KEY, null));
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutBoolean(RECREATION_INTENT_CONSUMED_KEY, IsRecreationIntentConsumed);

            // Stored as its string representation, which is the form OnCreate passes back to
            // FromStringRepresentation.
            outState.PutString(DEFERRED_RECREATION_CONTEXT_KEY, Renmevik.Library.Common.ApplicationContext.ToStringRepresentation(DeferredRecreationContext));
        }

        /// <summary>
        /// Returns true only when the activity was not launched from history,
        /// IsRecreationIntentConsumed is still false, and the intent carries a non-empty recreation
        /// extra. This method only reads the consumed flag; setting it is left to callers.
        /// </summary>
        protected virtual bool ShouldHonorTVContextRecreationIntent()
        {
            // An activity relaunched from the recent-tasks list receives its original intent
            // again, so that intent's extras are not honoured.
            if (this.Intent.Flags.HasFlag(ActivityFlags.LaunchedFromHistory))
                return false;

            if (IsRecreationIntentConsumed)
                return false;  // Only use the recreation intent once (make sure to indicate that in the save/restore state)

            if (!TvContextRecreationHelper.IsIntentTvContextRecreation(this.Intent))
                return false;  // No recreation intent

            return true;
        }

        protected abstract void TryHonorIntentAsTvContextRecreation();
    }
}
