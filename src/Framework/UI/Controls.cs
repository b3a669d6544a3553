/*
 * Writes the fields of a form as HTML. AComponent holds a field's settings and writes a text
 * input, and each subclass overrides Render for a select, date, number, check box, caption, hidden
 * field or a text box with a pick list. Render is told whether the field is editable. A read-only
 * text input keeps posting through readonly. The select and check box are disabled when read-only,
 * so each also writes a hidden input under Name to keep posting. Every value and caption passes
 * through Enc. WebBrowser fills a pick list by running a ZZUSQL query through ZZSQLStatement and
 * ZZQLite.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// A field of a form. STATUS_CODE lists the view statuses in which it can be edited
    /// ("HIDDEN": never shown); Length gives its width and maximum length.
    /// </summary>
    public class AComponent
    {
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public string Caption { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public string OnBlurEvents { get; set; } = "";
        public int Length { get; set; }
        public int Height { get; set; }
        public int Decimal_Point { get; set; }
        public bool Compulsory { get; set; }
        public int COLSPAN { get; set; }
        public int ROWSPAN { get; set; }
        public int Index { get; set; }
        public bool NEW_LINE { get; set; }
        public bool NEW_CELL { get; set; }
        public bool LINE_REVEAL { get; set; }

        /// <summary>The value the field posts.</summary>
        internal virtual string PostValue
        {
            // WebOption overrides this so that an empty choice posts its first entry.
            get { return Text; }
        }

        /// <summary>Writes the control; a read-only one still posts its value.</summary>
        internal virtual void Render(TextWriter w, bool blnEdit, StreamContext Trans)
        {
            Input(w, "text", blnEdit, "");
        }

        protected void Input(TextWriter w, string cType, bool blnEdit, string cMore)
        {
            // Text passes through Enc, so a quote or angle bracket in the value can't close the
            // attribute or the tag.
            w.Write("<input type=\"" + cType + "\" name=\"" + Name + "\" id=\"" + Name + "\" value=\"" + Enc(Text) + "\"");
            // For example, Length 10 writes size="10" maxlength="10". A Length of 0 or below
            // writes neither.
            if (Length > 0) w.Write(" size=\"" + Length + "\" maxlength=\"" + Length + "\"");
            if (OnBlurEvents != "") w.Write(" onblur=\"" + Enc(OnBlurEvents) + "\"");
            // cMore goes in just before '>', so callers pass it with a leading space. Readonly,
            // unlike disabled, still posts the value.
            w.Write((blnEdit ? "" : " readonly") + cMore + ">");
        }

        internal static void Hidden(TextWriter w, string cName, string cValue)
        {
            w.Write("<input type=\"hidden\" name=\"" + Enc(cName) + "\" id=\"" + Enc(cName) + "\" value=\"" + Enc(cValue) + "\">");
        }

        internal static string Enc(string cValue)
        {
            // A null value becomes "", so HtmlEncode always gets a string.
            return HttpUtility.HtmlEncode(cValue ?? "");
        }
    }

    /// <summary>A text box; with a Browser, its values come as a list to pick from.</summary>
    public class WebTextBox : AComponent
    {
        public WebBrowser Browser { get; set; } = null;
        public string UGET_CODE { get; set; } = "";

        internal override void Render(TextWriter w, bool blnEdit, StreamContext Trans)
        {
            // With no Browser the box is a plain text input.
            if (Browser == null)
            {
                base.Render(w, blnEdit, Trans);
                return;
            }
            // The list attribute points at the datalist id Name + "_list", which is the id
            // WebBrowser.Render writes next. The values are queried again on each render through
            // Trans.
            Input(w, "text", blnEdit, " list=\"" + Name + "_list\"");
            WebBrowser.Render(w, Name + "_list", WebBrowser.Values(Trans, Browser.UGET_CODE, Browser.ACTIVE_FIELD));
        }
    }

    /// <summary>The values of the UGET_CODE query that a field picks from.</summary>
    public class WebBrowser
    {
        public string UGET_CODE { get; set; } = "";
        public string Data_Viewer { get; set; } = "";
        public string ACTIVE_FIELD { get; set; } = "";

        /// <summary>The values of the ACTIVE_FIELD column ("TABLE.COLUMN"; the first when none) of a ZZUSQL query.</summary>
        internal static List<string> Values(StreamContext Trans, string cUGET_CODE, string cACTIVE_FIELD)
        {
            // Restrict stays 0 and no filter is added, so Make builds the full query with ORDER BY
            // 1 and no LIMIT.
            ZZSQLStatement objSQLStatement = new ZZSQLStatement();
            objSQLStatement.Trans = Trans;
            objSQLStatement.Process(cUGET_CODE);
            ZZQLite objSQLite = objSQLStatement.oZZQLite;
            objSQLite.Make();
            // For example, "ZUODTPTM.ODTP_CODE" matches the mapping with that table and column. An
            // empty or unmatched ACTIVE_FIELD takes the first mapping, and a query with no ZZUSQL
            // rows makes [0] throw ArgumentOutOfRangeException.
            AttributeMapping objField = objSQLite.AttributeMappings.Find(CM => CM.TableName + "." + CM.ColumnName == cACTIVE_FIELD) ?? objSQLite.AttributeMappings[0];
            // Each row's value is read by column name only, in the query's ORDER BY 1 order.
            return ZZGeneral.XRows(Trans, objSQLite.SQLStatement).ConvertAll(r => r.getValue(objField.ColumnName));
        }

        internal static void Render(TextWriter w, string cId, List<string> objValues)
        {
            w.Write("<datalist id=\"" + cId + "\">");
            // Each option carries only a value, encoded, with no caption.
            foreach (string s in objValues) w.Write("<option value=\"" + AComponent.Enc(s) + "\">");
            w.Write("</datalist>");
        }
    }

    /// <summary>A list to choose from; an empty Text selects the first entry.</summary>
    public class WebOption : AComponent
    {
        private List<KeyValuePair<string, string>> _Entries = new List<KeyValuePair<string, string>>();

        public List<KeyValuePair<string, string>> Option
        {
            get { return _Entries; }
            // The setter copies the list it is given, so later changes to the caller's list don't
            // reach the entries, and null throws ArgumentNullException. The getter returns the
            // live list, so changes made through it do count.
            set { _Entries = new List<KeyValuePair<string, string>>(value); }
        }

        public void Add(string cValue, string cCaption)
        {
            _Entries.Add(new KeyValuePair<string, string>(cValue, cCaption));
        }

        internal override string PostValue
        {
            // For example, Text "" with entries ("A", "Alpha") and ("B", "Beta") gives "A". With
            // no entries it gives Text as it is.
            get { return Text != "" || _Entries.Count == 0 ? Text : _Entries[0].Key; }
        }

        internal override void Render(TextWriter w, bool blnEdit, StreamContext Trans)
        {
            // When read-only, the name is left empty and the select is disabled, so it posts
            // nothing itself. The hidden input written below posts PostValue under Name instead.
            w.Write("<select name=\"" + (blnEdit ? Name : "") + "\" id=\"" + Name + "\"" + (blnEdit ? "" : " disabled") + ">");
            foreach (KeyValuePair<string, string> kv in _Entries)
            {
                // The comparison uses PostValue rather than Text, so with Text empty the first
                // entry is marked selected.
                w.Write("<option value=\"" + Enc(kv.Key) + "\"" + (kv.Key == PostValue ? " selected" : "") + ">" + Enc(kv.Value) + "</option>");
            }
            w.Write("</select>");
            if (!blnEdit) Hidden(w, Name, PostValue);
        }
    }

    public class WebDateBox : AComponent
    {
        internal override void Render(TextWriter w, bool blnEdit, StreamContext Trans)
        {
            Input(w, "date", blnEdit, "");
        }
    }

    public class WebFloatBox : AComponent
    {
        internal override void Render(TextWriter w, bool blnEdit, StreamContext Trans)
        {
            // Decimal_Point 2 gives 10^-2 and step="0.01", and 0 gives step="1". The invariant
            // culture always writes '.' as the decimal separator, whatever the server's culture.
            Input(w, "number", blnEdit, " step=\"" + Math.Pow(10, -Decimal_Point).ToString(System.Globalization.CultureInfo.InvariantCulture) + "\"");
        }
    }

    /// <summary>A check box posting "Y" when checked.</summary>
    public class WebCheckBox : AComponent
    {
        internal override void Render(TextWriter w, bool blnEdit, StreamContext Trans)
        {
            // The box is checked when Util.IsTrue(Text) holds. An unchecked box posts no value at
            // all. When read-only, the hidden input posts Text as it stands, not "Y".
            w.Write("<input type=\"checkbox\" name=\"" + (blnEdit ? Name : "") + "\" id=\"" + Name + "\" value=\"Y\"" + (Util.Util.IsTrue(Text) ? " checked" : "") + (blnEdit ? "" : " disabled") + ">");
            if (!blnEdit) Hidden(w, Name, Text);
        }
    }

    /// <summary>Text only; it posts nothing.</summary>
    public class WebCaption : AComponent
    {
        internal override void Render(TextWriter w, bool blnEdit, StreamContext Trans)
        {
            // A span is not a form control, so nothing is posted. Text is still encoded.
            w.Write("<span id=\"" + Name + "\">" + Enc(Text) + "</span>");
        }
    }

    public class WebHideBox : AComponent
    {
        internal override void Render(TextWriter w, bool blnEdit, StreamContext Trans)
        {
            // Writes a hidden input whether or not the field is editable, so the value always
            // posts.
            Hidden(w, Name, Text);
        }
    }
}
