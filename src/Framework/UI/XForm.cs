/*
 * Holds a record's fields as two lists: regular fields sorted by Index, with the audit block
 * always appended last. Window.OnInit fills posted values through Objects, and Render reads the
 * same sequence. Render first applies the ZZDEPEND rows, which can change a field's STATUS_CODE.
 * It then writes hidden fields as plain inputs and lays out the rest as a table, starting a new
 * row at each NEW_LINE field.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The record's form: its fields in Index order (NEW_LINE starts a row), then the audit block.
    /// </summary>
    public class XForm
    {
        private List<AComponent> _Objects = new List<AComponent>();
        private List<AComponent> _AuthObjects = new List<AComponent>();
        private List<VContexts> _Depends = new List<VContexts>();

        public string UID_CODE { get; set; } = "";
        public string DbName { get; set; } = "";

        public void AddObject(AComponent obj)
        {
            _Objects.Add(obj);
        }

        /// <summary>A read-only field of the audit and security block.</summary>
        public void AuthObject(AComponent obj)
        {
            _AuthObjects.Add(obj);
        }

        /// <summary>ZZDEPEND rows: FIELD_NAME takes STATUS_CODE while DEPEND_FIELD holds DEPEND_VALUE.</summary>
        public void AddXDepend(List<VContexts> objDepends)
        {
            _Depends.AddRange(objDepends);
        }

        internal IEnumerable<AComponent> Objects
        {
            // OrderBy is stable, so fields with equal Index keep their add order. The sequence is
            // rebuilt on each access.
            get { return _Objects.OrderBy(o => o.Index).Concat(_AuthObjects); }
        }

        private AComponent Find(string cName)
        {
            return Objects.FirstOrDefault(o => o.Name == cName);
        }

        internal void Render(TextWriter w, string cVIEW_STATUS_CODE, StreamContext Trans)
        {
            foreach (VContexts objDepend in _Depends)
            {
                AComponent obj = Find(objDepend.getValue("FIELD_NAME"));
                AComponent objOn = Find(objDepend.getValue("DEPEND_FIELD"));
                // A rule applies only when the controlling field's posted value exactly equals
                // DEPEND_VALUE. Its status change stays on the field object, and later rows for
                // the same field overwrite earlier ones.
                if (obj != null && objOn != null && objOn.PostValue == objDepend.getValue("DEPEND_VALUE")) obj.STATUS_CODE = objDepend.getValue("STATUS_CODE");
            }
            foreach (AComponent obj in Objects)
            {
                // Hidden fields are written before the table so that their values post with the
                // form.
                if (obj.STATUS_CODE == "HIDDEN") AComponent.Hidden(w, obj.Name, obj.PostValue);
            }
            w.Write("<table class=\"XForm\">");
            bool blnRow = false;
            foreach (AComponent obj in Objects)
            {
                if (obj.STATUS_CODE == "HIDDEN") continue;
                // The first visible field always opens a row, and later NEW_LINE fields close the
                // open row and start another.
                if (obj.NEW_LINE || !blnRow)
                {
                    w.Write(blnRow ? "</tr><tr>" : "<tr>");
                    blnRow = true;
                }
                w.Write("<th>" + AComponent.Enc(obj.Caption) + (obj.Compulsory ? "*" : "") + "</th><td>");
                // A field is editable when the view code is an item of its STATUS_CODE comma list.
                // For example, "NEW,EDIT" is editable under EDIT and read-only under VIEW. Audit
                // fields are always read-only.
                obj.Render(w, _AuthObjects.Contains(obj) ? false : ("," + obj.STATUS_CODE + ",").Contains("," + cVIEW_STATUS_CODE + ","), Trans);
                w.Write("</td>");
            }
            // A row is closed only if one was opened, so a form with no visible fields writes an
            // empty table.
            w.Write((blnRow ? "</tr>" : "") + "</table>");
        }
    }
}
