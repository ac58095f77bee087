// Stands in for Java.Lang.String (Mono.Android, java.lang.String): a .NET string as a Java object.
namespace Java.Lang
{
    public sealed partial class String : Object, ICharSequence
    {
        private readonly string m_value;

        public String(string value)
        {
            m_value = value;
        }

        public override string ToString()
        {
            return m_value;
        }
    }
}
