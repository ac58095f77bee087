// Stands in for the sending side of Android.Content.Intent (Mono.Android): action, flags, MIME type
// and extras (strings, string arrays, parcelables) kept as values; the chooser is an intent that
// carries the target intent. Also Context.WindowService and Context.GetExternalFilesDir.
using System;
using System.Collections.Generic;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1,
        GrantWriteUriPermission = 2,
        LaunchedFromHistory = 1048576,
        ClearWhenTaskReset = 524288,
        NewDocument = 524288,
        SingleTop = 536870912,
        NoHistory = 1073741824,
        ClearTop = 67108864,
        ClearTask = 32768,
        NewTask = 268435456,
    }

    public partial class Intent
    {
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        private readonly Dictionary<string, object> m_objectExtras = new Dictionary<string, object>();

        public ActivityFlags Flags { get; private set; }

        public string Type { get; private set; }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            m_objectExtras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, Java.Lang.Object value)
        {
            m_objectExtras[name] = value;
            return this;
        }

        public Intent PutParcelableArrayListExtra(string name, IList<Android.OS.IParcelable> value)
        {
            m_objectExtras[name] = value;
            return this;
        }

        public object GetExtra(string name)
        {
            object value;
            return m_objectExtras.TryGetValue(name, out value) ? value : null;
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            Intent chooser = new Intent(ActionChooser);
            chooser.PutExtra(ExtraIntent, target);
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }
    }

    public abstract partial class Context
    {
        public const string WindowService = "window";

        /// <summary>
        /// The app's files directory on external storage: here a folder named after the package
        /// in this machine's temporary directory (type null: the directory itself).
        /// </summary>
        public virtual Java.IO.File GetExternalFilesDir(string type)
        {
            return new Java.IO.File(System.IO.Path.Combine(System.IO.Path.GetTempPath(), PackageName, "files", type ?? string.Empty));
        }
    }
}
