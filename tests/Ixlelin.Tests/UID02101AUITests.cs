/*
 * Runs whole page requests through XPageHandler and checks the rendered HTML. Each posted field is
 * carried in the query string together with the live block. Page builds the HttpContext and sets
 * HttpContext.Current before ProcessRequest, Post adds the postback fields for an event on the
 * record shown, and Value and Count read the result with regular expressions. Each request handles
 * its own database work, and a later Page call sees what an earlier save stored.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;
using Ixlelin.Framework.UI;

namespace Ixlelin.Tests
{
    /// <summary>The page jobs through the request handler and UID02101AUI, read from the rendered HTML.</summary>
    public class UID02101AUITests
    {
        /// <summary>Runs one request whose query string holds the posted fields; returns the page.</summary>
        private static string Page(string cQuery, string cLiveBlock = "LIVE-ADMIN")
        {
            StringWriter objOut = new StringWriter();
            // The HttpRequest arguments are the file name, the URL and the raw query string. The
            // query string always starts with ZZLiveBlock, which picks the logged-on session.
            HttpContext objContext = new HttpContext(new HttpRequest("UID02101A.aspx", "http://localhost/UID02101A.aspx", "ZZLiveBlock=" + cLiveBlock + "&" + cQuery), new HttpResponse(objOut));
            // HttpContext.Current is set before the handler runs, since the handler is given
            // objContext yet may also read the current context.
            HttpContext.Current = objContext;
            new XPageHandler().ProcessRequest(objContext);
            return objOut.ToString();
        }

        /// <summary>A postback of the record on screen with an event.</summary>
        private static string Post(string cEvent, string cStatus, string cCode, string cMore = "")
        {
            // The event runs against the record named by the code box, and ZZEventStatus is the
            // screen mode that follows. cMore is appended as it is given, so it must start with
            // "&".
            return Page("IsPostBack=1&ZZEventArgs=" + cEvent + "&ZZEventStatus=" + cStatus + "&Txt_ZUODTPTM_ODTP_CODE=" + cCode + cMore);
        }

        private static string Value(string cHtml, string cName)
        {
            // Matches only inputs whose attributes come in the order name, id, value. If nothing
            // matches, Groups[1].Value is "", so a missing field reads the same as an empty one.
            return Regex.Match(cHtml, "name=\"" + cName + "\" id=\"[^\"]*\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        private static int Count(string cHtml, string cText)
        {
            // The text is escaped, so it is counted as a literal. Grid rows are counted by their
            // RETRIEVE:PICKUP handlers.
            return Regex.Matches(cHtml, Regex.Escape(cText)).Count;
        }

        /// <summary>
        /// The list ends with "ODTP_NAME01=", so callers append the name value right after it.
        /// </summary>
        private const string FIELDS = "&Txt_ZUODTPTM_ODTP_CLASS_CODE=PO&Txt_ZUODTPTM_COMP_CODE=C01&Txt_ZUODTPTM_PREFIX_CODE=SO&Txt_ZUODTPTM_ODTP_NAME01=";

        [Fact]
        public void Open_shows_the_first_record_or_the_linked_one_with_toolbar_lookup_and_grid()
        {
            TestDb.Reset(TestDb.Rows(3));
            string cHtml = Page("");
            Assert.Equal("A1", Value(cHtml, "Txt_ZUODTPTM_ODTP_CODE"));
            Assert.Contains("XEvent('RETRIEVE:NEXT','VIEW')", cHtml);
            Assert.Contains("id=\"Txt_Quick_Lookup\"", cHtml);
            Assert.Contains("<option value=\"C01\">", cHtml);
            // With three rows, each row carries one PICKUP handler, and the current row A1 is
            // marked XCurrent with its Base64 key.
            Assert.Equal(3, Count(cHtml, "RETRIEVE:PICKUP"));
            Assert.Contains("<tr class=\"XCurrent\" onclick=\"XEvent('RETRIEVE:PICKUP','VIEW','" + Convert.ToBase64String(Encoding.UTF8.GetBytes("ODTP_CODE=A1")), cHtml);
            // A lnk_ parameter opens the linked record instead of the first one.
            Assert.Equal("A2", Value(Page("lnk_ZUODTPTM_ODTP_CODE=A2"), "Txt_ZUODTPTM_ODTP_CODE"));
        }

        [Fact]
        public void Next_moves_on_and_stops_at_the_last_record()
        {
            TestDb.Reset(TestDb.Rows(2));
            Assert.Equal("N2", Value(Post("RETRIEVE:NEXT", "VIEW", "A1"), "Txt_ZUODTPTM_ODTP_NAME01"));
            string cHtml = Post("RETRIEVE:NEXT", "VIEW", "A2");
            Assert.Contains("Type code this is the last record", cHtml);
            Assert.Equal("A2", Value(cHtml, "Txt_ZUODTPTM_ODTP_CODE"));
            // At the last record, the message appears, A2 stays on screen and the PREV button
            // still has its handler.
            Assert.Contains("id=\"btn_PREV\" onclick", cHtml);
        }

        [Fact]
        public void Add_then_save_stores_the_new_record()
        {
            TestDb.Reset("INSERT INTO ZZDEFAULT VALUES ('UID02101A', 'ODTP_NAME01', 'New type');");
            // DEFAULT in ADDNEW mode fills the form from ZZDEFAULT. The code box is empty and not
            // readonly, so a new code can be typed in.
            string cHtml = Post("DEFAULT", "ADDNEW", "");
            Assert.Equal("New type", Value(cHtml, "Txt_ZUODTPTM_ODTP_NAME01"));
            Assert.Contains("XEvent('ADDNEW','VIEW')", cHtml);
            Assert.DoesNotContain("value=\"\" size=\"8\" maxlength=\"8\" readonly", cHtml);

            // ZZVIEW_STATUS_CODE tells the handler the form was in add mode. On success there is
            // no XMessage div and the page offers RETRIEVE:UPDATE.
            cHtml = Post("ADDNEW", "VIEW", "B1", "&ZZVIEW_STATUS_CODE=ADDNEW" + FIELDS + "Bills");
            Assert.DoesNotContain("XMessage\"", cHtml);
            Assert.Contains("XEvent('RETRIEVE:UPDATE','UPDATE')", cHtml);
            // A fresh request shows the first record, and Bills is the only one, so this shows the
            // save was stored.
            Assert.Equal("Bills", Value(Page(""), "Txt_ZUODTPTM_ODTP_NAME01"));
        }

        [Fact]
        public void A_refused_save_shows_its_messages_and_keeps_the_entered_values()
        {
            TestDb.Reset(TestDb.Rows(1));
            // Changing C01 to C09 names an unknown company. The page shows the message, keeps the
            // typed name and stays in add mode.
            string cHtml = Post("ADDNEW", "VIEW", "A1", "&ZZVIEW_STATUS_CODE=ADDNEW" + FIELDS.Replace("C01", "C09") + "Again");
            Assert.Contains("<div class=\"XMessage\">Company not found C09</div>", cHtml);
            Assert.Equal("Again", Value(cHtml, "Txt_ZUODTPTM_ODTP_NAME01"));
            Assert.Contains("XEvent('ADDNEW','VIEW')", cHtml);
            Assert.Contains("Type code already exists A1", Post("ADDNEW", "VIEW", "A1", "&ZZVIEW_STATUS_CODE=ADDNEW" + FIELDS + "Again"));
        }

        [Fact]
        public void Edit_then_save_changes_the_record_and_cancel_leaves_it()
        {
            TestDb.Reset(TestDb.Rows(2));
            string cHtml = Post("RETRIEVE:UPDATE", "UPDATE", "A2");
            // In update mode the code is readonly (size 8) while the name stays editable (size
            // 40).
            Assert.Contains("value=\"A2\" size=\"8\" maxlength=\"8\" readonly", cHtml);
            Assert.Contains("value=\"N2\" size=\"40\" maxlength=\"40\">", cHtml);
            // CANCEL drops the unsaved name and shows N1, in line with the business test where
            // CANCEL returns the first record.
            Assert.Equal("N1", Value(Post("RETRIEVE:CANCEL", "VIEW", "A2", "&ZZVIEW_STATUS_CODE=UPDATE" + FIELDS + "Unsaved"), "Txt_ZUODTPTM_ODTP_NAME01"));

            Post("UPDATE", "VIEW", "A2", "&ZZVIEW_STATUS_CODE=UPDATE" + FIELDS + "Renamed");
            Assert.Equal("Renamed", Value(Page("lnk_ZUODTPTM_ODTP_CODE=A2"), "Txt_ZUODTPTM_ODTP_NAME01"));
        }

        [Fact]
        public void Delete_removes_the_record_and_shows_the_next()
        {
            TestDb.Reset(TestDb.Rows(3));
            string cHtml = Post("DELETE", "VIEW", "A2", FIELDS + "N2");
            // Deleting A2 out of three shows A3 next, and two rows are left in the grid.
            Assert.Equal("A3", Value(cHtml, "Txt_ZUODTPTM_ODTP_CODE"));
            Assert.Equal(2, Count(cHtml, "RETRIEVE:PICKUP"));
        }

        [Fact]
        public void Lookup_shows_the_first_match_and_filters_the_grid()
        {
            TestDb.Reset(TestDb.Rows(3));
            // ZZLOOKUP_ANY_COLUMN searches every lookup column. N3 leaves one grid row, and the
            // column is kept in the ZZPanel hidden field for later requests.
            string cHtml = Post("RETRIEVE:LOOKUP", "VIEW", "A1", "&Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN&Txt_Quick_Lookup=N3");
            Assert.Equal("A3", Value(cHtml, "Txt_ZUODTPTM_ODTP_CODE"));
            Assert.Equal(1, Count(cHtml, "RETRIEVE:PICKUP"));
            Assert.Equal("ZZLOOKUP_ANY_COLUMN", Value(cHtml, "ZZPanel:UID02101A:column"));
        }

        [Fact]
        public void Grid_pages_by_15_and_a_picked_row_opens_its_record()
        {
            TestDb.Reset(TestDb.Rows(16));
            // Sixteen rows fit on two pages of 15: the first shows 15, and page 2 shows the
            // remaining 1.
            Assert.Equal(15, Count(Page(""), "RETRIEVE:PICKUP"));
            string cHtml = Page("IsPostBack=1&Wxf_PAGE=2");
            Assert.Equal(1, Count(cHtml, "RETRIEVE:PICKUP"));
            Assert.Equal("2", Value(cHtml, "Wxf_PAGE"));
            string cPK_DATA = Convert.ToBase64String(Encoding.UTF8.GetBytes("ODTP_CODE=A9"));
            // The Base64 key may contain '+', '/' or '=', so it is URL-encoded to reach
            // ZZEventOpts unchanged.
            Assert.Equal("N9", Value(Post("RETRIEVE:PICKUP", "VIEW", "A1", "&ZZEventOpts=" + HttpUtility.UrlEncode(cPK_DATA)), "Txt_ZUODTPTM_ODTP_NAME01"));
        }

        [Fact]
        public void ActiveTab_restores_lookup_column_and_record()
        {
            TestDb.Reset(TestDb.Rows(3));
            // The ZZPanel fields carry the lookup text, its column and the record code back in.
            // The tab restores all three, and the grid is filtered to one row.
            string cHtml = Post("RETRIEVE:ACTIVETAB", "VIEW", "A1", "&ZZPanel:UID02101A:lookup=N2&ZZPanel:UID02101A:column=ZZLOOKUP_ANY_COLUMN&ZZPanel:UID02101A:XODTP_CODE=A2");
            Assert.Equal("N2", Value(cHtml, "Txt_Quick_Lookup"));
            Assert.Equal("A2", Value(cHtml, "Txt_ZUODTPTM_ODTP_CODE"));
            Assert.Equal(1, Count(cHtml, "RETRIEVE:PICKUP"));
        }

        [Fact]
        public void ActiveTab_after_a_lookup_without_column_restores_the_text_and_no_column()
        {
            TestDb.Reset(TestDb.Rows(3));
            string cHtml = Post("RETRIEVE:LOOKUP", "VIEW", "A1", "&Txt_Quick_Lookup=A2");
            Assert.Equal("A2", Value(cHtml, "Txt_ZUODTPTM_ODTP_CODE"));
            // The panel values are read from the rendered page and posted back unchanged, the way
            // the browser would send them.
            cHtml = Post("RETRIEVE:ACTIVETAB", "VIEW", "A2", "&ZZPanel:UID02101A:lookup=" + Value(cHtml, "ZZPanel:UID02101A:lookup")
                + "&ZZPanel:UID02101A:column=" + Value(cHtml, "ZZPanel:UID02101A:column") + "&ZZPanel:UID02101A:XODTP_CODE=A2");
            Assert.Equal("A2", Value(cHtml, "Txt_Quick_Lookup"));
            Assert.Equal("", Value(cHtml, "ZZPanel:UID02101A:column"));
            // With no column, the text is restored but the grid is not filtered, so all three rows
            // show.
            Assert.Equal(3, Count(cHtml, "RETRIEVE:PICKUP"));
        }

        [Fact]
        public void A_user_defined_event_keeps_the_record_on_screen()
        {
            TestDb.Reset(TestDb.Rows(2));
            // A USERDEF event keeps the posted values on screen instead of reloading the stored
            // N2.
            string cHtml = Post("USERDEF:PRINT:LABEL", "VIEW", "A2", FIELDS + "Shown");
            Assert.Equal("Shown", Value(cHtml, "Txt_ZUODTPTM_ODTP_NAME01"));
            Assert.DoesNotContain("XMessage\"", cHtml);
        }

        [Fact]
        public void Security_block_needs_its_right_and_no_access_right_shows_a_message()
        {
            // The ZZLIVE row ties the LIVE-GUEST block to user GUEST, whose missing access right
            // hides the security block and blanks the form.
            TestDb.Reset(TestDb.Rows(1) + "INSERT INTO ZZLIVE VALUES ('LIVE-GUEST', 'GUEST', 'en');");
            Assert.Contains("Security code 1", Page(""));
            string cHtml = Page("", "LIVE-GUEST");
            Assert.DoesNotContain("Security code 1", cHtml);
            Assert.Contains("Document types no right to open this screen", cHtml);
            Assert.Equal("", Value(cHtml, "Txt_ZUODTPTM_ODTP_CODE"));
        }

        [Fact]
        public void Custom_fields_and_dependencies_show_on_the_form()
        {
            // The ZZCDF row adds a custom checkbox field, URGENT. The ZZDEPEND row ties the
            // company input to the class value SO with HIDDEN, and Rows gives class SO.
            TestDb.Reset(TestDb.Rows(1)
                + "INSERT INTO ZZCDF VALUES ('UID02101A', 'URGENT', 'Urgent', 'L', 1, 0, 'ADDNEW,UPDATE', 'Y', '', 106000);"
                + "INSERT INTO ZZDEPEND VALUES ('UID02101A', 'Txt_ZUODTPTM_COMP_CODE', 'Txt_ZUODTPTM_ODTP_CLASS_CODE', 'SO', 'HIDDEN');");
            string cHtml = Page("");
            Assert.Contains("<th>Urgent</th>", cHtml);
            Assert.Contains("type=\"checkbox\" name=\"\" id=\"Txt_CDF_URGENT\"", cHtml);
            // The company is still posted as a hidden input, but no visible Company row is drawn.
            Assert.Contains("<input type=\"hidden\" name=\"Txt_ZUODTPTM_COMP_CODE\" id=\"Txt_ZUODTPTM_COMP_CODE\" value=\"C01\">", cHtml);
            Assert.DoesNotContain("<th>Company</th><td>", cHtml);
        }
    }
}
