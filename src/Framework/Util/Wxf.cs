/*
 * Collects a result set in memory. XDeclareStart empties it and XDeclare adds each column; then
 * each row is begun by AddNew, filled through the indexer and PK_DATA, and appended to Rows by
 * Update. The indexer, PK_DATA and Update all act on the row AddNew last made.
 */
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// A result set: the declared columns, then rows by column name, each with its PK_DATA.
    /// </summary>
    public class Wxf
    {
        /// <summary>
        /// Null until the first AddNew, so the indexer, PK_DATA and Update fail before it.
        /// </summary>
        private Dictionary<string, object> _Row = null;

        private List<AttributeMapping> _Columns = new List<AttributeMapping>();
        public List<AttributeMapping> Columns
        {
            get { return _Columns; }
        }
        private List<Dictionary<string, object>> _Rows = new List<Dictionary<string, object>>();
        public List<Dictionary<string, object>> Rows
        {
            get { return _Rows; }
        }

        public void XDeclareStart()
        {
            _Columns.Clear();
            _Rows.Clear();
        }

        public void XDeclare(AttributeMapping CM)
        {
            _Columns.Add(CM);
        }

        public void XDeclareFinal()
        {
        }

        public void AddNew()
        {
            _Row = new Dictionary<string, object>();
            // Seeding PK_DATA with "" lets its getter work on rows that never set a key.
            _Row["PK_DATA"] = "";
        }

        public object this[string cName]
        {
            get { return _Row[cName]; }
            set { _Row[cName] = value; }
        }

        /// <summary>The key of the current row, as "|"-joined base64 "COLUMN=value" pieces.</summary>
        public string PK_DATA
        {
            get { return (string)_Row["PK_DATA"]; }
            set { _Row["PK_DATA"] = value; }
        }

        public void Update()
        {
            // Adds the dictionary itself, so writes made before the next AddNew also change the
            // stored row.
            _Rows.Add(_Row);
        }
    }
}
