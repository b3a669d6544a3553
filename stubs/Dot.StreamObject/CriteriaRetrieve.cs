// Stand-in for the data-access library Dot.StreamObject (replacement written for this project):
// the criteria of a retrieve and its condition tree, turned into SQL with values as parameters.
using System;
using System.Collections.Generic;
using Dot.StreamObject.Data.Adapter;

namespace Dot.StreamObject
{
    public class CriteriaRetrieve
    {
        internal Type EntityType;
        internal Condition Root = null;
        internal List<string> Orders = new List<string>();

        public CriteriaRetrieve(Type objType)
        {
            EntityType = objType;
        }

        private int _Top = 0;
        /// <summary>Most rows to read; 0 reads all.</summary>
        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }

        /// <summary>The root condition.</summary>
        public Condition NewCondition()
        {
            if (Root == null) Root = new Condition();
            return Root;
        }

        public void OrderBy(string cColumn, bool blnAsc)
        {
            Orders.Add(SqliteAdapter.Quote(cColumn) + (blnAsc ? " ASC" : " DESC"));
        }
    }

    /// <summary>
    /// Terms of one condition are AND-ed; its nested groups are OR-ed together and AND-ed with the terms.
    /// </summary>
    public class Condition
    {
        private List<string> _Columns = new List<string>();
        private List<string> _Terms = new List<string>();
        private List<object> _Values = new List<object>();
        private List<Condition> _Groups = new List<Condition>();

        public void Equals(string cColumn, object Value)
        {
            Term(cColumn, " = {0}", Value);
        }

        public void GreaterThan(string cColumn, object Value)
        {
            Term(cColumn, " > {0}", Value);
        }

        public void LessThan(string cColumn, object Value)
        {
            Term(cColumn, " < {0}", Value);
        }

        /// <summary>The column contains the text; an empty column name adds nothing.</summary>
        public void Expression(string cColumn, string cText)
        {
            if (string.IsNullOrEmpty(cColumn)) return;
            Term(cColumn, " LIKE '%' || {0} || '%'", cText);
        }

        public Condition NewCondition()
        {
            Condition objCondition = new Condition();
            _Groups.Add(objCondition);
            return objCondition;
        }

        private void Term(string cColumn, string cFormat, object Value)
        {
            _Columns.Add(SqliteAdapter.Quote(cColumn));
            _Terms.Add(cFormat);
            _Values.Add(Value);
        }

        /// <summary>The SQL of this condition ("" when empty); its values go into objValues as @pN.</summary>
        internal string ToSql(Dictionary<string, object> objValues)
        {
            List<string> objAnd = new List<string>();
            for (int i = 0; i < _Terms.Count; i++)
            {
                string cName = "@p" + objValues.Count;
                objValues[cName] = _Values[i];
                objAnd.Add(_Columns[i] + string.Format(_Terms[i], cName));
            }
            List<string> objOr = new List<string>();
            foreach (Condition objGroup in _Groups)
            {
                string cGroup = objGroup.ToSql(objValues);
                if (cGroup != "") objOr.Add(cGroup);
            }
            if (objOr.Count > 0) objAnd.Add("(" + string.Join(" OR ", objOr) + ")");
            return objAnd.Count == 0 ? "" : "(" + string.Join(" AND ", objAnd) + ")";
        }
    }
}
