/*
 * Builds one HTML page per request for a single screen and reads that screen's posted values back.
 * The caller attaches the parts with the Add methods, then calls OnInit to copy posted values into
 * the form fields, the lookup bar and the panel slots, and then calls Render. Render writes the
 * status and panel hidden inputs, the toolbar, the tabs, the lookup bar, the messages, the form
 * and the grid, all inside one form named ZZForm. Every button and tab calls the page script's
 * XEvent, which fills the event hidden inputs and posts the whole form, so every action
 * round-trips through the server. dbTab and dbToolbar build the panels and buttons that are handed
 * to the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    /// <summary>
    /// The screen's window: one HTML form with the toolbar, tabs, lookup bar, messages, the
    /// record's form and the grid. Every post carries the status and panel values back.
    /// </summary>
    public class Window
    {
        /// <summary>
        /// XEvent fills the hidden inputs that XStatus.Render writes empty, then submits ZZForm.
        /// XPage sets the "&lt;name&gt;_PAGE" input before it submits. RefreshData compares the
        /// typed text with its datalist options without regard to case and copies the option's
        /// spelling when one matches. It marks the box XBad when nothing matches and leaves the box
        /// unmarked when it is empty.
        /// </summary>
        private const string SCRIPT =
            "function XEvent(a,s,o){var f=document.getElementById('ZZForm');f.ZZEventArgs.value=a;f.ZZEventStatus.value=s;if(o!=null)f.ZZEventOpts.value=o;f.submit();}\n" +
            "function XPage(n,p){document.getElementById(n+'_PAGE').value=p;document.getElementById('ZZForm').submit();}\n" +
            "function RefreshData(u,m,n){var e=document.getElementById(n),v=e.value.toLowerCase(),l=e.list?e.list.options:[];e.classList.remove('XBad');if(v=='')return;" +
            "for(var i=0;i<l.length;i++)if(l[i].value.toLowerCase()==v){e.value=l[i].value;return;}e.classList.add('XBad');}";
        /// <summary>
        /// XBad is the class that RefreshData adds to and removes from a lookup box.
        /// </summary>
        private const string STYLE =
            "body{font-family:sans-serif}th{text-align:left;padding-right:1em}.XBad{background:#fcc}.XMessage{color:#b00}" +
            ".XCurrent{background:#ffd}.XGrid td,.XGrid th{border:1px solid #ccc;padding:2px 6px}.XGrid tr[onclick]{cursor:pointer}div{margin:6px 0}";

        /// <summary>
        /// Captions are loaded from DbName at the start of each Render, and they are looked up per
        /// UID_CODE.
        /// </summary>
        private ZZCaptions _Captions = new ZZCaptions();
        /// <summary>
        /// Starts empty so that OnInit and Render work when AddPanels is never called. Panels
        /// attached after OnInit do not get the posted values.
        /// </summary>
        private WebPanels _Panels = new WebPanels();
        /// <summary>
        /// A null lookup, grid or toolbar is simply not drawn.
        /// </summary>
        private WebLookup _Lookup = null;
        private XForm _Form = new XForm();
        private WebCellsPanel _Grid = null;
        private WebBTNS _BTNS = null;

        public StreamContext Trans { get; set; }
        public string DbName { get; set; } = "";
        public string ZZLiveBlock { get; set; } = "";
        public string LOGON_LANG { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string Template { get; set; } = "";
        public string VIEW_STATUS_CODE { get; set; } = "";
        public string VIEW_STAGEU_CODE { get; set; } = "";
        public XStatus WindowsStatus { get; set; } = new XStatus();
        public List<LogisticException> Exceptions { get; set; } = new List<LogisticException>();

        /// <summary>
        /// Each Add method replaces the part it sets, so only the last call counts. Attach the
        /// parts before OnInit, because OnInit writes into whatever is attached at that moment.
        /// </summary>
        public void AddPanels(WebPanels objPanels) { _Panels = objPanels; }
        public void AddLookUp(WebLookup objLookup) { _Lookup = objLookup; }
        public void AddWebForm(XForm objForm) { _Form = objForm; }
        public void AddWxfPanel(WebCellsPanel objGrid) { _Grid = objGrid; }
        public void AddToolBar(WebBTNS objBTNS) { _BTNS = objBTNS; }

        /// <summary>Puts the posted values into the form's fields, the lookup bar and the panels.</summary>
        public void OnInit(HttpContext objHttpContext)
        {
            foreach (AComponent obj in _Form.Objects)
            {
                // A field missing from the request gets "" from XRequest, so on a first request
                // every field is blank.
                if (!(obj is WebCaption)) obj.Text = ZZGeneral.XRequest(obj.Name);
            }
            if (_Lookup != null)
            {
                _Lookup.Text = ZZGeneral.XRequest(WebLookup.FIELD_NAME);
                _Lookup.XWebOption.Text = ZZGeneral.XRequest(_Lookup.XWebOption.Name);
            }
            // Keys come from both the form and the query string, and a null key counts as "". Only
            // keys with exactly three colon-separated parts are kept. For example,
            // "ZZPanel:Main:KEYS" sets _Panels["Main","KEYS"], and XRequest prefers the form value
            // over the query value.
            foreach (string cKey in objHttpContext.Request.Form.AllKeys.Concat(objHttpContext.Request.QueryString.AllKeys))
            {
                string[] cParts = (cKey ?? "").Split(':');
                if (cParts.Length == 3 && cParts[0] == "ZZPanel") _Panels[cParts[1], cParts[2]] = ZZGeneral.XRequest(cKey);
            }
        }

        public void Render(HtmlTextWriter w)
        {
            // Captions must be loaded before the first Caption call, which is the page title on
            // the next lines.
            _Captions.DbName = DbName;
            _Captions.LoadCaption();
            // An empty view status is treated as "VIEW", both for button filtering and for field
            // editability.
            string cView = VIEW_STATUS_CODE == "" ? "VIEW" : VIEW_STATUS_CODE;
            w.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + AComponent.Enc(Caption(UID_CODE)) + "</title><style>" + STYLE
                + "</style></head><body><form id=\"ZZForm\" method=\"post\">");
            // The status inputs are written first, inside the form, so that every post carries
            // them.
            WindowsStatus.Render(w);
            _Panels.Render(w);

            w.Write("<div class=\"XToolbar\">");
            if (_BTNS != null && _BTNS.BTNS != null)
            {
                foreach (VContexts objButton in _BTNS.BTNS)
                {
                    // VIEW_STATUS is a comma list, and wrapping both sides in commas forces an
                    // exact item match. For example, ",VIEW,EDIT," contains ",EDIT," and the
                    // button shows, but a list holding only "VIEWX" does not match "VIEW".
                    if (!("," + objButton.getValue("VIEW_STATUS") + ",").Contains("," + cView + ",")) continue;
                    // A button that needs a record is disabled unless the data status is exactly
                    // "Verified".
                    bool blnOff = objButton.getBoolean("NEED_RECORD") && _BTNS.DATA_STATUS_CODE != "Verified";
                    w.Write("<button type=\"button\" id=\"btn_" + objButton.getValue("BTN_CODE") + "\"" + (blnOff ? " disabled" : "")
                        + " onclick=\"XEvent('" + objButton.getValue("EVENT_ARGS") + "','" + objButton.getValue("EVENT_STATUS") + "')\">"
                        + AComponent.Enc(Caption(objButton.getValue("LABEL_ID"))) + "</button> ");
                }
            }
            w.Write("</div><div class=\"XTabs\">");
            foreach (string cPanel in _Panels.Names)
            {
                // Each tab posts the same RETRIEVE:ACTIVETAB event with the current view, and
                // return false stops the "#" link from navigating.
                w.Write("<a href=\"#\" onclick=\"XEvent('RETRIEVE:ACTIVETAB','" + cView + "');return false\">" + AComponent.Enc(Caption(cPanel)) + "</a> ");
            }
            w.Write("</div>");
            if (_Lookup != null) _Lookup.Render(w, Caption("btn_LOOKUP"));
            foreach (LogisticException e in Exceptions)
            {
                // Message text is the caption of "lbl_" plus the field name, then the caption of
                // the message code, then Refx when it is not empty. For example, the field QTY
                // with DataMiss and an empty Refx gives "<lbl_QTY caption> <DataMiss caption>".
                w.Write("<div class=\"XMessage\">" + AComponent.Enc(Caption("lbl_" + e.Name) + " " + Caption(e.Logistic) + (e.Refx != "" ? " " + e.Refx : "")) + "</div>");
            }
            // The form uses cView to decide which fields are editable.
            _Form.Render(w, cView, Trans);
            if (_Grid != null) _Grid.Render(w, _Captions);
            // The script is written last, and it is in place before the user can click anything.
            w.Write("</form><script>" + SCRIPT + "</script></body></html>");
        }

        private string Caption(string cLABEL_ID)
        {
            return _Captions.Caption(UID_CODE, cLABEL_ID);
        }
    }

    /// <summary>
    /// The status fields of the screen, read from the request and written back as hidden inputs:
    /// IsPostBack as 1, the event fields empty.
    /// </summary>
    public class XStatus
    {
        /// <summary>
        /// The event fields are read on OnInit but are always written back empty, so a posted event
        /// does not repeat on the next post.
        /// </summary>
        private static readonly string[] EVENTS = { "ZZEventArgs", "ZZEventOpts", "ZZEventStatus", "ZZEventStage" };
        /// <summary>
        /// These values round-trip unchanged, except IsPostBack, which is always written as "1" so
        /// that the following request sees a postback.
        /// </summary>
        private static readonly string[] NAMES = { "IsPostBack", "ZZLiveBlock", "LOGON_LANG", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "ZZXUID_CODE", "ZZUSQL_CODE" };
        private VContexts _Values = new VContexts();

        public void OnInit(HttpContext objHttpContext)
        {
            // Reads through XRequest, which uses the current request and not the argument.
            foreach (string cName in NAMES.Concat(EVENTS)) _Values[cName] = ZZGeneral.XRequest(cName);
        }

        public string this[string cName]
        {
            get { return _Values.getValue(cName); }
            set { _Values[cName] = value; }
        }

        internal void Render(TextWriter w)
        {
            foreach (string cName in NAMES) AComponent.Hidden(w, cName, cName == "IsPostBack" ? "1" : this[cName]);
            foreach (string cName in EVENTS) AComponent.Hidden(w, cName, "");
        }
    }

    /// <summary>
    /// Named values and VContexts of each panel (tab), kept in hidden inputs "ZZPanel:panel:name".
    /// </summary>
    public class WebPanels
    {
        /// <summary>
        /// Keys are "panel:name", matching the middle and last parts of the hidden input names.
        /// </summary>
        private Dictionary<string, string> _Values = new Dictionary<string, string>();
        /// <summary>
        /// Tab names are kept apart from the values and are filled only by callers such as
        /// dbTab.Create.
        /// </summary>
        private List<string> _Names = new List<string>();

        public List<string> Names
        {
            get { return _Names; }
        }

        public string this[string cPanel, string cName]
        {
            get
            {
                string outrns;
                return _Values.TryGetValue(cPanel + ":" + cName, out outrns) ? outrns : "";
            }
            // A null value is stored as "", so reads never return null.
            set { _Values[cPanel + ":" + cName] = value ?? ""; }
        }

        public void setValue(string cPanel, string cName, VContexts objValues)
        {
            // Each name=value pair is UTF-8 base64 encoded and the pairs are joined with '|'. The
            // base64 alphabet has no '|', so the separator stays unambiguous. For example, {A:"1"}
            // becomes "QT0x".
            this[cPanel, cName] = string.Join("|", objValues.Names.Select(n => ZZGeneral.Base64Encoder(n + "=" + objValues.getValue(n))));
        }

        public VContexts getVContexts(string cPanel, string cName)
        {
            VContexts outrns = new VContexts();
            // An empty slot splits into a single "" piece, which is skipped, giving an empty bag.
            // Each piece is expected as setValue wrote it, and it is split at its first '=' so
            // values may contain '='.
            foreach (string s in this[cPanel, cName].Split('|'))
            {
                if (s == "") continue;
                string cPiece = Encoding.UTF8.GetString(Convert.FromBase64String(s));
                outrns[cPiece.Substring(0, cPiece.IndexOf('='))] = cPiece.Substring(cPiece.IndexOf('=') + 1);
            }
            return outrns;
        }

        internal void Render(TextWriter w)
        {
            // Writes "ZZPanel:" plus the "panel:name" key, which is the three-part name that
            // Window.OnInit parses back.
            foreach (KeyValuePair<string, string> kv in _Values) AComponent.Hidden(w, "ZZPanel:" + kv.Key, kv.Value);
        }
    }

    /// <summary>Makes the panels of a screen: one, named by UID_CODE.</summary>
    public class dbTab : BLogic
    {
        public string UID_CODE { get; set; } = "";
        public WebPanels Panels { get; private set; } = new WebPanels();

        public void Create()
        {
            // Replaces any earlier panels, so their values are dropped and only the UID_CODE tab
            // remains.
            Panels = new WebPanels();
            Panels.Names.Add(UID_CODE);
        }
    }

    /// <summary>The lookup bar: the column choice, the text (a list from UGET_CODE) and its button.</summary>
    public class WebLookup
    {
        /// <summary>
        /// The same name is read back in Window.OnInit.
        /// </summary>
        internal const string FIELD_NAME = "Txt_Quick_Lookup";

        public string UGET_CODE { get; set; } = "";
        public string DbName { get; set; } = "";
        public string Text { get; set; } = "";
        public StreamContext Trans { get; set; }
        public WebOption XWebOption { get; set; } = new WebOption();

        internal void Render(TextWriter w, string cButton)
        {
            w.Write("<div class=\"XLookup\">");
            // A hidden column choice is still written as an input so that its value survives the
            // post.
            if (XWebOption.STATUS_CODE == "HIDDEN") AComponent.Hidden(w, XWebOption.Name, XWebOption.PostValue);
            else XWebOption.Render(w, true, Trans);
            // The list attribute ties the box to the datalist written on the next line, and
            // RefreshData reads that list.
            w.Write(" <input type=\"text\" name=\"" + FIELD_NAME + "\" id=\"" + FIELD_NAME + "\" value=\"" + AComponent.Enc(Text) + "\" list=\"" + FIELD_NAME + "_list\">");
            WebBrowser.Render(w, FIELD_NAME + "_list", WebBrowser.Values(Trans, UGET_CODE, ""));
            // The lookup always posts with the VIEW status, whatever the current view is.
            w.Write(" <button type=\"button\" id=\"btn_ZZLOOKUP\" onclick=\"XEvent('RETRIEVE:LOOKUP','VIEW')\">" + AComponent.Enc(cButton) + "</button></div>");
        }
    }

    /// <summary>The toolbar's buttons (ZZBTNS rows) and the data status that enables them.</summary>
    public class WebBTNS
    {
        /// <summary>
        /// Null means no buttons are drawn.
        /// </summary>
        public List<VContexts> BTNS { get; set; } = null;
        public string DATA_STATUS_CODE { get; set; } = "";
    }

    /// <summary>Reads the buttons of BTNS_CODE into XWebBTNS.</summary>
    public class dbToolbar : BLogic
    {
        public string BTNS_CODE { get; set; } = "";
        public string UID_CODE { get; set; } = "";
        public string DATA_STATUS_CODE { get; set; } = "";
        public WebBTNS XWebBTNS { get; private set; } = new WebBTNS();

        /// <summary>
        /// Runs ZZBTNS on the shared Trans with the toolbar and screen codes, then copies its
        /// buttons and the data status into XWebBTNS for Window.AddToolBar.
        /// </summary>
        public void Process()
        {
            ZZBTNS objZZBTNS = new ZZBTNS();
            objZZBTNS.BTNS_CODE = BTNS_CODE;
            objZZBTNS.UID_CODE = UID_CODE;
            objZZBTNS.Trans = Trans;
            objZZBTNS.Process();
            XWebBTNS.BTNS = objZZBTNS.BTNS;
            XWebBTNS.DATA_STATUS_CODE = DATA_STATUS_CODE;
        }
    }
}
