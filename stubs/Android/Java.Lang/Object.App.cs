// Stands in for Java.Lang.Object's conversion from int (Mono.Android): the value boxed as a Java.Lang.Integer.
namespace Java.Lang
{
    public partial class Object
    {
        public static implicit operator Object(int value)
        {
            return new Integer(value);
        }
    }
}
