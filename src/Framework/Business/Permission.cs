using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// Document rights of table ZZDOCSAUTH: ACCESS, ADDNEW, UPDATE, DELETE, SECURITY_CODE.
    /// </summary>
    public class ZZDocsPermission : BLogic
    {
        public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRIGHT_CODE)
        {
            return ZZGeneral.XRows(Trans, "SELECT 1 FROM ZZDOCSAUTH WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2",
                cUID_CODE, cLOGON_ID, cRIGHT_CODE).Count > 0;
        }
    }

    /// <summary>
    /// Data rights of table ZZDATAAUTH: a user tied to security codes sees and changes only the
    /// rows stamped with them; a user with no codes is not limited.
    /// </summary>
    public class ZZDataPermission : BLogic
    {
        private string _TABLE_NAME = "";
        public string TABLE_NAME
        {
            get { return _TABLE_NAME; }
            set { _TABLE_NAME = value; }
        }
        private VContexts _ACCESS_AUTH = new VContexts();
        public VContexts ACCESS_AUTH
        {
            get { return _ACCESS_AUTH; }
        }

        /// <summary>Loads SECURITY_CODE1..6 and SECURITY_RIGHT of ZZLOGON_ID on TABLE_NAME.</summary>
        public void DataAccessRight()
        {
            _ACCESS_AUTH = getAccessAuth();
        }

        private VContexts getAccessAuth()
        {
            foreach (VContexts objRow in ZZGeneral.XRows(Trans, "SELECT * FROM ZZDATAAUTH WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, TABLE_NAME))
            {
                return objRow;
            }
            return new VContexts();
        }

        /// <summary>Limits by the user's rights on the table TABLE_NAME names at this call.</summary>
        public void AccessCondition(Condition objCondition)
        {
            SecurityCondition(objCondition, getAccessAuth());
        }

        /// <summary>Limits by ACCESS_AUTH as DataAccessRight loaded it.</summary>
        public void UpdateCondition(Condition objCondition)
        {
            SecurityCondition(objCondition, _ACCESS_AUTH);
        }

        public void DeleteCondition(Condition objCondition)
        {
            SecurityCondition(objCondition, _ACCESS_AUTH);
        }

        private void SecurityCondition(Condition objCondition, VContexts objAuth)
        {
            for (int i = 1; i <= 6; i++)
            {
                string cCode = objAuth.getValue("SECURITY_CODE" + i);
                if (cCode != "") objCondition.Equals("ZSECURITY_CODE" + i, cCode);
            }
        }
    }

    /// <summary>
    /// Settings of table ZZSETTING: the user's own value, else the shared one (LOGON_ID ''), else the default.
    /// </summary>
    public class ZZSetting : BLogic
    {
        public bool getBoolean(string cSETTING_CODE, string cDefault)
        {
            foreach (VContexts objRow in ZZGeneral.XRows(Trans, "SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0 AND LOGON_ID IN (@p1, '') ORDER BY LOGON_ID DESC", cSETTING_CODE, ZZLOGON_ID))
            {
                return objRow.getBoolean("SETTING_VALUE");
            }
            return Util.Util.IsTrue(cDefault);
        }
    }

    /// <summary>
    /// Field defaults of table ZZDEFAULT for UID_CODE.
    /// </summary>
    public class ZZDefault : BLogic
    {
        private string _UID_CODE = "";
        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }

        /// <summary>The default of the column, else the value it has.</summary>
        public string getDefault(string cCOLUMN_NAME, string cValue)
        {
            foreach (VContexts objRow in ZZGeneral.XRows(Trans, "SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cCOLUMN_NAME))
            {
                return objRow.getValue("DEFAULT_VALUE");
            }
            return cValue;
        }
    }
}
