/*
 * Holds string-valued name bags used for query rows, button rows and panel values, together with
 * XEventArgs, which carries an action's data to business calls.
 */
using System.Collections.Generic;

namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// A bag of named values, kept as text; an absent name reads as "".
    /// </summary>
    public class VContexts
    {
        private Dictionary<string, string> _Values = new Dictionary<string, string>();

        public dynamic this[string cName]
        {
            get { return getValue(cName); }
            // Any assigned value is stored as its Convert.ToString text, so reads always return
            // strings.
            set { _Values[cName] = System.Convert.ToString(value); }
        }

        public IEnumerable<string> Names
        {
            get { return _Values.Keys; }
        }

        public int Count
        {
            get { return _Values.Count; }
        }

        public string getValue(string cName)
        {
            string outrns;
            return _Values.TryGetValue(cName, out outrns) ? outrns : "";
        }

        public int getInteger(string cName)
        {
            int outrns;
            // An absent or non-numeric value reads as 0. For example, "12a" gives 0.
            return int.TryParse(getValue(cName), out outrns) ? outrns : 0;
        }

        public bool getBoolean(string cName)
        {
            // Util.IsTrue decides the result, so "Yes" gives true and "" gives false.
            return Util.IsTrue(getValue(cName));
        }
    }

    /// <summary>What a page action hands to a business call.</summary>
    public class XEventArgs
    {
        private string _UDEF_CODE = "";
        public string UDEF_CODE
        {
            get { return _UDEF_CODE; }
            set { _UDEF_CODE = value; }
        }
        private string _Events = "";
        public string Events
        {
            get { return _Events; }
            set { _Events = value; }
        }
        private string _STATUS_CODE = "";
        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
        }
        private string _Sender = "";
        public string Sender
        {
            get { return _Sender; }
            set { _Sender = value; }
        }
        private VContexts _Data = new VContexts();
        public VContexts Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
        private int _Top = 0;
        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }
    }
}
