using System;
using System.ComponentModel;

namespace Renmevik.Library
{
    /// <summary>
    /// The Collection object in a document: without any methods, it is only
    /// a port. Use DBAConnectionImpl::Collection object to access methods.
    /// </summary>
    public interface ICollection : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the collection identifier in the local database (Local Document Base).
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Gets the account identifier the collection belongs to.
        /// </summary>
        int CBSAccountId { get; }

        /// <summary>
        /// Gets the collection identifier in the cloud database.
        /// </summary>
        long RemoteDBId { get; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the short description.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; set; }

        /// <summary>
        /// Gets or sets the long description.
        /// </summary>
        /// <value>The long description.</value>
        string LongDescription { get; set; }

        /// <summary>
        /// Gets or sets the logo URL located locally.
        /// </summary>
        /// <value>The logo URL.</value>
        string LogoUrl { get; set; }

        /// <summary>
        /// Gets or sets the logo URL located remotely.
        /// </summary>
        /// <value>The logo URL.</value>
        string LogoUrlRemote { get; set; }

        /// <summary>
        /// Gets or sets the modified date.
        /// </summary>
        /// <value>The modified date.</value>
        DateTime ModifiedDate { get; set; }
    }
}
