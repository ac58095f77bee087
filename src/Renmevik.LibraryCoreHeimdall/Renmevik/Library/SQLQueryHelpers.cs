using System; 
using System.Collections.Generic; 
using System.Text; 
#if ANDROID
#endif


using System.Data;
using System.Linq;

namespace Renmevik.Library
{
    public static class SQLQueryHelpers
    {
        public static void AddValueParam(IDbCommand cmd, string name, object value)
        {
            var param = cmd.CreateParameter(); 
            if(value == null)
                param.Value = DBNull.Value; 
            else
            {
                if(value.GetType() == typeof(DateTime))
                    param.DbType = DbType.DateTime; 
                else if (value.GetType() == typeof(int))
                    param.DbType = DbType.Int32; 
                else if (value.GetType() == typeof(Int64))
                    param.DbType = DbType.Int64; 
                else if (value.GetType() == typeof(string))
                    param.DbType = DbType.String; 
                else if (value.GetType() == typeof(bool))
                    param.DbType = DbType.Boolean; 
                else if (value.GetType() == typeof(Guid))
                    param.DbType = DbType.Guid; 
                else
                    throw new ArgumentException(string.Format("type {0} is not supported in AddValueParam", value.GetType().ToString())); 
                param.Value = value; 
            }
            param.Direction = ParameterDirection.Input; 
            param.ParameterName = name; 
            cmd.Parameters.Add(param); 
        }

        public static void ReplaceNullParameters(IDbCommand cmd)
        {
            foreach (IDbDataParameter p in cmd.Parameters)
            {
                if(p.Value == null)
                    p.Value = DBNull.Value; 
            }
        }

        public static DateTimeOffset ReadDateTimeOffsetFromReader(IDataReader rdr, int columnNbr)
        {
            if (rdr.IsDBNull(columnNbr))
                return DateTimeOffset.MinValue;
            string s = rdr.GetString(columnNbr);
            if (string.IsNullOrEmpty(s))
                return DateTimeOffset.MinValue; 

            if (s[s.Length - 1] != 'Z')
            {
                //- sqlite format; YYYY-MM-DD HH:MM:SS[.FFF]
                string s2 = s.Replace(' ', 'T');
                int len = 7 - s2.Length + s2.IndexOf('.') + 1;
                if (len < 0)
                    s = s2 + ".0000000Z";
                else if (len == 0)
                    s = s2 + 'Z';
                else
                    s = s2 + new string('0', len) + 'Z';
            }
            DateTimeOffset d;
            DateTimeOffset.TryParseExact(s, "o", null, System.Globalization.DateTimeStyles.RoundtripKind, out d);
            return d;
        }

        public static List<T> ExecuteReader<T>(this IDbCommand cmd, Func<IDataReader, T> elementCreator)
        {
            List<T> list = null;
            using(var rdr = cmd.ExecuteReader())
            {
                while (rdr.Read())
                {
                    T value = elementCreator(rdr);
                    if (value != null)
                    {
                        if (list == null)
                            list = new List<T>();
                        list.Add(value);
                    }
                }
            }
            return list;
        }

        public static string BuildQueryWithIdListIn<T>(string startQueryPart, IEnumerable<T> idList, string endQueryPart)
        {
            var queryBuilder = new StringBuilder(startQueryPart);
            bool first = true; 
            foreach(var id in idList)
            {
                if (first == false)
                    queryBuilder.Append(','); 
                queryBuilder.Append(id); 
                first = false; 
            }
            queryBuilder.Append(endQueryPart); 
            return queryBuilder.ToString(); 
        }

    }
}
