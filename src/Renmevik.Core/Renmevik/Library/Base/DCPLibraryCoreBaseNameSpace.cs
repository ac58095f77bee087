namespace Renmevik.Library.Base
{
    /// <summary>
    /// The XML namespace of the library base elements, which their inline schemas declare.
    /// </summary>
    public static class DCPLibraryCoreBaseNameSpace
    {
        public const string NAMESPACE = "http://schema.renmevik.com/2007/10/DCPLibraryCoreBase";
    }

    /// <summary>
    /// Standard XML namespaces used by the inline schemas.
    /// </summary>
    public static class XmlNameSpace
    {
        public const string XSD = "http://www.w3.org/2001/XMLSchema";
    }
}
