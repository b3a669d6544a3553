/*
 * Shows the rows of a ZZUSQL query as a paged HTML grid. OnInit takes the posted page into
 * VIEW_STATUS, and AddXWhereClause collects filters that only Process applies, so the calls go
 * OnInit, AddXWhereClause, Process, Render. Process builds and runs the query, declares the Wxf
 * columns and checks which of them are primary key columns. It then stores each row with a PK_DATA
 * key made from those columns. Render works out the page, writes that slice of the rows with
 * captions and writes the pager whose hidden field OnInit reads back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using Dot.StreamObject;
using Dot.StreamObject.Data;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The grid of a ZZUSQL query, PageSize rows a page (the page kept in VIEW_STATUS), rows keyed
    /// by PK_DATA; the row of Pointer_Value is marked and, with WxfLook_Up, a row's click opens it.
    /// </summary>
    public class WebCellsPanel
    {
        /// <summary>
        /// Each filter is kept as {kind, columns, value} until Process, because the ZZQLite that
        /// applies filters is made only there.
        /// </summary>
        private List<string[]> _Where = new List<string[]>();
        private Wxf _Wxf = new Wxf();

        public string ZZMUKI_EDITION { get; set; } = "";
        public string Name { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string USQL_CODE { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public bool IsRender { get; set; }
        public string DbName { get; set; } = "";
        public int PageSize { get; set; } = 15;
        public bool WxfLook_Up { get; set; }
        public StreamContext Trans { get; set; }
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public string ZZEventArgs { get; set; } = "";
        public string Pointer_Value { get; set; } = "";
        public VContexts VIEW_STATUS { get; set; } = new VContexts();

        /// <summary>Takes the page that the grid posted.</summary>
        public void OnInit(HttpContext objHttpContext)
        {
            // Reads the hidden field Name + "_PAGE" that Render writes. When it is absent or
            // empty, VIEW_STATUS["PAGE"] stays as it was.
            string cPage = ZZGeneral.XRequest(Name + "_PAGE");
            if (cPage != "") VIEW_STATUS["PAGE"] = cPage;
        }

        public void AddXWhereClause(string cKind, string cColumns, string cValue)
        {
            _Where.Add(new string[] { cKind, cColumns, cValue });
        }

        /// <summary>Reads the rows of the query with its filters.</summary>
        public void Process()
        {
            ZZSQLStatement objSQLStatement = new ZZSQLStatement();
            objSQLStatement.Trans = Trans;
            objSQLStatement.UID_CODE = UID_CODE;
            objSQLStatement.Process(USQL_CODE);
            ZZQLite objSQLite = objSQLStatement.oZZQLite;
            // ZZQLite drops a filter whose columns or value are empty, so such filters add nothing
            // to the WHERE clause.
            foreach (string[] c in _Where) objSQLite.AddXWhereClause(c[0], c[1], c[2]);
            // Make puts the filter values (@w0, @w1, ...) on Trans.Parameters before QueryRows is
            // opened on the same Trans.
            objSQLite.Make();
            QueryRows objQueryRows = new QueryRows(Trans);
            objQueryRows.CommandText = objSQLite.SQLStatement;
            objQueryRows.Open();

            _Wxf.XDeclareStart();
            List<bool> objKeys = new List<bool>();
            // One ZZCOLUMN is reused, and each getDefault call overwrites PK_COLUMN_BIT, so the
            // flag is read right after each call.
            ZZCOLUMN objColumn = new ZZCOLUMN();
            objColumn.Trans = Trans;
            foreach (AttributeMapping CM in objSQLite.AttributeMappings)
            {
                _Wxf.XDeclare(CM);
                objColumn.getDefault(CM.TableName, CM.ColumnName);
                objKeys.Add(objColumn.PK_COLUMN_BIT);
            }
            _Wxf.XDeclareFinal();
            while (!objQueryRows.EOF)
            {
                string PK_DATA = "";
                _Wxf.AddNew();
                // i follows the order of AttributeMappings, which is the order of both the SELECT
                // list and the XDeclare calls.
                for (int i = 0; i < objKeys.Count; i++)
                {
                    AttributeMapping CM = _Wxf.Columns[i];
                    _Wxf[CM.Name] = objQueryRows[i];
                    if (!objKeys[i]) continue;
                    if (PK_DATA != "") PK_DATA += "|";
                    // For example, key columns COMP_CODE = "C1" and ODTP_CODE = "SO" give the
                    // Base64Encoder text of "COMP_CODE=C1", then '|', then that of "ODTP_CODE=SO".
                    // A row with no key columns gets "".
                    PK_DATA += ZZGeneral.Base64Encoder(CM.ColumnName + "=" + objQueryRows[i]);
                }
                _Wxf.PK_DATA = PK_DATA;
                _Wxf.Update();
                objQueryRows.MoveNext();
            }
            objQueryRows.Close();
        }

        internal void Render(TextWriter w, ZZCaptions objCaptions)
        {
            // This is ceiling division with at least one page. For example, 31 rows with PageSize
            // 15 give (31 + 14) / 15 = 3 pages, and 0 rows give 1.
            int iPages = Math.Max(1, (_Wxf.Rows.Count + PageSize - 1) / PageSize);
            // The page is clamped into 1..iPages, so PAGE 5 with 3 pages shows page 3. It is
            // written back so VIEW_STATUS holds the page actually shown.
            int iPage = Math.Min(Math.Max(1, VIEW_STATUS.getInteger("PAGE")), iPages);
            VIEW_STATUS["PAGE"] = iPage;
            w.Write("<table class=\"XGrid\" id=\"" + Name + "\"><tr>");
            // The header shows the ZZCAPTION entry "lbl_" + column name under UID_CODE. When none
            // exists, the label id itself shows, such as "lbl_ODTP_CODE".
            foreach (AttributeMapping CM in _Wxf.Columns) w.Write("<th>" + AComponent.Enc(objCaptions.Caption(UID_CODE, "lbl_" + CM.Name)) + "</th>");
            w.Write("</tr>");
            // For example, page 2 of 31 rows shows indexes 15 to 29, and page 3 shows only index
            // 30.
            for (int i = (iPage - 1) * PageSize; i < Math.Min(iPage * PageSize, _Wxf.Rows.Count); i++)
            {
                string PK_DATA = (string)_Wxf.Rows[i]["PK_DATA"];
                // The row whose PK_DATA equals Pointer_Value gets class XCurrent. With WxfLook_Up,
                // a click sends 'RETRIEVE:PICKUP' and the row's PK_DATA, and BaseAction.Process
                // routes that event text to OnRetrieve("PICKUP").
                w.Write("<tr" + (PK_DATA == Pointer_Value ? " class=\"XCurrent\"" : "")
                    + (WxfLook_Up ? " onclick=\"XEvent('RETRIEVE:PICKUP','VIEW','" + PK_DATA + "')\"" : "") + ">");
                foreach (AttributeMapping CM in _Wxf.Columns) w.Write("<td>" + AComponent.Enc(Convert.ToString(_Wxf.Rows[i][CM.Name])) + "</td>");
                w.Write("</tr>");
            }
            w.Write("</table><div class=\"XPager\">");
            // Posts the shown page back under Name + "_PAGE", which OnInit reads on the next
            // request.
            AComponent.Hidden(w, Name + "_PAGE", iPage.ToString());
            // The previous button appears only after page 1, and the next button only before the
            // last page.
            if (iPage > 1) w.Write("<button type=\"button\" id=\"" + Name + "_PREV\" onclick=\"XPage('" + Name + "'," + (iPage - 1) + ")\">&lt;</button> ");
            w.Write(iPage + " / " + iPages);
            if (iPage < iPages) w.Write(" <button type=\"button\" id=\"" + Name + "_NEXT\" onclick=\"XPage('" + Name + "'," + (iPage + 1) + ")\">&gt;</button>");
            w.Write("</div>");
        }
    }
}
