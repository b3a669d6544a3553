/*
 * Holds one ZUODTPTM record for the UID02101A screen. Five string properties carry an
 * AttributeMapping to a column of that table. The rest carry request state that the action and the
 * model pass along with the record: the LogisticException list, the data status, security values
 * and audit values. PK_DATA derives an encoded key from ODTP_CODE. Every field has an initializer,
 * so a new instance returns no null until a setter assigns one.
 */
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using System.Collections.Generic;

namespace Ixlelin.UserPanel
{
    public class UID02101AE : EntityObject
    {
        public UID02101AE()
        {
        }

        /// <summary>
        /// Mapped fields start as empty strings, and the setter stores the value as given, with no
        /// trimming, length or null check.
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

        private string _COMP_CODE = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "COMP_CODE")]
        public string COMP_CODE
        {
            get { return _COMP_CODE; }
            set { _COMP_CODE = value; }
        }
        private string _PREFIX_CODE = "";
        [AttributeMapping(TableName = "ZUODTPTM", ColumnName = "PREFIX_CODE")]
        public string PREFIX_CODE
        {
            get { return _PREFIX_CODE; }
            set { _PREFIX_CODE = value; }
        }

        /// <summary>
        /// This is a public field rather than a property, with one new list per instance. The
        /// action commits only when a model call returns an entity whose list is empty, and it
        /// copies the list into the view in every case.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();

        /// <summary>
        /// From here on no member has an AttributeMapping, so none of them is tied to a ZUODTPTM
        /// column.
        /// </summary>
        private string _DATA_ATVT_CODE = "";
        public string DATA_ATVT_CODE
        {
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }

        /// <summary>
        /// Starts as "Unproven". OnRetrieve in the action copies a retrieved entity into the view
        /// only when this reads exactly "Verified", so an entity left at the default is not shown.
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }

        private string _ATVT_CODE = "";
        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }

        private string _P_DATA = "";
        public string P_DATA
        {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }

        private Wxf _Wxf = new Wxf();
        public Wxf Wxf
        {
            get { return _Wxf; }
            set { _Wxf = value; }
        }

        /// <summary>
        /// Recomputed on every read, with no setter. The text "ODTP_CODE=" plus the current code
        /// goes through ZZGeneral.Base64Encoder, so ODTP_CODE "A1" encodes "ODTP_CODE=A1". The
        /// PICKUP branch of OnRetrieve splits this name=value shape on '=' with DecodeBase64 set.
        /// </summary>
        public string PK_DATA
        {
            get { return ZZGeneral.Base64Encoder("ODTP_CODE=" + ODTP_CODE); }
        }
        private string _USECURITY_CODE1 = "";
        public string USECURITY_CODE1
        {
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }

        private string _USECURITY_CODE2 = "";
        public string USECURITY_CODE2
        {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }

        private string _USECURITY_CODE3 = "";
        public string USECURITY_CODE3
        {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }

        private string _USECURITY_CODE4 = "";
        public string USECURITY_CODE4
        {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }

        private string _USECURITY_CODE5 = "";
        public string USECURITY_CODE5
        {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }

        private string _USECURITY_CODE6 = "";
        public string USECURITY_CODE6
        {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }

        /// <summary>
        /// This is the only numeric field, and it starts at 50, not 0.
        /// </summary>
        private int _USECURITY_RIGHT = 50;
        public int USECURITY_RIGHT
        {
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }

        /// <summary>
        /// Audit dates are plain strings, and nothing here parses them or checks their format.
        /// </summary>
        private string _UZADD_DATE = "";
        public string UZADD_DATE
        {
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }

        private string _UZADD_USER = "";
        public string UZADD_USER
        {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }
        }

        private string _UZCHG_DATE = "";
        public string UZCHG_DATE
        {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }

        private string _UZCHG_USER = "";
        public string UZCHG_USER
        {
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }
    }
}
