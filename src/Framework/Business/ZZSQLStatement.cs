using System.Collections.Generic;
using Dot.StreamObject;
using Dot.StreamObject.Data.Adapter;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// A named query of table ZZUSQL (one row a column: table, column, ordinal).
    /// </summary>
    public class ZZSQLStatement : BLogic
    {
        private string _UID_CODE = "";
        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }
        private int _Restrict = 0;
        /// <summary>Most rows the query gives; 0 gives all.</summary>
        public int Restrict
        {
            get { return _Restrict; }
            set { _Restrict = value; }
        }
        private ZZQLite _oZZQLite = null;
        public ZZQLite oZZQLite
        {
            get { return _oZZQLite; }
        }

        public void Process(string cUSQL_CODE)
        {
            _oZZQLite = new ZZQLite();
            _oZZQLite.Trans = Trans;
            _oZZQLite.Restrict = Restrict;
            foreach (VContexts objRow in ZZGeneral.XRows(Trans, "SELECT TABLE_NAME, COLUMN_NAME FROM ZZUSQL WHERE USQL_CODE = @p0 ORDER BY ORDINAL", cUSQL_CODE))
            {
                AttributeMapping CM = new AttributeMapping();
                CM.TableName = objRow.getValue("TABLE_NAME");
                CM.ColumnName = objRow.getValue("COLUMN_NAME");
                CM.Name = CM.ColumnName;
                _oZZQLite.AttributeMappings.Add(CM);
            }
        }
    }

    /// <summary>
    /// Builds the SELECT of a ZZUSQL query with its filters; the values go to Trans as parameters.
    /// </summary>
    public class ZZQLite : BLogic
    {
        private List<string> _Where = new List<string>();
        private Dictionary<string, object> _Values = new Dictionary<string, object>();

        private List<AttributeMapping> _AttributeMappings = new List<AttributeMapping>();
        public List<AttributeMapping> AttributeMappings
        {
            get { return _AttributeMappings; }
        }
        private int _Restrict = 0;
        public int Restrict
        {
            get { return _Restrict; }
            set { _Restrict = value; }
        }
        private string _SQLStatement = "";
        public string SQLStatement
        {
            get { return _SQLStatement; }
        }

        /// <summary>
        /// Kind "ZZLOOKUP_ANY_COLUMN": any column of the ';' list contains the value; else the one
        /// column contains it. Nothing when the columns or the value are empty.
        /// </summary>
        public void AddXWhereClause(string cKind, string cColumns, string cValue)
        {
            if (Util.Util.IsNullOrEmpty(cColumns) || Util.Util.IsNullOrEmpty(cValue)) return;
            string cName = "@w" + _Values.Count;
            _Values[cName] = cValue;
            List<string> objOr = new List<string>();
            foreach (string s in cKind == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new string[] { cColumns })
            {
                if (s != "") objOr.Add(SqliteAdapter.Quote(s) + " LIKE '%' || " + cName + " || '%'");
            }
            _Where.Add("(" + string.Join(" OR ", objOr) + ")");
        }

        public void Make()
        {
            List<string> objColumns = new List<string>();
            List<string> objTables = new List<string>();
            foreach (AttributeMapping CM in _AttributeMappings)
            {
                objColumns.Add(SqliteAdapter.Quote(CM.TableName + "." + CM.ColumnName));
                if (!objTables.Contains(SqliteAdapter.Quote(CM.TableName))) objTables.Add(SqliteAdapter.Quote(CM.TableName));
            }
            _SQLStatement = "SELECT " + string.Join(", ", objColumns) + " FROM " + string.Join(", ", objTables);
            if (_Where.Count > 0) _SQLStatement += " WHERE " + string.Join(" AND ", _Where);
            _SQLStatement += " ORDER BY 1";
            if (Restrict > 0) _SQLStatement += " LIMIT " + Restrict;
            Trans.Parameters = _Values;
        }
    }

    /// <summary>
    /// Column facts of a table; PK_COLUMN_BIT tells whether the column is in its primary key.
    /// </summary>
    public class ZZCOLUMN : BLogic
    {
        private bool _PK_COLUMN_BIT = false;
        public bool PK_COLUMN_BIT
        {
            get { return _PK_COLUMN_BIT; }
        }

        public void getDefault(string cTABLE_NAME, string cCOLUMN_NAME)
        {
            _PK_COLUMN_BIT = ZZGeneral.XRows(Trans, "SELECT 1 FROM pragma_table_info(@p0) WHERE name = @p1 AND pk > 0", cTABLE_NAME, cCOLUMN_NAME).Count > 0;
        }
    }
}
