// Stand-in for the data-access library Dot.StreamObject (replacement written for this project):
// the SQLite connection code, handing on to Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace Dot.StreamObject.Data.Adapter
{
    public static class SqliteAdapter
    {
        /// <summary>Opens the SQLite file; a relative path is taken from the application's base directory.</summary>
        public static SqliteConnection Open(string DbName)
        {
            string cPath = Path.IsPathRooted(DbName) ? DbName : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DbName);
            SqliteConnection objConnection = new SqliteConnection("Data Source=" + cPath + ";FailIfMissing=True;Journal Mode=WAL");
            objConnection.Open();
            return objConnection;
        }

        /// <summary>Quotes a column or table name, "TABLE.COLUMN" as "TABLE"."COLUMN".</summary>
        public static string Quote(string cName)
        {
            string outrns = "";
            foreach (string s in cName.Split('.'))
            {
                if (outrns != "") outrns += ".";
                outrns += "\"" + s.Replace("\"", "\"\"") + "\"";
            }
            return outrns;
        }

        public static SqliteCommand Command(StreamContext Trans, string cSQL, IDictionary<string, object> objValues)
        {
            SqliteCommand objCommand = Trans.Connection.CreateCommand();
            objCommand.Transaction = Trans.Transaction;
            objCommand.CommandText = cSQL;
            foreach (KeyValuePair<string, object> kv in objValues)
            {
                objCommand.Parameters.AddWithValue(kv.Key, ToDb(kv.Value));
            }
            return objCommand;
        }

        /// <summary>DateTime goes in as text; MinValue as null.</summary>
        public static object ToDb(object Value)
        {
            if (Value is DateTime)
            {
                DateTime d = (DateTime)Value;
                return d == DateTime.MinValue ? (object)DBNull.Value : d.ToString("yyyy-MM-dd HH:mm:ss");
            }
            return Value ?? DBNull.Value;
        }

        public static object FromDb(object Value, Type objType)
        {
            // Convert.ToString gives "" for null and DBNull alike.
            string cValue = Convert.ToString(Value);
            if (objType == typeof(DateTime))
            {
                if (Value is DateTime) return Value;
                return cValue == "" ? DateTime.MinValue : DateTime.Parse(cValue);
            }
            if (objType == typeof(int))
            {
                return cValue == "" ? 0 : Convert.ToInt32(Value);
            }
            return cValue;
        }
    }
}
