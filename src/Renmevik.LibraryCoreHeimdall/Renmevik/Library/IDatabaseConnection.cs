using System.Data;

namespace Renmevik.Library
{
    /// <summary>
    /// An open-and-close wrapper around one database connection (see DatabaseConnection).
    /// </summary>
    internal interface IDatabaseConnection
    {
        IDbConnection Connection { get; }

        void OpenConnection();

        void CloseConnection();

        /// <summary>
        /// The id of the last row inserted through this connection.
        /// </summary>
        int GetLastInsertedId();
    }
}
