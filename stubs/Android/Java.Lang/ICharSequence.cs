// Stands in for Java.Lang.ICharSequence (Mono.Android, java.lang.CharSequence): readable text.
namespace Java.Lang
{
    public interface ICharSequence
    {
    }
}
