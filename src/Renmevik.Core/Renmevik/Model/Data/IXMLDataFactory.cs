/*
 * Creates an IData instance from the class name given by XML.
 */
namespace Renmevik.Model.Data
{
    public interface IXMLDataFactory
    {
        IData CreateIData(string xmlClassName);
    }
}
