// Stands in for the members of Android.Content.Intent and Context (Mono.Android) that 046's manifest
// attributes and services name: intent categories and the notification service name.
namespace Android.Content
{
    public partial class Intent
    {
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
    }

    public abstract partial class Context
    {
        public const string NotificationService = "notification";
    }
}
