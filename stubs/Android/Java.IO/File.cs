// Stands in for Java.IO.File (Mono.Android, java.io.File): a path.
namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }
}
