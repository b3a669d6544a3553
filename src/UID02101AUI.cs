/*
 * Drives the UID02101A screen for one request. OnInit copies the database name, event arguments
 * and view status from the view and hands the logon id to the model. Process then opens a writable
 * StreamContext, shares it with the model, initializes the model and calls base.Process inside a
 * handler that rolls back on failure and always closes. Each On* handler sends the view's entity
 * to a model call and copies the result back only on success. The data handlers commit only when
 * the returned exception list is empty. Render has the view read its values back and write the
 * page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Ixlelin.Framework;

namespace Ixlelin.UserPanel
{
    public class UID02101AUI : BaseAction
    {
        /// <summary>
        /// Passed as the tag on every trace call in this class.
        /// </summary>
        const string ZFILE_NAME = "UID02101AC";
        
        const string IXLELIN_EDITION = "MIN";
        /// <summary>
        /// A single instance shared by OnRetrieve and OnUserDef. Each of them sets UDEF_CODE before
        /// use, and Data entries written by a LOOKUP stay on the instance for any later call on the
        /// same object.
        /// </summary>
        XEventArgs _XEventArgs = new XEventArgs();
        private UID02101AM _UID02101AM = new UID02101AM();
        WebLookup objWebLookup = new WebLookup();
        WebOption objWebOption = new WebOption();
        WebCellsPanel oWebWxfPanel = new WebCellsPanel();

        ZZCaptions _Captions = new ZZCaptions();
        private UID02101AV _UID02101AV = new UID02101AV();

        public UID02101AUI()
        {
        }

        /// <summary>
        /// The code picks how the criteria are filled. LOOKUP sets search text and column, PICKUP
        /// takes the key from ZZEventOpts, and ACTIVETAB restores saved panel slots. Any other
        /// code, such as "NEXT" from OnDelete, passes the view's entity unchanged to Retrieves.
        /// </summary>
        public override void OnRetrieve(string cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;

            // Step 1. Create Object Entity
            UID02101AE Entity = _UID02101AV.Entity;

            if (cDefined_Code == "LOOKUP")
            {
                // Three cases. An empty option searches ODTP_CODE. A named column searches that
                // column. The ZZLOOKUP_ANY_COLUMN marker searches all five mapped columns.
                if (_UID02101AV.ZZWebOption != "")
                {
                    if (_UID02101AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02101AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02101AV.ZZWebOption;
                        _UID02101AV.ZZPanels["UID02101A", "lookup"] = _UID02101AV.ZZLookup;
                        _UID02101AV.ZZPanels["UID02101A", "column"] = _UID02101AV.ZZWebOption;
                    }
                    else
                    {
                        // The string starts with the separator, giving
                        // ";ZUODTPTM.ODTP_CODE;ZUODTPTM.ODTP_CLASS_CODE;...". The panel stores
                        // only the marker, so an ACTIVETAB restores the marker and the next LOOKUP
                        // rebuilds the list.
                        string cColumnName = "";
                        cColumnName += ";ZUODTPTM.ODTP_CODE";
                        cColumnName += ";ZUODTPTM.ODTP_CLASS_CODE";
                        cColumnName += ";ZUODTPTM.ODTP_NAME01";
                        cColumnName += ";ZUODTPTM.COMP_CODE";
                        cColumnName += ";ZUODTPTM.PREFIX_CODE";

                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02101AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cColumnName;
                        _UID02101AV.ZZPanels["UID02101A", "lookup"] = _UID02101AV.ZZLookup;
                        _UID02101AV.ZZPanels["UID02101A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    // With no column option the search defaults to ODTP_CODE; the panel's column
                    // slot keeps the (empty) column choice, as the other branches do, so a later
                    // ACTIVETAB restores no column.
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02101AV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "ODTP_CODE";
                    _UID02101AV.ZZPanels["UID02101A", "lookup"] = _UID02101AV.ZZLookup;
                    _UID02101AV.ZZPanels["UID02101A", "column"] = _UID02101AV.ZZWebOption;
                }
            }
            else if (cDefined_Code == "PICKUP")
            {
                // ZZEventOpts is split into pairs on '|' and into name and value on '=', with
                // Base64 decoding turned on. Only the ODTP_CODE value is used as the key to
                // retrieve.
                Spliter objSpliter = new Spliter(_UID02101AV.ZZEventOpts);
                objSpliter.Separator = '|';
                objSpliter.Separatorb = '=';
                objSpliter.DecodeBase64 = true;
                objSpliter.Split();

                Entity.ODTP_CODE = objSpliter["ODTP_CODE"];
            }
            else if (cDefined_Code == "ACTIVETAB")
			{
                // Lookup Only ...
                _UID02101AV.ZZLookup = _UID02101AV.ZZPanels["UID02101A", "lookup"];
                // The lookup and column slots come back from what the LOOKUP branch stored under
                // "UID02101A". The stage, view_status and XODTP_CODE slots are read here but are
                // not written anywhere in this class.
                _UID02101AV.ZZWebOption = _UID02101AV.ZZPanels["UID02101A", "column"];
                _UID02101AV.ZZEventStage = _UID02101AV.ZZPanels["UID02101A", "stage"];
                oWebWxfPanel.VIEW_STATUS = _UID02101AV.ZZPanels.getVContexts("UID02101A", "view_status");

                Entity.ODTP_CODE = _UID02101AV.ZZPanels["UID02101A", "XODTP_CODE"];
			}

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");         
            // Step 2. Run the business process.
            UID02101AE Entityx = _UID02101AM.Retrieves(_XEventArgs, Entity);
            
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + Entityx.DATA_STATUS_CODE);
			foreach (LogisticException e in Entityx.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + Entityx.Exceptions.Count );

			ZZTrace.Debug(ZFILE_NAME, Entityx.ODTP_CODE);
			
			// Both branches replace the view's entity and status codes only on "Verified";
			// otherwise the view keeps its previous entity. Exceptions are copied after this in
			// every case, so a failed retrieve still shows its messages.
			if (cDefined_Code == "LOOKUP")
			{
				if (Entityx.DATA_STATUS_CODE == "Verified")
				{
					_UID02101AV.Entity = Entityx;
					_UID02101AV.ZZVIEW_STATUS_CODE = _UID02101AV.ZZEventStatus;
					_UID02101AV.ZZVIEW_STAGEU_CODE = _UID02101AV.ZZEventStage;
				}
			}
			else
			{
				if (Entityx.DATA_STATUS_CODE == "Verified")
				{
					_UID02101AV.Entity = Entityx;
					_UID02101AV.ZZVIEW_STATUS_CODE = _UID02101AV.ZZEventStatus;
					_UID02101AV.ZZVIEW_STAGEU_CODE = _UID02101AV.ZZEventStage;
				}
			}
            
            // Step 4. store LogisticExceptions
            _UID02101AV.Exceptions = Entityx.Exceptions;
        }

        /// <summary>
        /// The model fills default values. The transaction is committed and the view updated only
        /// when Default reports no exceptions. Otherwise nothing is committed here, and Process's
        /// finally block closes Trans.
        /// </summary>
        public override void OnDefault()
        {
            UID02101AE Entity = _UID02101AM.Default(_UID02101AV.Entity);

            if (Entity.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02101AV.Entity = Entity;
            
                _UID02101AV.ZZVIEW_STATUS_CODE = _UID02101AV.ZZEventStatus;
                _UID02101AV.ZZVIEW_STAGEU_CODE = _UID02101AV.ZZEventStage;
            }

            _UID02101AV.Exceptions = Entity.Exceptions;
        }

        /// <summary>
        /// Same commit-on-empty-exceptions rule as OnDefault, with the status and each exception
        /// traced first.
        /// </summary>
        public override void OnUpdate()
        {
            UID02101AE Entity = _UID02101AM.Update(_UID02101AV.Entity);
            
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + Entity.DATA_STATUS_CODE);
			foreach (LogisticException e in Entity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + Entity.Exceptions.Count );
			
            if (Entity.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02101AV.Entity = Entity;
                
                _UID02101AV.ZZVIEW_STATUS_CODE = _UID02101AV.ZZEventStatus;
                _UID02101AV.ZZVIEW_STAGEU_CODE = _UID02101AV.ZZEventStage;
            }

            _UID02101AV.Exceptions = Entity.Exceptions;
        }

        /// <summary>
        /// Same pattern as OnUpdate, with AddNew as the model call.
        /// </summary>
        public override void OnAddNew()
        {
            UID02101AE Entity = _UID02101AM.AddNew(_UID02101AV.Entity);
            
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + Entity.DATA_STATUS_CODE);
			foreach (LogisticException e in Entity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + e.Name + " - " + e.Logistic + " - " + e.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + Entity.Exceptions.Count );

            if (Entity.Exceptions.Count == 0)
            {
                Trans.Commit();
                _UID02101AV.Entity = Entity;
                
                _UID02101AV.ZZVIEW_STATUS_CODE = _UID02101AV.ZZEventStatus;
                _UID02101AV.ZZVIEW_STAGEU_CODE = _UID02101AV.ZZEventStage;
            }

            _UID02101AV.Exceptions = Entity.Exceptions;
        }

        public override void OnDelete()
        {
            // The commit comes before the follow-up retrieve, so the delete stays committed even
            // if no next record is found.
            UID02101AE Entity = _UID02101AM.Delete(_UID02101AV.Entity);

            if (Entity.Exceptions.Count == 0)
            {
                Trans.Commit();
                OnRetrieve("NEXT");

                // These run even when the retrieve was not "Verified", so the view status moves on
                // after any successful delete.
                _UID02101AV.ZZVIEW_STATUS_CODE = _UID02101AV.ZZEventStatus;
                _UID02101AV.ZZVIEW_STAGEU_CODE = _UID02101AV.ZZEventStage;
            }

            // OnRetrieve fills the same entity that Delete returned, so these are the delete's
            // exceptions and, after a delete, the retrieve's (DataEOF when no next record).
            _UID02101AV.Exceptions = Entity.Exceptions;
        }

        /// <summary>
        /// Unlike the data handlers, this commits nothing itself. The action code, defined code,
        /// current view status and the sender "UID02101A" go to the model through the shared event
        /// arguments.
        /// </summary>
        public override void OnUserDef(string cAction_Code, string cDefined_Code)
        {
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02101AV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02101A";
            UID02101AE Entity = _UID02101AM.UserDefine(_XEventArgs, _UID02101AV.Entity);

            if (Entity.Exceptions.Count == 0)
            {
                _UID02101AV.Entity = Entity;
                _UID02101AV.ZZVIEW_STATUS_CODE = _UID02101AV.ZZEventStatus;
                _UID02101AV.ZZVIEW_STAGEU_CODE = _UID02101AV.ZZEventStage;

                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }

            _UID02101AV.Exceptions = Entity.Exceptions;
        }

        
        
        public override void Process()
        {
            try
            {
                // Created on every Process call and handed to the model before Initialize, so the
                // model and the handlers work in one transaction that only the handlers commit.
                Trans = new StreamContext(DbName);
                Trans.Writeable = true;

                _UID02101AM.Trans = Trans ;
                _UID02101AM.ZZLiveBlock = _UID02101AV.ZZLiveBlock;
                _UID02101AM.Initialize();
                
                base.Process();

                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException appLogEx)
            {
                // Business exceptions go to the view as messages; other exceptions are logged,
                // rolled back and shown as a message that the request could not be processed.
                _UID02101AV.Exceptions.Add(appLogEx);
                ZZTrace.Error(ZFILE_NAME, appLogEx);

                try
                {
                    // A rollback failure is only traced; the business exception already added
                    // stays the message the view shows.
                    Trans.RollBack();
                }
                catch (Exception ex)
                {
                    ZZTrace.Error(ZFILE_NAME, ex);
                }
            }
            catch (Exception ex)
            {
                // The view gets a fixed "DataFail" message with an empty third argument, and the
                // original exception is kept only in the trace.
                _UID02101AV.Exceptions.Add(new LogisticException("UID02101A", "DataFail", ""));
                ZZTrace.Error(ZFILE_NAME, ex);

                try
                {
                    // A failed rollback here is ignored without tracing.
                    Trans.RollBack();
                }
                catch (Exception )
                {
                }
            }
            finally
            {
                // Close always runs, including after a commit or a failed rollback; if the
                // StreamContext constructor threw, Trans is null and there is nothing to close.
                if (Trans != null) Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        /// <summary>
        /// Process reads DbName, so this must run before it. setValue comes last, after the view's
        /// values have been copied into this action and the model.
        /// </summary>
        public override void OnInit(HttpContext objHttpContext)
        {
            _UID02101AV.OnInit(objHttpContext);

            DbName = _UID02101AV.DbName;
            ZZEventArgs = _UID02101AV.ZZEventArgs;
            ZZVIEW_STATUS_CODE = _UID02101AV.ZZVIEW_STATUS_CODE;

            _UID02101AM.ZZLOGON_ID = _UID02101AV.ZZLOGON_ID;
            _UID02101AV.setValue();
        }

        /// <summary>
        /// getValue comes before Render, so the view renders the entity and exceptions that the
        /// handlers left on it.
        /// </summary>
        public override void Render(HtmlTextWriter objTextWriter)
        {
            _UID02101AV.getValue();
            _UID02101AV.Render(objTextWriter);
        }
    }
}
