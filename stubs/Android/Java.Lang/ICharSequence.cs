// Stands in for Java.Lang.ICharSequence (Mono.Android, java.lang.CharSequence): readable text.
namespace Java.Lang
{
    public partial interface ICharSequence
    {
    }
}
