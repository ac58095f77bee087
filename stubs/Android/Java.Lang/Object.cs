// Stands in for Java.Lang.Object (Mono.Android): the base of the bound Java and Android classes.
namespace Java.Lang
{
    public class Object
    {
    }
}
