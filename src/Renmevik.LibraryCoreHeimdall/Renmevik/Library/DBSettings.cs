using System; 
using System.Data;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;

namespace Renmevik.Library
{
    /// <summary>
    /// Internal class that reads settings from the settings table of the database.
    /// </summary>
	internal class DBSettings
	{
		private static readonly char[] VersionSeparator = { '.' };

        /// <summary>
        /// Attribute indicating the resolved version of the database.
        /// </summary>
		public int Version { get; private set; }

		public void Create(IDbConnection connection)
		{
			// Zero is the "no usable version" result. The caller treats it as a database that has
			// to be created.
			Version = 0;

			string value;
			using (IDbCommand cmd = CreateGetSettingsCmd(connection, VersionName))
			{
				// The cast assumes Value is stored as text, and only the first matching row is
				// read. With no Version row, ExecuteScalar gives null, so Version stays 0.
				value = (string)cmd.ExecuteScalar(); // this function does not handle multiple settings (!)
			}

			if(string.IsNullOrEmpty(value))
				return;

			var split = value.Split(VersionSeparator);
			int versionNumber = 0;
			int v = 0;
			for (int i = 0; i < split.Length; i++)
			{
				v = 0;
				int.TryParse(split[i], out v);
				// Each dot-separated part becomes three decimal digits: "5.2" gives 5*1000+2 =
				// 5002, and "5.2.1" gives 5002001. A part that does not parse counts as 0, so
				// "5.x" gives 5000. A part of 1000 or more spills into the part before it.
				versionNumber = versionNumber * 1000 + v; 
			}
			Version = versionNumber;
		}
        /// <summary>
        /// Static method to check that the version read in the db is compatible with the current version currently developped.
        /// </summary>
        /// <param name="readDBVersion">the version read in the database.</param>
        /// <param name="versionNbr">the current database version number.</param>
        /// <returns>true is the version number read in the database is compatible with the current version number.</returns>
		public static bool IsVersionNbrCompatibleWithCurrent(int readDBVersion, int versionNbr)
		{
			// Only an exact match counts as compatible, so any other number, including a newer
			// one, leads the caller to attempt an update.
			return readDBVersion == versionNbr;
		}

        /// <summary>
        /// Retrieve a setting from the database for a given name.
        /// </summary>
        /// <param name="name">the name of the settings that must be read.</param>
        /// <param name="connection">the database connection to use.</param>
        /// <returns>the value of the setting, if the value does not exist, null is returned.</returns>
		public static string GetValue(string name, IDbConnection connection)
		{
			// A null or empty name is rejected before any query is built.
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException("name argument cannot be null or empty");

		    using (IDbCommand cmd = CreateGetSettingsCmd(connection, name))
		    {
		        var value = cmd.ExecuteScalar(); // this function does not handle multiple settings (!)
		        // A missing row gives null and a stored SQL NULL gives DBNull. Both are reported
		        // as null.
		        if(value == null || DBNull.Value.Equals(value))
                    return null; 
				return (string)value; 
		    }
		}

        /// <summary>
        /// Update a database setting value for a given name .
        /// </summary>
        /// <param name="name">the name of the setting to update.</param>
        /// <param name="value">the new value for the setting.</param>
        /// <param name="connection">the database connection to use.</param>
        public static void UpdateValue(string name, string value, IDbConnection connection)
        {
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException("name argument cannot be null or empty");

			using (IDbCommand cmd = connection.CreateCommand())
			{
				// A name with no existing row is left untouched, because this statement only
				// updates and never inserts.
				cmd.CommandText = "update Settings set value = @value where Name = @Name;";
				SQLQueryHelpers.AddValueParam(cmd, "@Name", name);
				SQLQueryHelpers.AddValueParam(cmd, "@value", value);

				cmd.ExecuteNonQuery();
			}
		}

        /// <summary>
        /// Static factory for building the command to read a setting value from the database.<br/>
        /// Note : Only one line is expected to be read in the settings for the moment. 
        /// </summary>
        /// <param name="connection">the database connection to use.</param>
        /// <param name="settingName">the name of the setting that we want to read.</param>
        /// <returns></returns>
		private static IDbCommand CreateGetSettingsCmd(IDbConnection connection, string settingName)
		{
			IDbCommand cmd = connection.CreateCommand();
			cmd.CommandText = SQLStatement;

			IDbDataParameter param = cmd.CreateParameter();
			param.ParameterName = "@Name";
			param.DbType = DbType.String;
			param.Value = settingName;
			param.Direction = ParameterDirection.Input;

			cmd.Parameters.Add(param);

			return cmd;
		}

		private const string VersionName = "Version";

		private const string SQLStatement = "SELECT Value FROM Settings WHERE (Name = @Name);";
	}
}
