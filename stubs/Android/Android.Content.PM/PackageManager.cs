// Stands in for Android.Content.PM.PackageManager, PackageInfo and PackageInfoFlags (Mono.Android):
// the packages are the assemblies loaded in the running program, their version name is the
// assembly version.
using System;
using System.Reflection;

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags
    {
    }

    public partial class PackageInfo : Java.Lang.Object
    {
        internal PackageInfo(string versionName)
        {
            VersionName = versionName;
        }

        public string VersionName { get; private set; }
    }

    public partial class PackageManager : Java.Lang.Object
    {
        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                AssemblyName name = assembly.GetName();
                if (name.Name == packageName)
                    return new PackageInfo(name.Version.ToString());
            }
            throw new ArgumentException("No package named " + packageName, "packageName");
        }
    }
}
