// Stands in for Java.Lang.Object's implicit boxing of an int (Mono.Android), as Java.Lang.Integer.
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
