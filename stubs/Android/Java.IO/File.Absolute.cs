// Stands in for Java.IO.File.AbsolutePath (Mono.Android, java.io.File).
namespace Java.IO
{
    public partial class File
    {
        public string AbsolutePath
        {
            get { return System.IO.Path.GetFullPath(Path); }
        }
    }
}
