/*
 * Rebuilds the shared SQLite test database and opens the business object on it, so that each test
 * starts from the same rows. Reset deletes the file and recreates it from the schema, seed and
 * data scripts plus the test's own SQL. Rows builds that extra SQL, and Model then opens its own
 * connection, inside a transaction, to the new file. Every test uses the one file at the same
 * path, which is why the assembly turns off parallel test runs.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlelin.Tests
{
    /// <summary>A fresh database from the shipped schema, seed and stand-in data, plus a test's own rows.</summary>
    public static class TestDb
    {
        public static void Reset(string cSQL = "")
        {
            string cBase = AppDomain.CurrentDomain.BaseDirectory;
            string cPath = Path.Combine(cBase, ZZGeneral.DbName());
            // The -wal and -shm files are deleted as well, so that no journal from an earlier run
            // is carried over into the new file. File.Delete does not throw when a file is
            // missing.
            foreach (string f in new[] { cPath, cPath + "-wal", cPath + "-shm" }) File.Delete(f);
            using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + cPath + ";Journal Mode=WAL"))
            {
                objConnection.Open();
                SqliteCommand objCommand = objConnection.CreateCommand();
                // The four scripts are joined into one command text, so cSQL runs after the seed
                // rows and can refer to them or change them.
                objCommand.CommandText = File.ReadAllText(Path.Combine(cBase, "schema.sql")) + File.ReadAllText(Path.Combine(cBase, "seed.sql"))
                    + File.ReadAllText(Path.Combine(cBase, "data.sql")) + cSQL;
                objCommand.ExecuteNonQuery();
            }
        }

        /// <summary>Document types A1..An named N1..Nn, company C01, prefix SO.</summary>
        public static string Rows(int n, string cSecurity = "")
        {
            string outrns = "";
            for (int i = 1; i <= n; i++)
            {
                // For example, Rows(2) gives codes A1 and A2, named N1 and N2. cSecurity is put
                // inside the quotes exactly as given.
                outrns += string.Format("INSERT INTO ZUODTPTM (ODTP_CODE, ODTP_CLASS_CODE, ODTP_NAME01, COMP_CODE, PREFIX_CODE, ZSECURITY_CODE1) VALUES ('A{0}', 'SO', 'N{0}', 'C01', 'SO', '{1}');", i, cSecurity);
            }
            return outrns;
        }

        /// <summary>The business object as the page action sets it up.</summary>
        public static UID02101AM Model(string cLOGON_ID = "ADMIN")
        {
            StreamContext Trans = new StreamContext(ZZGeneral.DbName());
            // Setting Writeable opens a transaction on this connection. Writes made through Trans
            // are therefore visible to later reads through the same Trans.
            Trans.Writeable = true;
            UID02101AM objModel = new UID02101AM();
            objModel.Trans = Trans;
            objModel.ZZLiveBlock = "LIVE-ADMIN";
            objModel.ZZLOGON_ID = cLOGON_ID;
            objModel.Initialize();
            return objModel;
        }
    }
}
