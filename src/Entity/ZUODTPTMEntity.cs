/*
 * Holds one row of ZUODTPTM, with each property backed by a private field and tagged by
 * AttributeMapping with the table and the column of the same name. Every field starts with a value
 * ("" for text, DateTime.MinValue for dates, 0 for the right), so a new entity reads no nulls
 * until something sets it. COMP_CODE and PREFIX_CODE carry the column names that are the keys of
 * ZNCOMPTMEntity and ZUPREFXMEntity. ZSECURITY_CODE1 to ZSECURITY_CODE6 are the names
 * ZZDataPermission filters rows on.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>
    /// Row of table ZUODTPTM, the order/document types, with its audit and security columns.
    /// </summary>
    public class ZUODTPTMEntity : EntityObject
    {
        /// <summary>
        /// Like every string field here, this starts as "", so a getter returns "" rather than null
        /// until a value is set.
        /// </summary>
        private string _ODTP_CODE = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ODTP_CODE")]
        public string ODTP_CODE
        {
            get { return _ODTP_CODE; }
            set { _ODTP_CODE = value; }
        }

        private string _ODTP_CLASS_CODE = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ODTP_CLASS_CODE")]
        public string ODTP_CLASS_CODE
        {
            get { return _ODTP_CLASS_CODE; }
            set { _ODTP_CLASS_CODE = value; }
        }

        private string _ODTP_NAME01 = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ODTP_NAME01")]
        public string ODTP_NAME01
        {
            get { return _ODTP_NAME01; }
            set { _ODTP_NAME01 = value; }
        }

        /// <summary>
        /// The column name is the same as the key of ZNCOMPTMEntity, which links the type to a
        /// company row.
        /// </summary>
        private string _COMP_CODE = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "COMP_CODE")]
        public string COMP_CODE
        {
            get { return _COMP_CODE; }
            set { _COMP_CODE = value; }
        }

        /// <summary>
        /// The column name is the same as the key of ZUPREFXMEntity, the table of document number
        /// prefixes.
        /// </summary>
        private string _PREFIX_CODE = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "PREFIX_CODE")]
        public string PREFIX_CODE
        {
            get { return _PREFIX_CODE; }
            set { _PREFIX_CODE = value; }
        }

        /// <summary>
        /// DateTime is a value type and can't be null, so DateTime.MinValue is the starting value
        /// until the row's add date is set.
        /// </summary>
        private DateTime _ZADD_DATE = DateTime.MinValue;
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE
        {
            get { return _ZADD_DATE; }
            set { _ZADD_DATE = value; }
        }

        private string _ZADD_USER = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ZADD_USER")]
        public string ZADD_USER
        {
            get { return _ZADD_USER; }
            set { _ZADD_USER = value; }
        }

        /// <summary>
        /// Same rule as ZADD_DATE: DateTime.MinValue until the change date is set.
        /// </summary>
        private DateTime _ZCHG_DATE = DateTime.MinValue;
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE
        {
            get { return _ZCHG_DATE; }
            set { _ZCHG_DATE = value; }
        }

        private string _ZCHG_USER = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER
        {
            get { return _ZCHG_USER; }
            set { _ZCHG_USER = value; }
        }

        /// <summary>
        /// ZZDataPermission.SecurityCondition builds the names "ZSECURITY_CODE" + i for i from 1 to
        /// 6. It adds an equality on each one whose SECURITY_CODEi is not empty for the user. For
        /// example, a user whose SECURITY_CODE2 is "A" limits rows to ZSECURITY_CODE2 = "A".
        /// </summary>
        private string _ZSECURITY_CODE1 = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1
        {
            get { return _ZSECURITY_CODE1; }
            set { _ZSECURITY_CODE1 = value; }
        }

        private string _ZSECURITY_CODE2 = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2
        {
            get { return _ZSECURITY_CODE2; }
            set { _ZSECURITY_CODE2 = value; }
        }

        private string _ZSECURITY_CODE3 = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3
        {
            get { return _ZSECURITY_CODE3; }
            set { _ZSECURITY_CODE3 = value; }
        }

        private string _ZSECURITY_CODE4 = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4
        {
            get { return _ZSECURITY_CODE4; }
            set { _ZSECURITY_CODE4 = value; }
        }

        private string _ZSECURITY_CODE5 = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5
        {
            get { return _ZSECURITY_CODE5; }
            set { _ZSECURITY_CODE5 = value; }
        }

        private string _ZSECURITY_CODE6 = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6
        {
            get { return _ZSECURITY_CODE6; }
            set { _ZSECURITY_CODE6 = value; }
        }

        /// <summary>
        /// Unlike the six codes, this column is an int and starts at 0.
        /// </summary>
        private int _ZSECURITY_RIGHT = 0;
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT
        {
            get { return _ZSECURITY_RIGHT; }
            set { _ZSECURITY_RIGHT = value; }
        }
    }
}
