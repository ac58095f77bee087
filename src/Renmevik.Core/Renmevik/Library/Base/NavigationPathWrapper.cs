using System.Runtime.Serialization;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// A NavigationPath wrapper in order to be serialized within the store.
    /// 
    /// This purpose of this item is to be easily accessed through properties binding
    /// to achieved store management the / mechanism.
    /// In the context of Image Set, such a navigation exists
    /// </summary>
    [DataContract]
    public class NavigationPathWrapper
    {
        public NavigationPathWrapper()
        {
            // The default constructor gives a non-null, empty path.
            m_navigationPath = new NavigationPath();
        }
        public NavigationPathWrapper(NavigationPath navPath)
        {
            // The given path is stored by reference, not copied, and null is accepted.
            m_navigationPath = navPath;
        }
        [DataMember]
        public NavigationPath NavigationPath
        {
            get { return m_navigationPath; }
            // Unlike NavigationContext, this setter accepts null.
            set { m_navigationPath = value; }
        }
        private NavigationPath m_navigationPath;
    }
}
