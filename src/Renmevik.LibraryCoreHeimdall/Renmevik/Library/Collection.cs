/*
 * Represents a collection stored in a local database. It keeps a local row id and an account id
 * alongside the server-side fields it inherits from CollectionFullSynchData, and it redeclares
 * several of those fields so that every write raises PropertyChanged. GetFromLocalId reads one row
 * by local id and builds an instance through CreateFromDbReader. That reader uses the public
 * setters, so name validation and change notifications also run while loading. Update writes the
 * current values back to the same row and needs a nonzero Id.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Renmevik.Library.Base;
using Renmevik.LibraryCore.WebServices;
using Renmevik.Library.Data;


namespace Renmevik.Library
{
    internal class Collection : CollectionFullSynchData, ICollection, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Local row key; it stays 0 until a row has been loaded or assigned, and Update refuses to
        /// run while it is 0.
        /// </summary>
        int m_dbId;
        int m_cbsAccountId;

        string m_logoUrl;

        #endregion

        #region Properties

        /// <summary>
        /// Local database id, distinct from the inherited Id, which holds the server id and is
        /// exposed as RemoteDBId.
        /// </summary>
        public int Id
        {
            get { return m_dbId; }
            internal set { m_dbId = value; }
        }

        public int CBSAccountId
        {
            get { return m_cbsAccountId; }
            internal set { m_cbsAccountId = value; }
        }

        /// <summary>
        /// Id of the Collection on Collection Server
        /// </summary>
        public long RemoteDBId
        {
            get { return base.Id; }
            internal set { base.Id = value; }
        }

        public new string Name
        {
            get { return base.Name; }
            set
            {
                // A null or empty name, or one longer than 50 characters, throws before anything
                // is stored, so the old name stays in place.
                if (!IsCollectionNameSyntaxCorrect(value))
                    throw new ArgumentException("input string syntax is invalid for a collection name");

                base.Name = value;
                NotifyPropertyChanged("Name");
            }
        }

        public new string Description
        {
            get { return base.Description; }
            set
            {
                base.Description = value;
                NotifyPropertyChanged("Description");
            }
        }

        public new string LongDescription
        {
            get { return base.LongDescription; }
            set
            {
                base.LongDescription = value;
                NotifyPropertyChanged("LongDescription");
            }
        }

        /// <summary>
        /// Kept in this class's own field, separate from the inherited LogoUrl that LogoUrlRemote
        /// exposes; both values are written to their own columns by Update.
        /// </summary>
        public string LogoUrl
        {
            get { return m_logoUrl; }
            set
            {
                m_logoUrl = value;
                NotifyPropertyChanged("LogoUrl");
            }
        }

        /// <summary>
        /// Gets or sets the remote Logo URL.
        /// Only used if synchronization is ongoing to store the URL coming from the remote server
        /// </summary>
        /// <value>The logo URL remote.</value>
        public string LogoUrlRemote
        {
            get { return base.LogoUrl; }
            set
            {
                base.LogoUrl = value;
                NotifyPropertyChanged("LogoUrlRemote");
            }
        }

        public new DateTime ModifiedDate
        {
            get { return base.ModifiedDate; }
            set
            {
                base.ModifiedDate = value;
                NotifyPropertyChanged("ModifiedDate");
            }
        }

        #endregion


        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        void NotifyPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot turn the invocation into a null call.
            PropertyChangedEventHandler evHandler = PropertyChanged;
            if (evHandler != null)
                evHandler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Returns null when no row has that local id; only the first row is read.
        /// </summary>
        internal static Collection GetFromLocalId(IDatabaseConnection connection, int dbId)
        {
            using (IDbCommand queryCmd = CreateGetFromIdCmd(connection.Connection, dbId))
            {
                using (IDataReader reader = queryCmd.ExecuteReader(CommandBehavior.SingleRow))
                {
                    if (reader.Read())
                        return CreateFromDbReader(reader, dbId);

                    return null;
                }
            }
        }

        internal void Update(IDatabaseConnection connection)
        {
            // Only an existing row can be updated here; this method issues no insert.
            if (Id == 0)
                throw new LibraryCoreException(LibraryServerError.ErrorCodes.ERR_INTERNAL_ERROR, "call to Collection.Update while collection id = 0 (has not been saved previously)");

            using (IDbCommand updateCmd = CreateUpdateCmd(connection.Connection, this))
            {
                updateCmd.ExecuteNonQuery();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Determines whether the specified collection name is syntax correct.
        /// This does not test the uniqueness of the name (should as well be unique!)
        /// </summary>
        /// <returns><c>true</c> if the specified collection name is syntax correct; otherwise, <c>false</c>.</returns>
        /// <param name="collectionName">Collection Name</param>
        static bool IsCollectionNameSyntaxCorrect(string collectionName)
        {
            if (String.IsNullOrEmpty(collectionName))
                return false;
            // A dot does not match a line break, so a name such as "a" + newline + "b" fails even
            // though it is short.
            Regex r = new Regex("^.{1,50}$");
            return r.IsMatch(collectionName);
        }

        static IDbCommand CreateGetFromIdCmd(IDbConnection connection, int collid)
        {
            IDbCommand queryCmd = connection.CreateCommand();
            // The column order is load-bearing: CreateFromDbReader reads these columns by position
            // 0 to 7.
            queryCmd.CommandText =
@"
select CBSId, CBSAccountId, Description, LongDescription, ModifiedDate, LogoUrl, LogoURLRemote, Name
from Collection
where id = @CollId
";
            SQLQueryHelpers.AddValueParam(queryCmd, "@CollId", collid);

            return queryCmd;
        }

        static IDbCommand CreateUpdateCmd(IDbConnection connection, Collection data)
        {
            IDbCommand updateCmd = connection.CreateCommand();
            updateCmd.CommandText =
@"
update Collection
set Name = @Name, Name_NA = @Name_NA,
    Description = @Description, Description_NA = @Description_NA,
    LongDescription = @LongDescription, LongDescription_NA = @LongDescription_NA,
    ModifiedDate = @ModifiedDate,
    LogoUrl = @LogoUrl, LogoUrlRemote = @LogoUrlRemote
where id = @CollId
";
            SQLQueryHelpers.AddValueParam(updateCmd, "@Name", data.Name);
            // Each _NA column receives the diacritics-stripped form of its text column, so both
            // must be rewritten together.
            SQLQueryHelpers.AddValueParam(updateCmd, "@Name_NA", Keyword.RemoveDiacritics(data.Name));
            // A null or empty description is stored as an empty string in both the plain and the
            // _NA column, never as null.
            SQLQueryHelpers.AddValueParam(updateCmd, "@Description", String.IsNullOrEmpty(data.Description) ? String.Empty : data.Description);
            SQLQueryHelpers.AddValueParam(updateCmd, "@Description_NA", String.IsNullOrEmpty(data.Description) ? String.Empty : Keyword.RemoveDiacritics(data.Description));
            SQLQueryHelpers.AddValueParam(updateCmd, "@LongDescription", String.IsNullOrEmpty(data.LongDescription) ? String.Empty : data.LongDescription);
            SQLQueryHelpers.AddValueParam(updateCmd, "@LongDescription_NA", String.IsNullOrEmpty(data.LongDescription) ? String.Empty : Keyword.RemoveDiacritics(data.LongDescription));
            // SpecifyKind relabels the value as UTC without shifting it, so a time of 14:30 is
            // written as 14:30 with a Z suffix in the round-trip ISO 8601 format, whatever its
            // original kind.
            SQLQueryHelpers.AddValueParam(updateCmd, "@ModifiedDate", DateTime.SpecifyKind(data.ModifiedDate, DateTimeKind.Utc).ToString("o"));
            SQLQueryHelpers.AddValueParam(updateCmd, "@LogoUrl", data.LogoUrl);
            SQLQueryHelpers.AddValueParam(updateCmd, "@LogoUrlRemote", data.LogoUrlRemote);
            SQLQueryHelpers.AddValueParam(updateCmd, "@CollId", data.Id);

            return updateCmd;
        }

        static Collection CreateFromDbReader(IDataReader rdr, int collId)
        {
            Collection data = new Collection();

            data.Id = collId;
            // A null CBSId becomes 0, the value RemoteDBId holds for a collection with no server
            // id.
            data.RemoteDBId = rdr.IsDBNull(0) ? 0 : rdr.GetInt64(0);
            // The account id and name are read without null checks, so a null in either column
            // throws here.
            data.CBSAccountId = rdr.GetInt32(1);
            data.Description = rdr.IsDBNull(2) ? null : rdr.GetString(2);
            data.LongDescription = rdr.IsDBNull(3) ? null : rdr.GetString(3);
            // Taking .DateTime discards the offset read from the column, keeping only the clock
            // time.
            data.ModifiedDate = SQLQueryHelpers.ReadDateTimeOffsetFromReader(rdr, 4).DateTime;
            data.LogoUrl = rdr.IsDBNull(5) ? null : rdr.GetString(5);
            data.LogoUrlRemote = rdr.IsDBNull(6) ? null : rdr.GetString(6);
            // Name is assigned through the validating setter, so a stored name that is empty or
            // over 50 characters makes loading throw an ArgumentException.
            data.Name = rdr.GetString(7);

            return data;
        }

        #endregion

    }
}
