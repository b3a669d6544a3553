/*
 * Builds and renders a web page that edits records with code, class code, name, company code and
 * prefix code fields, shown as a form above a paged list. OnInit reads the request's status
 * values, gets the logon id and language from the live block, and opens one StreamContext that
 * every helper shares. It then sets up the fixed controls, any custom-field controls and the
 * permission-gated audit captions, and attaches the form, the quick lookup and the cells panel to
 * one Window. setValue and getValue copy values between the controls and the entity. Render then
 * builds the toolbar, applies the quick lookup filter to the list and writes the window, so OnInit
 * must run first because Trans and every control are only set up there.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
		public class UID02101AV
		{
				#region "Declaration of variables."
				/// <summary>
				/// Passed as the source name in the ZZTrace calls in OnInit and Render.
				/// </summary>
				const string ZFILE_NAME = "UID02101AV";
				/// <summary>
				/// Handed to the cells panel as its ZZMUKI_EDITION in OnInit.
				/// </summary>
				const string IXLELIN_EDITION = "MIN";
  private string _ATVT_CODE = "";
  /// <summary>
  /// Key used for captions, permissions, options, dependencies, custom fields and panels; OnInit
  /// assigns the same value again before using it.
  /// </summary>
  private string UID_CODE   = "UID02101A";
  private string _DbName = "";
  private string _DATA_STATUS_CODE = "NONE";
				private XForm oXForm = null;
  private string _LOGON_LANG = "";

  /// <summary>
  /// Key into XLiveManagement for the logon id and fallback language; OnInit fills it from the
  /// status data and also passes it to the converter and the window.
  /// </summary>
  private string _ZZLiveBlock = "";
  private string _ZZEventOpts    = "";
  private string _ZZVIEW_STATUS_CODE = "";
  private string _ZZVIEW_STAGEU_CODE = "";
  private string _ZZEventStatus = "";
  private string _ZZEventStage = "";
  private string _ZZEventArgs  = "";
  
  private string _ZZLOGON_ID = "";

				private Ixlelin.Framework.Util.XConvert _Convert = new Ixlelin.Framework.Util.XConvert();
				private Ixlelin.Framework.ZZCaptions _Captions = new Ixlelin.Framework.ZZCaptions();

				/// <summary>
				/// Null until OnInit creates it from DbName; the same instance is then shared by
				/// the converter, permission check, panels, options, custom fields, lookup, window,
				/// toolbar and button sets.
				/// </summary>
				private StreamContext  Trans = null;		
				/// <summary>
				/// Holds the record's values: setValue writes into it, getValue and Render read
				/// from it, and the Entity property can replace it.
				/// </summary>
				private UID02101AE _UID02101AEntity = new UID02101AE();
  
    /// <summary>
    /// Replaced in OnInit by the panels that dbTab builds; getValue and Render then store values in
    /// that replacement.
    /// </summary>
    WebPanels    objWebPanels = new WebPanels();
  
  private XEventArgs objXEventArgs = new XEventArgs();

				private ZZDocsPermission _DocsPermission = new ZZDocsPermission();

    /// <summary>
    /// Request status values; OnInit initialises it from the HTTP context before reading any key,
    /// and Render writes the view codes back and hands it to the window.
    /// </summary>
    XStatus	_STATUS_DATA   = new XStatus();
    /// <summary>
    /// Together with _WebOption, its text drives the quick filter that Render adds to the list.
    /// </summary>
    WebLookup _WebLookup  = new WebLookup();
    WebOption _WebOption  = new WebOption();
    
    Window       oWindow  = new Window();    
    WebBTNS     objWebBTNS= new WebBTNS();
  
    /// <summary>
    /// Paged list panel; OnInit sets it up once and Render gives it the view codes, pointer and
    /// filter before Process.
    /// </summary>
    WebCellsPanel _WebCellsPanel = new WebCellsPanel();
    
    WebTextBox objZUODTPTM_ODTP_CODE = new WebTextBox();
    WebOption objZUODTPTM_ODTP_CLASS_CODE = new WebOption();
    WebTextBox objZUODTPTM_ODTP_NAME01 = new WebTextBox();
    WebTextBox objZUODTPTM_COMP_CODE = new WebTextBox();
    WebBrowser objZUODTPTM_COMP_CODEBrw= new WebBrowser();
    WebTextBox objZUODTPTM_PREFIX_CODE = new WebTextBox();
    WebBrowser objZUODTPTM_PREFIX_CODEBrw= new WebBrowser();
    WebCaption objZUODTPTM_USECURITY_CODE1 = new WebCaption();
    WebCaption objZUODTPTM_USECURITY_CODE2 = new WebCaption();
    WebCaption objZUODTPTM_USECURITY_CODE3 = new WebCaption();
    WebCaption objZUODTPTM_USECURITY_CODE4 = new WebCaption();
    WebCaption objZUODTPTM_USECURITY_CODE5 = new WebCaption();
    WebCaption objZUODTPTM_USECURITY_CODE6 = new WebCaption();
    WebCaption objZUODTPTM_UZADD_DATE = new WebCaption();
    WebCaption objZUODTPTM_UZADD_USER = new WebCaption();
    WebCaption objZUODTPTM_UZCHG_DATE = new WebCaption();
    WebCaption objZUODTPTM_UZCHG_USER = new WebCaption();
    WebCaption objZUODTPTM_USECURITY_RIGHT = new WebCaption();
    WebCaption objZUODTPTM_USTAGE_CODE  = new WebCaption();
    WebHideBox objDATA_VFS_UXDIR_CODE= new WebHideBox();
    WebCaption objZUODTPTM_XUID_CODE   = new WebCaption();

				/// <summary>
				/// Collects each custom-field control that OnInit builds from the ZZCDF rows.
				/// </summary>
				private List<AComponent> _ZZCDFElect = new List<AComponent>();

  /// <summary>
  /// Handed to the window just before it renders.
  /// </summary>
  public List<LogisticException>  Exceptions     = new List<LogisticException>();

  #endregion		

  #region "Class constructor"
				public UID02101AV ()
				{
				}
  #endregion

  /// <summary>
  /// Copies the five editable controls' text into the entity, passed through _Convert.ToString.
  /// ODTP_CODE is the exception: when IsPostBack is empty, a non-empty lnk_ZUODTPTM_ODTP_CODE
  /// request value replaces the textbox text. For example, a request with that value set to "A1"
  /// and an empty box leaves ODTP_CODE as "A1".
  /// </summary>
  public void setValue()
  {
    _UID02101AEntity.ODTP_CODE = _Convert.ToString(objZUODTPTM_ODTP_CODE.Text);
    if (_STATUS_DATA["IsPostBack"] == "")
    {
      if(ZZGeneral.XRequest("lnk_ZUODTPTM_ODTP_CODE") != "")
      {
        _UID02101AEntity.ODTP_CODE =   ZZGeneral.XRequest("lnk_ZUODTPTM_ODTP_CODE");
      }
    }
    // Only these editable fields are read back; the security and audit captions are never copied
    // into the entity.
    _UID02101AEntity.ODTP_CLASS_CODE = _Convert.ToString(objZUODTPTM_ODTP_CLASS_CODE.Text);
    _UID02101AEntity.ODTP_NAME01 = _Convert.ToString(objZUODTPTM_ODTP_NAME01.Text);
    _UID02101AEntity.COMP_CODE = _Convert.ToString(objZUODTPTM_COMP_CODE.Text);
    _UID02101AEntity.PREFIX_CODE = _Convert.ToString(objZUODTPTM_PREFIX_CODE.Text);
  }

  /// <summary>
  /// Copies entity values back into the controls and also stores ODTP_CODE in the panels under
  /// "UID02101A" and "XODTP_CODE". Editable values go through _Convert.ToString, while the caption
  /// values are assigned directly and USECURITY_RIGHT goes through ToString().
  /// </summary>
  public void getValue()
  {
    objWebPanels["UID02101A","XODTP_CODE"]  = _Convert.ToString(_UID02101AEntity.ODTP_CODE);
    objZUODTPTM_ODTP_CODE.Text  = _Convert.ToString(_UID02101AEntity.ODTP_CODE);
    objZUODTPTM_ODTP_CLASS_CODE.Text  = _Convert.ToString(_UID02101AEntity.ODTP_CLASS_CODE);
    objZUODTPTM_ODTP_NAME01.Text  = _Convert.ToString(_UID02101AEntity.ODTP_NAME01);
    objZUODTPTM_COMP_CODE.Text  = _Convert.ToString(_UID02101AEntity.COMP_CODE);
    objZUODTPTM_PREFIX_CODE.Text  = _Convert.ToString(_UID02101AEntity.PREFIX_CODE);
    objZUODTPTM_USECURITY_CODE1.Text  = _UID02101AEntity.USECURITY_CODE1;
    objZUODTPTM_USECURITY_CODE2.Text  = _UID02101AEntity.USECURITY_CODE2;
    objZUODTPTM_USECURITY_CODE3.Text  = _UID02101AEntity.USECURITY_CODE3;
    objZUODTPTM_USECURITY_CODE4.Text  = _UID02101AEntity.USECURITY_CODE4;
    objZUODTPTM_USECURITY_CODE5.Text  = _UID02101AEntity.USECURITY_CODE5;
    objZUODTPTM_USECURITY_CODE6.Text  = _UID02101AEntity.USECURITY_CODE6;
    objZUODTPTM_USECURITY_RIGHT.Text  = _UID02101AEntity.USECURITY_RIGHT.ToString();
    objZUODTPTM_UZADD_DATE.Text  = _UID02101AEntity.UZADD_DATE;
    objZUODTPTM_UZADD_USER.Text  = _UID02101AEntity.UZADD_USER;
    objZUODTPTM_UZCHG_DATE.Text  = _UID02101AEntity.UZCHG_DATE;
    objZUODTPTM_UZCHG_USER.Text  = _UID02101AEntity.UZCHG_USER;
  }

				/// <summary>
				/// Sets up all state for the request, step by step. Status and live-block values
				/// are read first, then the shared Trans, then captions, then the controls in the
				/// order they are added to the form. The cells panel comes next, and the window's
				/// own OnInit runs last, after everything it displays has been attached.
				/// </summary>
				public void OnInit(System.Web.HttpContext objHttpContext)
  {

    UID_CODE = "UID02101A";
    // DbName must be set here, before the StreamContext and XLiveManagement read it; any value
    // assigned through the property earlier is overwritten.
    DbName = ZZGeneral.DbName();

    // Must run before the reads below, which take the event, view and language values from the
    // initialised status data.
    _STATUS_DATA.OnInit(objHttpContext);
    _STATUS_DATA["ZZXUID_CODE"]= UID_CODE;
    _STATUS_DATA["ZZUSQL_CODE"]= "QID02101A";
    
    ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
    ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];

    LOGON_LANG  = _STATUS_DATA["LOGON_LANG"];
    ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
    ZZEventStage = _STATUS_DATA["ZZEventStage"];
    ZZEventArgs = _STATUS_DATA["ZZEventArgs"];

    ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
    ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];

    Trans = new StreamContext(DbName);

    ZZTrace.Debug(ZFILE_NAME,"...123456...---"+ZZLiveBlock);
    XLiveManagement objXLiveManagement= XLiveManagement.getInstance();
    objXLiveManagement.DbName = DbName;
    // The logon id always comes from the live block. The language comes from it only when the
    // status data gave an empty LOGON_LANG.
    ZZLOGON_ID = objXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
    if(LOGON_LANG == "")
    {
      LOGON_LANG = objXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
    }
    _Convert.ZZLiveBlock = ZZLiveBlock;
    _Convert.Trans = Trans;

    // A fresh ZZCaptions replaces the field's initial instance, and LoadCaption further down must
    // run before the first Caption call.
    _Captions = new ZZCaptions();
    _Captions.DbName = DbName;
    _DocsPermission.Trans = Trans;

    // Builds the panels for this UID with the shared Trans; they replace objWebPanels and are
    // attached to the window.
    dbTab objdbTab = new dbTab();
    objdbTab.UID_CODE = UID_CODE;
    objdbTab.Trans = Trans;
    objdbTab.Create();

    objWebPanels                 = objdbTab.Panels;
    oWindow.AddPanels(objWebPanels);

    oWindow.Trans = Trans;
    oWindow.ZZLiveBlock = ZZLiveBlock;
    oWindow.LOGON_LANG  = LOGON_LANG;
				// Used only for the ZZLOOKUP_ANY_COLUMN check, which passes "YES" as its second
				// argument.
				ZZSetting objZZSetting = new ZZSetting();
				objZZSetting.Trans = Trans;
				
    _Captions.LoadCaption();

    // The option list names the columns the quick lookup can search. When the setting is on, an
    // any-column entry is added first and the option's STATUS_CODE and VIEW_STAGEU_CODE become
    // HIDDEN. Otherwise it stays VIEW.
    _WebOption.Name = "Txt_Quick_Field";
    _WebOption.STATUS_CODE  = "VIEW";
    _WebOption.VIEW_STATUS_CODE = "VIEW";
    if(objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN","YES"))
    {
      _WebOption.Add ("ZZLOOKUP_ANY_COLUMN",_Captions.Caption(UID_CODE,"lbl_ZZLOOKUP_ANY_COLUMN"));
      _WebOption.STATUS_CODE  = "HIDDEN";
      _WebOption.VIEW_STAGEU_CODE = "HIDDEN";
    }
    // Each key is a table-qualified column name, and Render passes the chosen key to
    // AddXWhereClause.
    _WebOption.Add ("ZUODTPTM.ODTP_CODE",_Captions.Caption(UID_CODE,"lbl_ODTP_CODE"));
    _WebOption.Add ("ZUODTPTM.ODTP_CLASS_CODE",_Captions.Caption(UID_CODE,"lbl_ODTP_CLASS_CODE"));
    _WebOption.Add ("ZUODTPTM.ODTP_NAME01",_Captions.Caption(UID_CODE,"lbl_ODTP_NAME01"));
    _WebOption.Add ("ZUODTPTM.COMP_CODE",_Captions.Caption(UID_CODE,"lbl_COMP_CODE"));
    _WebOption.Add ("ZUODTPTM.PREFIX_CODE",_Captions.Caption(UID_CODE,"lbl_PREFIX_CODE"));

    // The lookup reads its column choices from _WebOption and is registered with the window.
    _WebLookup.UGET_CODE = "QDD02101A";
    _WebLookup.Trans = Trans;
    _WebLookup.DbName = DbName;
    _WebLookup.XWebOption = _WebOption;   
    oWindow.AddLookUp(_WebLookup);

    // These three helpers are keyed by the UID and Trans here but are only processed further down,
    // once their targets exist.
    XOption objXOption = new XOption();
    objXOption.UID_CODE = UID_CODE;
    objXOption.Trans = Trans;

    XDepend objXDepend = new XDepend();
    objXDepend.UID_CODE = UID_CODE;
    objXDepend.Trans = Trans;

    ZZCDF objZZCDF = new ZZCDF();
    objZZCDF.UID_CODE = UID_CODE;
    objZZCDF.Trans = Trans;

    // Collects every control added below; the form is attached to the window only after the
    // dependencies are processed.
    oXForm = new XForm();
    oXForm.UID_CODE = UID_CODE;
    oXForm.DbName = DbName;
    #region "WebForm Object prefixed with Txt_"
    // Index sets layout order: 103000, 104000, 105000, 107000 and 110000 for the fixed fields,
    // with the hidden box at 102002. Custom fields use their ORDINAL, so they can fall between
    // these.
    objZUODTPTM_ODTP_CODE.Name = "Txt_ZUODTPTM_ODTP_CODE";
    objZUODTPTM_ODTP_CODE.OnBlurEvents = "";
    objZUODTPTM_ODTP_CODE.Length = 8;
    objZUODTPTM_ODTP_CODE.Height = 0;
    objZUODTPTM_ODTP_CODE.Decimal_Point = 0;
    // Lists ADDNEW alone, as do the class and company fields, while the name and prefix fields
    // list ADDNEW,UPDATE.
    objZUODTPTM_ODTP_CODE.STATUS_CODE = "ADDNEW";
    objZUODTPTM_ODTP_CODE.Compulsory  = true;
    objZUODTPTM_ODTP_CODE.Caption= _Captions.Caption(UID_CODE,"lbl_ODTP_CODE");
    objZUODTPTM_ODTP_CODE.COLSPAN= 1;
    objZUODTPTM_ODTP_CODE.ROWSPAN= 1;
    objZUODTPTM_ODTP_CODE.Index  = 103000;
    objZUODTPTM_ODTP_CODE.NEW_LINE= true;
    objZUODTPTM_ODTP_CODE.NEW_CELL= true;
    objZUODTPTM_ODTP_CODE.LINE_REVEAL = false;
    oXForm.AddObject(objZUODTPTM_ODTP_CODE);

    objZUODTPTM_ODTP_CLASS_CODE.Name = "Txt_ZUODTPTM_ODTP_CLASS_CODE";
    objZUODTPTM_ODTP_CLASS_CODE.OnBlurEvents = "";
    objZUODTPTM_ODTP_CLASS_CODE.Length = 15;
    objZUODTPTM_ODTP_CLASS_CODE.Height = 0;
    objZUODTPTM_ODTP_CLASS_CODE.Decimal_Point = 0;
    objZUODTPTM_ODTP_CLASS_CODE.STATUS_CODE = "ADDNEW";
    objZUODTPTM_ODTP_CLASS_CODE.Compulsory  = true;
    objZUODTPTM_ODTP_CLASS_CODE.Caption= _Captions.Caption(UID_CODE,"lbl_ODTP_CLASS_CODE");
    objZUODTPTM_ODTP_CLASS_CODE.COLSPAN= 1;
    objZUODTPTM_ODTP_CLASS_CODE.ROWSPAN= 1;
    objZUODTPTM_ODTP_CLASS_CODE.Index  = 104000;
    objZUODTPTM_ODTP_CLASS_CODE.NEW_LINE= true;
    objZUODTPTM_ODTP_CLASS_CODE.NEW_CELL= true;
    objZUODTPTM_ODTP_CLASS_CODE.LINE_REVEAL = false;
    oXForm.AddObject(objZUODTPTM_ODTP_CLASS_CODE);

    // The class choices are loaded from option set OPT_ODTP_CLASS after the control is on the
    // form, then assigned to it.
    objXOption.OPT_CODE = "OPT_ODTP_CLASS";
    objXOption.Process();
    objZUODTPTM_ODTP_CLASS_CODE.Option = objXOption.Option;

    objZUODTPTM_ODTP_NAME01.Name = "Txt_ZUODTPTM_ODTP_NAME01";
    objZUODTPTM_ODTP_NAME01.OnBlurEvents = "";
    objZUODTPTM_ODTP_NAME01.Length = 40;
    objZUODTPTM_ODTP_NAME01.Height = 0;
    objZUODTPTM_ODTP_NAME01.Decimal_Point = 0;
    objZUODTPTM_ODTP_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
    objZUODTPTM_ODTP_NAME01.Compulsory  = true;
    objZUODTPTM_ODTP_NAME01.Caption= _Captions.Caption(UID_CODE,"lbl_ODTP_NAME01");
    objZUODTPTM_ODTP_NAME01.COLSPAN= 1;
    objZUODTPTM_ODTP_NAME01.ROWSPAN= 1;
    objZUODTPTM_ODTP_NAME01.Index  = 105000;
    objZUODTPTM_ODTP_NAME01.NEW_LINE= true;
    objZUODTPTM_ODTP_NAME01.NEW_CELL= true;
    objZUODTPTM_ODTP_NAME01.LINE_REVEAL = false;
    oXForm.AddObject(objZUODTPTM_ODTP_NAME01);

    objZUODTPTM_COMP_CODE.Name = "Txt_ZUODTPTM_COMP_CODE";
    objZUODTPTM_COMP_CODE.OnBlurEvents = "";
    objZUODTPTM_COMP_CODE.Length = 8;
    objZUODTPTM_COMP_CODE.Height = 0;
    objZUODTPTM_COMP_CODE.Decimal_Point = 0;
    objZUODTPTM_COMP_CODE.STATUS_CODE = "ADDNEW";
    objZUODTPTM_COMP_CODE.Compulsory  = false;
    objZUODTPTM_COMP_CODE.Caption= _Captions.Caption(UID_CODE,"lbl_COMP_CODE");
    objZUODTPTM_COMP_CODE.COLSPAN= 1;
    objZUODTPTM_COMP_CODE.ROWSPAN= 1;
    objZUODTPTM_COMP_CODE.Index  = 107000;
    objZUODTPTM_COMP_CODE.NEW_LINE= true;
    objZUODTPTM_COMP_CODE.NEW_CELL= true;
    objZUODTPTM_COMP_CODE.LINE_REVEAL = false;
    oXForm.AddObject(objZUODTPTM_COMP_CODE);
    // A browse helper keyed by COMP_CODE is attached, with ZNCOMPTM.COMP_CODE as its active field.
    objZUODTPTM_COMP_CODE.Browser = objZUODTPTM_COMP_CODEBrw;
    objZUODTPTM_COMP_CODEBrw.UGET_CODE   = "COMP_CODE";
    objZUODTPTM_COMP_CODEBrw.Data_Viewer = "";
    objZUODTPTM_COMP_CODEBrw.ACTIVE_FIELD = "ZNCOMPTM.COMP_CODE";
    #region "Xun Tiao"
    // Replaces the empty OnBlurEvents set above with a RefreshData script that uses the same
    // UGET_CODE and control name.
    objZUODTPTM_COMP_CODE.OnBlurEvents = "RefreshData('COMP_CODE','XREF','Txt_ZUODTPTM_COMP_CODE');";
				objZUODTPTM_COMP_CODE.UGET_CODE    = "COMP_CODE";
				#endregion

    objZUODTPTM_PREFIX_CODE.Name = "Txt_ZUODTPTM_PREFIX_CODE";
    objZUODTPTM_PREFIX_CODE.OnBlurEvents = "";
    objZUODTPTM_PREFIX_CODE.Length = 20;
    objZUODTPTM_PREFIX_CODE.Height = 0;
    objZUODTPTM_PREFIX_CODE.Decimal_Point = 0;
    objZUODTPTM_PREFIX_CODE.STATUS_CODE = "ADDNEW,UPDATE";
    objZUODTPTM_PREFIX_CODE.Compulsory  = true;
    objZUODTPTM_PREFIX_CODE.Caption= _Captions.Caption(UID_CODE,"lbl_PREFIX_CODE");
    objZUODTPTM_PREFIX_CODE.COLSPAN= 1;
    objZUODTPTM_PREFIX_CODE.ROWSPAN= 1;
    objZUODTPTM_PREFIX_CODE.Index  = 110000;
    objZUODTPTM_PREFIX_CODE.NEW_LINE= true;
    objZUODTPTM_PREFIX_CODE.NEW_CELL= true;
    objZUODTPTM_PREFIX_CODE.LINE_REVEAL = false;
    oXForm.AddObject(objZUODTPTM_PREFIX_CODE);
    // The prefix field follows the same browse and blur pattern, keyed by BXD20022A and
    // ZUPREFXM.PREFIX_CODE.
    objZUODTPTM_PREFIX_CODE.Browser = objZUODTPTM_PREFIX_CODEBrw;
    objZUODTPTM_PREFIX_CODEBrw.UGET_CODE   = "BXD20022A";
    objZUODTPTM_PREFIX_CODEBrw.Data_Viewer = "";
    objZUODTPTM_PREFIX_CODEBrw.ACTIVE_FIELD = "ZUPREFXM.PREFIX_CODE";
    #region "Xun Tiao"
    objZUODTPTM_PREFIX_CODE.OnBlurEvents = "RefreshData('BXD20022A','XREF','Txt_ZUODTPTM_PREFIX_CODE');";
				objZUODTPTM_PREFIX_CODE.UGET_CODE    = "BXD20022A";
				#endregion

    // One control is built per custom-field row. CDF_TP_CODE picks the type: D gives a date box, L
    // a checkbox, N a float box, and any other value a text box.
    objZZCDF.Process();
    AComponent obj;
    foreach( VContexts objVContexts in objZZCDF.ZZCDFS)
    {
      if(objVContexts.getValue("CDF_TP_CODE") == "D")
      {
        obj = new WebDateBox();
      }
      else if(objVContexts.getValue("CDF_TP_CODE") == "L")
      {
        obj = new WebCheckBox();
      }
      else if(objVContexts.getValue("CDF_TP_CODE") == "N")
      {
        obj = new WebFloatBox();
      }
      else
      {
        obj = new WebTextBox();
      }
      // The name is "Txt_CDF_" plus CDF_CODE, so code "X1" becomes "Txt_CDF_X1". Length, decimals,
      // status and order come from the row.
      obj.Name = "Txt_CDF_"+objVContexts.getValue("CDF_CODE");
      obj.Length = objVContexts.getInteger("CDF_LENGTH");
      obj.Height = 1;
      obj.Decimal_Point = objVContexts.getInteger("DECIMAL_POINT");
      obj.STATUS_CODE = objVContexts.getValue("STATUS_CODE");
      // A nullable column gives an optional control, and a non-nullable one a compulsory control.
      obj.Compulsory  = (!objVContexts.getBoolean("COLUMN_NULLABLE"));
      // A non-empty LABEL_ID is looked up as a caption; otherwise CDF_NAME01 is used as the
      // caption text as it stands.
      if(objVContexts.getValue("LABEL_ID") != "")
      {
        obj.Caption= _Captions.Caption(UID_CODE,objVContexts.getValue("LABEL_ID"));
      }
      else
      {
        obj.Caption= objVContexts.getValue("CDF_NAME01");
      }
      obj.COLSPAN= 1;
      obj.ROWSPAN= 1;
      obj.Index  = objVContexts.getInteger("ORDINAL");
      obj.NEW_LINE= true;
      obj.NEW_CELL= true;
      obj.LINE_REVEAL = false;
      _ZZCDFElect.Add(obj);
      oXForm.AddObject(obj);
    }

    // The security and audit captions are added only when AccessRight passes for this UID, logon
    // id and "SECURITY_CODE". They go through AuthObject, not AddObject. NEW_LINE is set true on
    // the first of each pair and explicitly false on the stage caption.
    if(_DocsPermission.AccessRight(UID_CODE,ZZLOGON_ID,"SECURITY_CODE"))
    {
    objZUODTPTM_USECURITY_CODE1.NEW_LINE= true;
    objZUODTPTM_USECURITY_CODE1.Name = "Txt_ZUODTPTM_USECURITY_CODE1";
    objZUODTPTM_USECURITY_CODE1.Caption= _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE1");
    oXForm.AuthObject(objZUODTPTM_USECURITY_CODE1);
    objZUODTPTM_USECURITY_CODE2.Name = "Txt_ZUODTPTM_USECURITY_CODE2";
    objZUODTPTM_USECURITY_CODE2.Caption= _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE2");
    oXForm.AuthObject(objZUODTPTM_USECURITY_CODE2);
    objZUODTPTM_USECURITY_CODE3.NEW_LINE= true;
    objZUODTPTM_USECURITY_CODE3.Name = "Txt_ZUODTPTM_USECURITY_CODE3";
    objZUODTPTM_USECURITY_CODE3.Caption= _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE3");
    oXForm.AuthObject(objZUODTPTM_USECURITY_CODE3);
    objZUODTPTM_USECURITY_CODE4.Name = "Txt_ZUODTPTM_USECURITY_CODE4";
    objZUODTPTM_USECURITY_CODE4.Caption= _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE4");
    oXForm.AuthObject(objZUODTPTM_USECURITY_CODE4);
    objZUODTPTM_USECURITY_CODE5.NEW_LINE= true;
    objZUODTPTM_USECURITY_CODE5.Name = "Txt_ZUODTPTM_USECURITY_CODE5";
    objZUODTPTM_USECURITY_CODE5.Caption= _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE5");
    oXForm.AuthObject(objZUODTPTM_USECURITY_CODE5);
    objZUODTPTM_USECURITY_CODE6.Name = "Txt_ZUODTPTM_USECURITY_CODE6";
    objZUODTPTM_USECURITY_CODE6.Caption= _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE6");
    oXForm.AuthObject(objZUODTPTM_USECURITY_CODE6);
    objZUODTPTM_USECURITY_RIGHT.NEW_LINE= true;
    objZUODTPTM_USECURITY_RIGHT.Name = "Txt_ZUODTPTM_USECURITY_RIGHT";
    objZUODTPTM_USECURITY_RIGHT.Caption= _Captions.Caption(UID_CODE,"lbl_USECURITY_RIGHT");
    oXForm.AuthObject(objZUODTPTM_USECURITY_RIGHT);
    objZUODTPTM_USTAGE_CODE.NEW_LINE= false;
    objZUODTPTM_USTAGE_CODE.Name = "Txt_ZUODTPTM_USTAGE_CODE";
    objZUODTPTM_USTAGE_CODE.Caption= _Captions.Caption(UID_CODE,"lbl_USTAGE_CODE");
    oXForm.AuthObject(objZUODTPTM_USTAGE_CODE);
    objZUODTPTM_UZADD_DATE.NEW_LINE= true;
    objZUODTPTM_UZADD_DATE.Name = "Txt_ZUODTPTM_UZADD_DATE";
    objZUODTPTM_UZADD_DATE.Caption= _Captions.Caption(UID_CODE,"lbl_UZADD_DATE");
    oXForm.AuthObject(objZUODTPTM_UZADD_DATE);
    objZUODTPTM_UZADD_USER.Name = "Txt_ZUODTPTM_UZADD_USER";
    objZUODTPTM_UZADD_USER.Caption= _Captions.Caption(UID_CODE,"lbl_UZADD_USER");
    oXForm.AuthObject(objZUODTPTM_UZADD_USER);
    objZUODTPTM_UZCHG_DATE.NEW_LINE= true;
    objZUODTPTM_UZCHG_DATE.Name = "Txt_ZUODTPTM_UZCHG_DATE";
    objZUODTPTM_UZCHG_DATE.Caption= _Captions.Caption(UID_CODE,"lbl_UZCHG_DATE");
    oXForm.AuthObject(objZUODTPTM_UZCHG_DATE);
    objZUODTPTM_UZCHG_USER.Name = "Txt_ZUODTPTM_UZCHG_USER";
    objZUODTPTM_UZCHG_USER.Caption= _Captions.Caption(UID_CODE,"lbl_UZCHG_USER");
    oXForm.AuthObject(objZUODTPTM_UZCHG_USER);
    }

    // The hidden directory box and the UID caption are added whether or not the permission check
    // passed.
    objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
    objDATA_VFS_UXDIR_CODE.Caption= _Captions.Caption(UID_CODE,"lbl_UXDIR_CODE");
    objDATA_VFS_UXDIR_CODE.NEW_CELL= true;
    objDATA_VFS_UXDIR_CODE.NEW_LINE= true;
    objDATA_VFS_UXDIR_CODE.Index  = 102002;
    objDATA_VFS_UXDIR_CODE.STATUS_CODE= "HIDDEN";
    oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
    objZUODTPTM_XUID_CODE.NEW_LINE= true;
    objZUODTPTM_XUID_CODE.Name = "Txt_ZUODTPTM_XUID_CODE";
    objZUODTPTM_XUID_CODE.Caption= _Captions.Caption(UID_CODE,"lbl_XUID_CODE");
    objZUODTPTM_XUID_CODE.Text  = "UID02101A";
    oXForm.AuthObject(objZUODTPTM_XUID_CODE);
    #endregion
    _Captions.Caption(UID_CODE,"lbl_XUID_CODE");
    // Dependencies are processed once every control has been added, then handed to the form before
    // the form joins the window.
    objXDepend.Process();
    oXForm.AddXDepend(  objXDepend.Depends);
    oWindow.AddWebForm(oXForm);

    #region "WxfCellsPanel"
    // The list runs query QID02101A, the same code placed in the status data as ZZUSQL_CODE, and
    // shows 15 rows per page. Its OnInit runs before WxfLook_Up is set.
    _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
    _WebCellsPanel.Name = "Wxf";
    _WebCellsPanel.UID_CODE = UID_CODE;
    _WebCellsPanel.USQL_CODE = "QID02101A";
    _WebCellsPanel.STATUS_CODE = "VIEW";
    _WebCellsPanel.IsRender = true;
    _WebCellsPanel.DbName = DbName;
    _WebCellsPanel.PageSize = 15;
    _WebCellsPanel.OnInit(objHttpContext);
    _WebCellsPanel.WxfLook_Up = true;
    if(_WebCellsPanel.USQL_CODE  != "")
    {
      oWindow.AddWxfPanel(_WebCellsPanel);
    }
   #endregion
    oWindow.DbName = DbName;
    // Runs last, after the panels, lookup, form and list are attached.
    oWindow.OnInit(objHttpContext);
  }

 
  /// <summary>
  /// Writes the page for the current request, using the state OnInit left behind. The toolbar is
  /// built from the entity's DATA_STATUS_CODE. View codes are pushed into the status data, window
  /// and list, and the quick filter is added to the list before it is processed and the window
  /// renders.
  /// </summary>
  public void Render(HtmlTextWriter objTextWriter)
  {
    // Records the list's view status and the current stage in the panels under "UID02101A".
    objWebPanels.setValue("UID02101A","view_status",_WebCellsPanel.VIEW_STATUS);
    objWebPanels["UID02101A","stage"] = ZZVIEW_STAGEU_CODE;

    // The toolbar comes from button set BASIC for this UID and replaces objWebBTNS, which is added
    // to the window further down.
    dbToolbar objdbToolbar = new dbToolbar();
    objdbToolbar.BTNS_CODE = "BASIC;";
    objdbToolbar.UID_CODE  = UID_CODE;
    objdbToolbar.Trans     = Trans;
    objdbToolbar.DATA_STATUS_CODE = _UID02101AEntity.DATA_STATUS_CODE;
    objdbToolbar.Process();
    objWebBTNS = objdbToolbar.XWebBTNS;

    ZZBTNS objZZBTNS = new ZZBTNS();
    objZZBTNS.BTNS_CODE = "UID02101A_FUNS;Basic_VFS";
    objZZBTNS.UID_CODE = UID_CODE;
    objZZBTNS.BTN_CLASS_CODE = "FUNS";
    objZZBTNS.Trans = Trans;
    objZZBTNS.DATA_STATUS_CODE = _UID02101AEntity.DATA_STATUS_CODE;
    
    objZZBTNS.Process();
    if(objZZBTNS.BTNS != null)
    {
    }    
		
			ZZBTNS objZZBTNS1 = new ZZBTNS();
			objZZBTNS1.BTNS_CODE = "ADVANCE;UID02101A";
			objZZBTNS1.UID_CODE = UID_CODE;
			objZZBTNS1.BTN_CLASS_CODE = "PRINT";
			objZZBTNS1.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			objZZBTNS1.Trans = Trans;
    objZZBTNS1.DATA_STATUS_CODE = _UID02101AEntity.DATA_STATUS_CODE;
			objZZBTNS1.Process();
			if(objZZBTNS1.BTNS != null)
			{
			}		
    
    oWindow.AddToolBar(objWebBTNS);
    // Shows the stage in its caption and writes both view codes back to the status data, which the
    // window receives below.
    objZUODTPTM_USTAGE_CODE.Text  = ZZVIEW_STAGEU_CODE;
    _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
    _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;

    oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
    oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

    _WebCellsPanel.Trans = Trans;
    _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
    _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
    _WebCellsPanel.ZZEventArgs = ZZEventArgs;


    // Points the list at the entity's PK_DATA.
    _WebCellsPanel.Pointer_Value = _UID02101AEntity.PK_DATA;     
    if(_WebCellsPanel.USQL_CODE  != "")
    {
      // A filter is added only when both the option and the lookup text are non-empty. Text
      // containing ";" is passed as a column list under ZZLOOKUP_ANY_COLUMN. Exactly
      // "ZZLOOKUP_ANY_COLUMN" expands to the five columns below, starting ";ZUODTPTM.ODTP_CODE".
      // Any other text is one column, so option "ZUODTPTM.COMP_CODE" with lookup "C01" gives
      // AddXWhereClause("", "ZUODTPTM.COMP_CODE", "C01").
      if(_WebOption.Text != "" && _WebLookup.Text != "")
      {
        string strQuickField = "";
        strQuickField += ";ZUODTPTM.ODTP_CODE";
        strQuickField += ";ZUODTPTM.ODTP_CLASS_CODE";
        strQuickField += ";ZUODTPTM.ODTP_NAME01";
        strQuickField += ";ZUODTPTM.COMP_CODE";
        strQuickField += ";ZUODTPTM.PREFIX_CODE";
        // Logs the chosen option text at error level under this file's name.
        ZZTrace.Error(ZFILE_NAME,"lookup_xxxxxx"+_WebOption.Text);
        if(_WebOption.Text.IndexOf(";") >= 0)
        {
          _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN",_WebOption.Text,_WebLookup.Text);
        }
					else if(_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN",strQuickField,_WebLookup.Text);
					}				
        else
        {
          _WebCellsPanel.AddXWhereClause( "", _WebOption.Text, _WebLookup.Text );
        }
           
    
      }
    }
    // Must follow the pointer and filter setup above so the list query uses them.
    _WebCellsPanel.Process();

    // The window receives the status data, UID, an empty template, Trans and the exception list
    // before it writes the output.
    oWindow.WindowsStatus = _STATUS_DATA;
    oWindow.UID_CODE = "UID02101A";
    oWindow.Template   = "";
    oWindow.Trans = Trans;
    oWindow.Exceptions      = Exceptions;
    oWindow.Render(objTextWriter);

  }

  /// <summary>
  /// Replacing the entity changes what setValue fills and what getValue and Render read.
  /// </summary>
  public UID02101AE Entity
  {
    get
    {
      return _UID02101AEntity;       
    }
    set
    {
      _UID02101AEntity = value;   
    }
  }

  /// <summary>
  /// The quick lookup's search text; Render filters only when this and ZZWebOption are both
  /// non-empty.
  /// </summary>
  public string ZZLookup
  {
    get
    {
      return _WebLookup.Text;
    }
    set
    {
      _WebLookup.Text = value;
    }
  }

  /// <summary>
  /// The chosen search column key, a ";" list, or ZZLOOKUP_ANY_COLUMN; see the filter cases in
  /// Render.
  /// </summary>
  public string ZZWebOption
  {
    get
    {
      return _WebOption.Text;
    }
    set
    {
      _WebOption.Text = value;
    }
  }

  /// <summary>
  /// Replaced by OnInit with the panels that dbTab builds.
  /// </summary>
  public WebPanels ZZPanels
  {
    get
    {
      return objWebPanels;
    }
    set
    {
      objWebPanels = value;
    }
  }

  /// <summary>
  /// Overwritten in OnInit by ZZGeneral.DbName(), and then used to open Trans.
  /// </summary>
  public string DbName
  {
    get
    {
      return _DbName;
    }
    set
    {
      _DbName = value;
    }
  }

  /// <summary>
  /// Filled from the status data in OnInit and used to read the logon id and language.
  /// </summary>
  public string ZZLiveBlock
  {
    get
    {
      return _ZZLiveBlock;
    }
    set
    {
      _ZZLiveBlock = value;
    }
  }

  /// <summary>
  /// Set in OnInit from the live block and used in the security permission check.
  /// </summary>
  public string ZZLOGON_ID
  {
    get
    {
      return _ZZLOGON_ID;
    }
    set
    {
      _ZZLOGON_ID = value;
    }
  }
  public string ZZEventOpts
  {
    get
    {
      return _ZZEventOpts;
    }
    set
    {
      _ZZEventOpts = value;
    }
  }
  /// <summary>
  /// Filled from the status data in OnInit; Render passes it to the window and the list and writes
  /// it back.
  /// </summary>
  public string ZZVIEW_STATUS_CODE
  {
    get
    {
      return _ZZVIEW_STATUS_CODE;
    }
    set
    {
      _ZZVIEW_STATUS_CODE = value;
    }
  }
  /// <summary>
  /// Filled from the status data in OnInit; Render uses it for the stage caption, the print
  /// buttons, the panels, the window and the list.
  /// </summary>
  public string ZZVIEW_STAGEU_CODE
  {
    get
    {
      return _ZZVIEW_STAGEU_CODE;
    }
    set
    {
      _ZZVIEW_STAGEU_CODE = value;   
    }
  }
  public string ZZEventStatus
  {
    get
    {
      return _ZZEventStatus;
    }
    set
    {
      _ZZEventStatus = value;
    }
  }
  public string ZZEventStage
  {
    get
    {
      return _ZZEventStage;
    }
    set
    {
      _ZZEventStage = value;
    }
  }
  /// <summary>
  /// Filled from the status data in OnInit and handed to the list in Render.
  /// </summary>
  public string ZZEventArgs
  {
    get
    {
      return _ZZEventArgs;
    }
    set
    {
      _ZZEventArgs = value;
    }
  }
  /// <summary>
  /// Filled from the status data in OnInit, falling back to the live block when empty, and passed
  /// to the window.
  /// </summary>
  public string LOGON_LANG
  {
    get
    {
      return _LOGON_LANG;
    }
    set
    {
      _LOGON_LANG = value;
    }
  }

  public string ATVT_CODE
  {
    get
    {
      return _ATVT_CODE;
    }
    set
    {
      _ATVT_CODE = value;
    }
  }
  public string DATA_STATUS_CODE
  {
    get
    {
      return _DATA_STATUS_CODE;
    }
    set
    {
      _DATA_STATUS_CODE = value;
    }
  }

	}

}
