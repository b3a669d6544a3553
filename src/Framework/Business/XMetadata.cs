using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
    /// <summary>
    /// Captions of table ZZCAPTION: labels, messages and buttons of a screen.
    /// </summary>
    public class ZZCaptions
    {
        private Dictionary<string, string> _Captions = new Dictionary<string, string>();

        public string DbName { get; set; } = "";

        public void LoadCaption()
        {
            StreamContext Trans = new StreamContext(DbName);
            foreach (VContexts objRow in ZZGeneral.XRows(Trans, "SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
            {
                _Captions[objRow.getValue("UID_CODE") + ":" + objRow.getValue("LABEL_ID")] = objRow.getValue("CAPTION");
            }
            Trans.Close();
        }

        /// <summary>The caption of the label, else the label itself.</summary>
        public string Caption(string cUID_CODE, string cLABEL_ID)
        {
            string outrns;
            return _Captions.TryGetValue(cUID_CODE + ":" + cLABEL_ID, out outrns) ? outrns : cLABEL_ID;
        }
    }
}

namespace Ixlelin.Framework.Business
{
    /// <summary>
    /// The live sessions of table ZZLIVE, made by the sign-in; one instance.
    /// </summary>
    public class XLiveManagement
    {
        private static XLiveManagement _Instance = new XLiveManagement();

        public static XLiveManagement getInstance()
        {
            return _Instance;
        }

        public string DbName { get; set; } = "";

        /// <summary>The row of the live session block (LOGON_ID, LOGON_LANG); empty for an unknown block.</summary>
        public VContexts this[string cZZLiveBlock]
        {
            get
            {
                StreamContext Trans = new StreamContext(DbName);
                List<VContexts> objRows = ZZGeneral.XRows(Trans, "SELECT * FROM ZZLIVE WHERE LIVE_BLOCK = @p0", cZZLiveBlock);
                Trans.Close();
                return objRows.Count > 0 ? objRows[0] : new VContexts();
            }
        }
    }

    /// <summary>
    /// Option lists of table ZZOPTION.
    /// </summary>
    public class XOption : BLogic
    {
        public string UID_CODE { get; set; } = "";
        public string OPT_CODE { get; set; } = "";
        /// <summary>The entries (value, caption) in order.</summary>
        public List<KeyValuePair<string, string>> Option { get; private set; } = new List<KeyValuePair<string, string>>();

        public void Process()
        {
            Option = ZZGeneral.XRows(Trans, "SELECT OPT_VALUE, CAPTION FROM ZZOPTION WHERE OPT_CODE = @p0 ORDER BY ORDINAL", OPT_CODE)
                .ConvertAll(r => new KeyValuePair<string, string>(r.getValue("OPT_VALUE"), r.getValue("CAPTION")));
        }
    }

    /// <summary>
    /// Field dependencies of table ZZDEPEND for UID_CODE.
    /// </summary>
    public class XDepend : BLogic
    {
        public string UID_CODE { get; set; } = "";
        public List<VContexts> Depends { get; private set; } = new List<VContexts>();

        public void Process()
        {
            Depends = ZZGeneral.XRows(Trans, "SELECT * FROM ZZDEPEND WHERE UID_CODE = @p0", UID_CODE);
        }
    }

    /// <summary>
    /// Custom fields of table ZZCDF for UID_CODE.
    /// </summary>
    public class ZZCDF : BLogic
    {
        public string UID_CODE { get; set; } = "";
        public List<VContexts> ZZCDFS { get; private set; } = new List<VContexts>();

        public void Process()
        {
            ZZCDFS = ZZGeneral.XRows(Trans, "SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
        }
    }

    /// <summary>
    /// Buttons of table ZZBTNS: those of each code in BTNS_CODE (a ';' list) and, when set,
    /// of BTN_CLASS_CODE; BTNS is null when there are none.
    /// </summary>
    public class ZZBTNS : BLogic
    {
        public string BTNS_CODE { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string BTN_CLASS_CODE { get; set; } = "";
        public string DATA_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public List<VContexts> BTNS { get; private set; } = null;

        public void Process()
        {
            List<VContexts> objRows = new List<VContexts>();
            foreach (string s in BTNS_CODE.Split(';'))
            {
                if (s == "") continue;
                objRows.AddRange(ZZGeneral.XRows(Trans, "SELECT * FROM ZZBTNS WHERE BTNS_CODE = @p0 AND (@p1 = '' OR BTN_CLASS_CODE = @p1) ORDER BY ORDINAL", s, BTN_CLASS_CODE));
            }
            BTNS = objRows.Count > 0 ? objRows : null;
        }
    }
}
