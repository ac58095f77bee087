// Stands in for PackageManager.QueryIntentActivities, ResolveInfo and ApplicationInfo's label and
// package name (Mono.Android): no other app is installed here, so no activity answers an intent.
using System.Collections.Generic;

namespace Android.Content.PM
{
    public partial class ResolveInfo : Java.Lang.Object
    {
    }

    public partial class PackageManager
    {
        public virtual IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            return new List<ResolveInfo>();
        }
    }

    public partial class ApplicationInfo
    {
        public Java.Lang.ICharSequence NonLocalizedLabel { get; set; }

        public string PackageName
        {
            get { return Android.App.Application.Context.PackageName; }
        }
    }
}
