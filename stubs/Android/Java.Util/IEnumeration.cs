// Stands in for Java.Util.IEnumeration (Mono.Android, java.util.Enumeration).
namespace Java.Util
{
    public partial interface IEnumeration
    {
        bool HasMoreElements { get; }

        Java.Lang.Object NextElement();
    }
}
