// Stand-in for the data-access library Dot.StreamObject (replacement written for this project):
// reads the rows of a statement, binding the values that were handed to its StreamContext.
using System;
using Mono.Data.Sqlite;
using Dot.StreamObject.Data.Adapter;

namespace Dot.StreamObject.Data
{
    public class QueryRows
    {
        private StreamContext Trans;
        private SqliteDataReader objReader = null;
        private int iRows = 0;

        public QueryRows(StreamContext objTrans)
        {
            Trans = objTrans;
        }

        private string _CommandText = "";
        public string CommandText
        {
            get { return _CommandText; }
            set { _CommandText = value; }
        }

        private int _Top = 0;
        /// <summary>Most rows to read; 0 reads all.</summary>
        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }

        private bool _EOF = true;
        public bool EOF
        {
            get { return _EOF; }
        }

        private string[] _Columns = new string[0];
        /// <summary>The names of the columns that Open read.</summary>
        public string[] Columns
        {
            get { return _Columns; }
        }

        public void Open()
        {
            objReader = SqliteAdapter.Command(Trans, CommandText, Trans.Parameters).ExecuteReader();
            _Columns = new string[objReader.FieldCount];
            for (int i = 0; i < _Columns.Length; i++) _Columns[i] = objReader.GetName(i);
            iRows = 0;
            _EOF = !objReader.Read();
        }

        /// <summary>The value of a column of the current row; null as "".</summary>
        public object this[int iColumn]
        {
            get { return objReader.IsDBNull(iColumn) ? "" : objReader.GetValue(iColumn); }
        }

        public void MoveNext()
        {
            iRows++;
            _EOF = (Top > 0 && iRows >= Top) || !objReader.Read();
        }

        public void Close()
        {
            if (objReader != null) objReader.Close();
            _EOF = true;
        }
    }
}
