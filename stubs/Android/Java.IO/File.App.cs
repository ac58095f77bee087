// Stands in for more of Java.IO.File (Mono.Android): the separator, Exists and ToURI, on .NET's file system.
namespace Java.IO
{
    public partial class File
    {
        public static readonly string Separator = System.IO.Path.DirectorySeparatorChar.ToString();

        public bool Exists()
        {
            return System.IO.File.Exists(Path) || System.IO.Directory.Exists(Path);
        }

        public Java.Net.URI ToURI()
        {
            return new Java.Net.URI("file://" + AbsolutePath);
        }
    }
}

namespace Java.Net
{
    public partial class URI : Java.Lang.Object
    {
        private readonly string m_value;

        public URI(string value)
        {
            m_value = value;
        }

        public override string ToString()
        {
            return m_value;
        }
    }
}
