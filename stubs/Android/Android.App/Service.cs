// Stands in for Android.App.Service, NotificationChannel, NotificationManager and NotificationImportance
// (Mono.Android), called members only.
namespace Android.App
{
    public partial class Service : Android.Content.Context
    {
    }

    public enum NotificationImportance
    {
        Default = 3,
        High = 4,
    }

    public partial class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public NotificationImportance Importance { get; private set; }
        public string Description { get; set; }
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }
    }
}
