/*
 * Builds a name-to-value lookup from delimited text. Set the separators and decoding before
 * calling Split, then read values through the indexer, which gives "" for any name before Split is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// Splits "name=value" pairs on Separator (each piece base64-encoded when DecodeBase64), as
    /// PK_DATA and Search write them.
    /// </summary>
    public class Spliter
    {
        private string _Text;
        private Dictionary<string, string> _Values = new Dictionary<string, string>();

        public Spliter(string cText)
        {
            _Text = cText ?? "";
        }

        private char _Separator = '|';
        public char Separator
        {
            get { return _Separator; }
            set { _Separator = value; }
        }
        private char _Separatorb = '=';
        public char Separatorb
        {
            get { return _Separatorb; }
            set { _Separatorb = value; }
        }
        private bool _DecodeBase64 = false;
        public bool DecodeBase64
        {
            get { return _DecodeBase64; }
            set { _DecodeBase64 = value; }
        }

        public void Split()
        {
            foreach (string s in _Text.Split(Separator))
            {
                if (s == "") continue;
                string cPiece = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(s)) : s;
                int i = cPiece.IndexOf(Separatorb);
                // A piece is split at its first Separatorb, and a piece without one is skipped. A
                // later duplicate name overwrites the earlier value. For example, "A=1|B=x=y"
                // gives A "1" and B "x=y".
                if (i >= 0) _Values[cPiece.Substring(0, i)] = cPiece.Substring(i + 1);
            }
        }

        /// <summary>The value of a name, or "".</summary>
        public string this[string cName]
        {
            get
            {
                string outrns;
                return _Values.TryGetValue(cName, out outrns) ? outrns : "";
            }
        }
    }
}
