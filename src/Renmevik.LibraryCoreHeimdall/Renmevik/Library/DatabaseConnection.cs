/*
 * Wraps one IDbConnection so callers can open or close it without checking its state first, and
 * can read the id of the last inserted row. Both open and close look at the current
 * ConnectionState and do nothing when the connection is already in the target state.
 * GetLastInsertedId needs an open connection and runs a SQL statement held by
 * LocalDatabaseManagement.
 */
using System;
using System.Data;
using System.Data.Common;


namespace Renmevik.Library
{
    internal class DatabaseConnection : IDatabaseConnection
    {
        private IDbConnection m_connection;

        public DatabaseConnection(IDbConnection connection)
        {
            m_connection = connection;
        }

        
        public IDbConnection Connection
        {
            get { return m_connection; }
        }

        public void OpenConnection()
        {
            if (m_connection.State == ConnectionState.Open)
                return;

            // A broken connection is closed first, so the Open call below reopens it.
            if (m_connection.State == ConnectionState.Broken)
                m_connection.Close();

            m_connection.Open();
        }

        public void CloseConnection()
        {
            if (m_connection.State == ConnectionState.Closed)
                return;

            // States such as Connecting, Executing or Fetching get no Close call, so the
            // connection is left as it is.
            if (m_connection.State == ConnectionState.Open || 
                m_connection.State == ConnectionState.Broken)
                m_connection.Close();
        }

        public int GetLastInsertedId()
        {
            if (m_connection.State != ConnectionState.Open)
                throw new InvalidOperationException("DB connection is closed - DatabaseConnectionManager.GetLastInsertedId");

            using (IDbCommand cmd = m_connection.CreateCommand())
            {
                cmd.CommandText = LocalDatabaseManagement.LAST_INSERTED_ID_SQL_STATEMENT;
                // The scalar is unboxed as Int64 first, because unboxing a boxed long straight to
                // int throws InvalidCastException.
                Int64 result = (Int64)cmd.ExecuteScalar();
                return (int)result;
            }
        }
    }
}
