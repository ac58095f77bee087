/*
 * Exceptions for presenter item data that carry the names of the properties involved, set at
 * construction and replaceable later. The retrieve and update subclasses add nothing but their
 * type, letting callers catch the two kinds of failure separately.
 */
namespace Renmevik.Model.Presenter
{
    public class PresenterItemDataException : PresenterModelException
    {
        string[]    m_propertyList;

        public PresenterItemDataException(string message, string[] propertyList, System.Exception innerException)
            : base(message, innerException)
        {
            m_propertyList  = propertyList;
        }

        /// <summary>
        /// May be null, since the constructor stores whatever array it receives.
        /// </summary>
        public string[] PropertyList
        {
            get { return m_propertyList; }
            set { m_propertyList    = value; }
        }
    }

    public class PresenterItemDataRetrieveException : PresenterItemDataException
    {
        public PresenterItemDataRetrieveException(string message, string[] propertyList, System.Exception innerException)
            : base(message, propertyList, innerException)
        {
        }
    }
    
    public class PresenterItemDataUpdateException : PresenterItemDataException
    {
        public PresenterItemDataUpdateException(string message, string[] propertyList, System.Exception innerException)
            : base(message, propertyList, innerException)
        {
        }
    }
}
