/*
 * Business logic for one maintenance screen over the ZUODTPTM table, keyed by ODTP_CODE, with a
 * Verify, Default, Search, Retrieves, AddNew, Update and Delete step. Every caller-facing method
 * takes and returns the same UID02101AE object, and reports problems by adding LogisticException
 * entries to its Exceptions list instead of throwing. Callers check that list after each call.
 * Initialize must run first, because it copies the inherited Trans, ZZLiveBlock and ZZLOGON_ID
 * into the helper objects that every later query and permission check relies on. Writes first pass
 * Verify, a screen-level right check and a per-row data permission condition.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Dot.StreamObject;
using Dot.StreamObject.Data;
using Dot.StreamObject.Data.Adapter;

using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Exceptions;

using Ixlelin.Entity;	

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Screen logic for "UID02101A". One instance holds the query helpers, and the three query
	/// fields below are overwritten by each method that uses them.
	/// </summary>
	public class UID02101AM : BLogic
	{
		/// <summary>
		/// Tag passed to ZZTrace.Debug so trace lines from this class can be told apart.
		/// </summary>
		private const string ZFILE_NAME = "UID02101AM";		
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Shared scratch fields for Verify, Update and Delete; each of those methods reassigns
		/// them before use, so nothing is carried from one call to the next.
		/// </summary>
		private CriteriaRetrieve	objRetrieveEntity;
		private List<EntityObject>	objEntityContainer;
		private Condition			objCondition ;
		
		#region internal variables
		/// <summary>
		/// Helpers wired up in Initialize. _DataPermission keeps a TABLE_NAME that Verify changes,
		/// so later methods set it back where they need it.
		/// </summary>
		private ZZDefault				objDefault         = new ZZDefault();
		private ZZDataPermission		_DataPermission    = new ZZDataPermission();
		private ZZDocsPermission		_DocsPermission    = new ZZDocsPermission();
		private ZZSetting               _Setting           = new ZZSetting();
		private XConvert				_Convert           = new XConvert();

		#endregion

		#region Construct
		public UID02101AM()
		{
            // Screen code that the default helper works under; Search and the access checks pass
            // the same "UID02101A" string literally.
            objDefault.UID_CODE = "UID02101A";
		}

		/// <summary>
		/// Copies the transaction, live block and logon id into each helper, then loads data access
		/// rights for ZUODTPTM; call it before any other method.
		/// </summary>
		public void Initialize()
		{
            objDefault.ZZLiveBlock           = this.ZZLiveBlock;
            objDefault.Trans                 = this.Trans;
            objDefault.ZZLOGON_ID            = this.ZZLOGON_ID;
            _Convert.ZZLiveBlock             = this.ZZLiveBlock;
            _Convert.Trans                   = this.Trans;
            _DataPermission.ZZLiveBlock      = this.ZZLiveBlock;
            _DataPermission.Trans            = this.Trans;
            _DataPermission.TABLE_NAME       = "ZUODTPTM";
            _DataPermission.ZZLOGON_ID       = this.ZZLOGON_ID;
            _DataPermission.DataAccessRight();
            _DocsPermission.ZZLiveBlock      = this.ZZLiveBlock;
            _DocsPermission.Trans            = this.Trans;
            _Setting.ZZLOGON_ID              = this.ZZLOGON_ID;
            _Setting.Trans                   = this.Trans;
		}
		#endregion
		
		#region Verify/Default/Search/Retrieves/AddNew/Update/Delete/UserDefine
		#region Verify
		/// <summary>
		/// Trims ODTP_CODE, then adds a DataMiss entry for each of ODTP_CODE, ODTP_CLASS_CODE,
		/// ODTP_NAME01 and PREFIX_CODE that is empty. COMP_CODE is optional, but when given it must
		/// exist in ZNCOMPTM. PREFIX_CODE must exist in ZUPREFXM. Both lookups are filtered by the
		/// user's data permission, so a row the user may not see counts as DataNotFd. All checks
		/// run, so several errors can be reported together.
		/// </summary>
		public UID02101AE Verify(UID02101AE _Entity) 
		{
			_Entity.ODTP_CODE = _Entity.ODTP_CODE.Trim();
			if (Util.IsNullOrEmpty(_Entity.ODTP_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataMiss", ""));
            }

			if (Util.IsNullOrEmpty(_Entity.ODTP_CLASS_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("ODTP_CLASS_CODE", "DataMiss", ""));
            }

			if (Util.IsNullOrEmpty(_Entity.ODTP_NAME01))
            {
                _Entity.Exceptions.Add(new LogisticException("ODTP_NAME01", "DataMiss", ""));
            }

			if (Util.IsNullOrEmpty(_Entity.PREFIX_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("PREFIX_CODE", "DataMiss", ""));
            }

            // The lookup switches _DataPermission.TABLE_NAME to ZNCOMPTM and leaves it there
            // afterwards.
            if (!Util.IsNullOrEmpty(_Entity.COMP_CODE))
            {
            objRetrieveEntity = new CriteriaRetrieve(typeof(ZNCOMPTMEntity));
            objRetrieveEntity.Top = 1;
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("COMP_CODE", _Entity.COMP_CODE);
            _DataPermission.TABLE_NAME = "ZNCOMPTM";
            _DataPermission.AccessCondition(objCondition);

            objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
            if (objEntityContainer.Count == 0)
            {
                _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
            }
            else
            {
                ZNCOMPTMEntity objEntity = (ZNCOMPTMEntity)objEntityContainer[0];
                // On a match the stored COMP_CODE is copied back into the entity.
                if (objEntity.Verified)
                {
        			_Entity.COMP_CODE=objEntity.COMP_CODE;
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
                }
            }
            }


            // Same pattern as the company check, leaving TABLE_NAME set to ZUPREFXM.
            if (!Util.IsNullOrEmpty(_Entity.PREFIX_CODE))
            {
            objRetrieveEntity = new CriteriaRetrieve(typeof(ZUPREFXMEntity));
            objRetrieveEntity.Top = 1;
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("PREFIX_CODE", _Entity.PREFIX_CODE);
            _DataPermission.TABLE_NAME = "ZUPREFXM";
            _DataPermission.AccessCondition(objCondition);

            objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
            if (objEntityContainer.Count == 0)
            {
                _Entity.Exceptions.Add(new LogisticException("PREFIX_CODE", "DataNotFd", _Entity.PREFIX_CODE));
            }
            else
            {
                ZUPREFXMEntity objEntity = (ZUPREFXMEntity)objEntityContainer[0];
                if (objEntity.Verified)
                {
        			_Entity.PREFIX_CODE=objEntity.PREFIX_CODE;
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("PREFIX_CODE", "DataNotFd", _Entity.PREFIX_CODE));
                }
            }
            }


			return _Entity;
		}

		/// <summary>
		/// Verifies each entity in turn and returns a new list holding the same objects, now
		/// carrying their own Exceptions.
		/// </summary>
		public List<UID02101AE> Verify(List<UID02101AE> _Entitys)
		{
			List<UID02101AE> outrns = new List<UID02101AE>();
			foreach (UID02101AE _Entity in _Entitys)
			{
				outrns.Add(Verify(_Entity));
			}
			return outrns;
		}
		#endregion

		#region Default
		/// <summary>
		/// Passes each field's current value to objDefault.getDefault and stores what comes back.
		/// Key fields are not checked here; Verify does that.
		/// </summary>
		public UID02101AE Default(UID02101AE _Entity)
		{
			_Entity.ODTP_CODE = objDefault.getDefault("ODTP_CODE", _Entity.ODTP_CODE);
			_Entity.ODTP_CLASS_CODE = objDefault.getDefault("ODTP_CLASS_CODE", _Entity.ODTP_CLASS_CODE);
			_Entity.ODTP_NAME01 = objDefault.getDefault("ODTP_NAME01", _Entity.ODTP_NAME01);
			_Entity.COMP_CODE = objDefault.getDefault("COMP_CODE", _Entity.COMP_CODE);
			_Entity.PREFIX_CODE = objDefault.getDefault("PREFIX_CODE", _Entity.PREFIX_CODE);
			return _Entity;
		}

		public List<UID02101AE> Default(List<UID02101AE> _Entitys)
		{
			List<UID02101AE> outrns = new List<UID02101AE>();
			foreach (UID02101AE _Entity in _Entitys)
			{
				outrns.Add(Default(_Entity));
			}
			return outrns;
		}

		#endregion

		#region Search
		/// <summary>
		/// Builds the result grid for the screen. The base SQL comes from query "QID02101A". It is
		/// narrowed by up to three field/value pairs taken from the event data keys T1/V1, T2/V2
		/// and T3/V3, then read row by row into a Wxf.
		/// </summary>
		public UID02101AE Search(XEventArgs objEventArgs, UID02101AE _Entity)
		{
			if (!this._DocsPermission.AccessRight("UID02101A", this.ZZLOGON_ID, "ACCESS"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02101A", "NotAccessRight", ""));
				return _Entity;
			}
			
			ZZSQLStatement	objSQLStatement = new ZZSQLStatement() ;
			objSQLStatement.Trans			= Trans ;
			objSQLStatement.UID_CODE        = "UID02101A";
			objSQLStatement.ZZLiveBlock		= ZZLiveBlock ;
			// The query is capped at one row more than requested; for example, Top 20 gives a
			// Restrict of 21.
			objSQLStatement.Restrict		= objEventArgs.Top + 1 ;

			objSQLStatement.Process("QID02101A");

			ZZQLite		objSQLite	    = objSQLStatement.oZZQLite ;
			
			objSQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);

			objSQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);

			objSQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);

			objSQLite.Make();

            QueryRows objQueryRows       = new QueryRows(Trans);
            objQueryRows.CommandText     = objSQLite.SQLStatement;
            objQueryRows.Top             = objSQLStatement.Restrict;
            objQueryRows.Open();
			
			Wxf objWxf = new Wxf();
			
			// Declares one Wxf column per attribute mapping, in mapping order. The row loop below
			// reads result columns by that same position.
			objWxf.XDeclareStart();
			foreach (AttributeMapping CM in objSQLite.AttributeMappings)
            {
                objWxf.XDeclare(CM);
            }
			objWxf.XDeclareFinal();
			
			ZZCOLUMN				objColumn          = new ZZCOLUMN();
			objColumn.Trans			= Trans;
			
            while (!objQueryRows.EOF)
            {
                // PK_DATA gathers each key column of the row as Base64 of "COLUMN=value", joined
                // by "|". For example, key columns A=1 and B=2 give Base64("A=1")|Base64("B=2").
                string PK_DATA = "";
                objWxf.AddNew();
                int iColumn = 0;
                foreach (AttributeMapping CM in objSQLite.AttributeMappings)
                {
                    object Value      = objQueryRows[iColumn];
                    objWxf[CM.Name]   = Value;
                    // Looks up column metadata to learn whether this column is part of the primary
                    // key.
                    objColumn.getDefault(CM.TableName,CM.ColumnName);
                    if (objColumn.PK_COLUMN_BIT)
                    {
                        if (PK_DATA != "") PK_DATA += "|";
                        PK_DATA += ZZGeneral.Base64Encoder(CM.ColumnName + "=" + Value);
                    }
                    iColumn++;
                }
                objWxf.PK_DATA = PK_DATA;
                objWxf.Update();
                objQueryRows.MoveNext();
            }
            objQueryRows.Close();
            
            _Entity.Wxf = objWxf;
            return _Entity;
		}
		#endregion
		
		#region Retrieves
		/// <summary>
		/// Fetches one ZUODTPTM row for record navigation, chosen by the UDEF_CODE in the event.
		/// The cases differ only in the filter on ODTP_CODE and the sort direction, and only the
		/// first returned row is copied into the entity. A row found this way marks the entity
		/// Verified. When no row is found, the status reported depends on the navigation case.
		/// </summary>
		public UID02101AE Retrieves(XEventArgs objEventArgs, UID02101AE _Entity)
		{
			if (!this._DocsPermission.AccessRight("UID02101A", this.ZZLOGON_ID, "ACCESS"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02101A", "NotAccessRight", ""));
				return _Entity;
			}

			List<UID02101AE> v_Container = new List<UID02101AE>();

            // This local shadows the field of the same name, so Verify's field value is not
            // touched here.
            CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(ZUODTPTMEntity));

            objRetrieveEntity.Top    = objEventArgs.Top ;

            objCondition = objRetrieveEntity.NewCondition();


			// Direction of the normal ascending/descending browsing order, read from the
			// ZZOrderByAsc setting; LAST and PREV invert it.
			bool	OrderByAsc	= _Setting.getBoolean("ZZOrderByAsc", "YES");

			switch (objEventArgs.UDEF_CODE)
			{
				#region FIRST
				case "FIRST":
					//Order by ASC or DESC 
					objRetrieveEntity.OrderBy("ODTP_CODE", OrderByAsc);
					break;
				#endregion
				
				#region LAST
				// Sorting in the reverse direction puts the last record first, so taking row 0
				// yields the end of the list.
				case "LAST":
					//Order by ASC or DESC 
					objRetrieveEntity.OrderBy("ODTP_CODE", !OrderByAsc);
					break;
				#endregion
								
				#region NEXT
				// Moves strictly past the current key, using P_DATA instead of ODTP_CODE when
				// P_DATA is not empty. For example, with ascending order, codes A, B, C and
				// current B, the condition is > B and the first row is C.
				case "NEXT":
					if (_Entity.P_DATA == "")
					{
						if (OrderByAsc)
						{
							objCondition.GreaterThan("ODTP_CODE" , _Entity.ODTP_CODE);
						}
						else
						{
							objCondition.LessThan("ODTP_CODE" , _Entity.ODTP_CODE);
						}
					}
					else
					{
						if (OrderByAsc)
						{
							objCondition.GreaterThan("ODTP_CODE" , _Entity.P_DATA);
						}
						else
						{
							objCondition.LessThan("ODTP_CODE" , _Entity.P_DATA);
						}
					}
					//Order by ASC or DESC 
					objRetrieveEntity.OrderBy("ODTP_CODE", OrderByAsc);
					break;
				#endregion

				#region PREV
				// Filters strictly before the current key and sorts backwards, so row 0 is the
				// nearest previous record. For example, with ascending order, codes A, B, C and
				// current B, the query sorts descending under < B and yields A.
				case "PREV":
					if (OrderByAsc)
					{
						objCondition.LessThan("ODTP_CODE" , _Entity.ODTP_CODE);
					}
					else
					{
						objCondition.GreaterThan("ODTP_CODE" , _Entity.ODTP_CODE);
					}
					//Order by ASC or DESC 
					objRetrieveEntity.OrderBy("ODTP_CODE", !OrderByAsc);
					break;
				#endregion
				
				#region CANCEL
				case "CANCEL":
					//Order by ASC or DESC 
					objRetrieveEntity.OrderBy("ODTP_CODE", OrderByAsc);
					break;
				#endregion
				
				#region LOOKUP
				// LOOKUP_COLUMN_NAME may name several columns separated by ';'. Each column gets
				// an Expression against the same LOOKUP_DATA. Whether these go into sub-conditions
				// or straight onto the main condition depends on how many entries the event Data
				// holds.
				case "LOOKUP":
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME..." + "[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA..." + "[" + objEventArgs.Data["LOOKUP_DATA"]);

					string	LOOKUP_COLUMN_NAME;			// 使用者輸入欄位名稱
					string	LOOKUP_DATA;				// 使用者輸入資料

					LOOKUP_COLUMN_NAME	= objEventArgs.Data["LOOKUP_COLUMN_NAME"];
					LOOKUP_DATA			= objEventArgs.Data["LOOKUP_DATA"];
					
					LOOKUP_COLUMN_NAME      += ";" ;
					foreach (string s in LOOKUP_COLUMN_NAME.Split(';'))
                        {
						if (objEventArgs.Data.Count > 1)
						{
							Condition cond= objCondition.NewCondition() ;
							cond.Expression(s ,LOOKUP_DATA) ;
						}
						else
						{
							objCondition.Expression(s , LOOKUP_DATA) ;
						}
					}

					//Order by ASC or DESC 
					objRetrieveEntity.OrderBy("ODTP_CODE", OrderByAsc);
					break;
				#endregion
				
				#region ACTIVETAB
				// ACTIVETAB and the default case both reload the current key when one is set; with
				// an empty code they fall back to the first record in the configured order.
				case "ACTIVETAB":
					if (_Entity.ODTP_CODE != ""){	
						objCondition.Equals("ODTP_CODE", _Entity.ODTP_CODE);
					}
					//Order by ASC or DESC 
					objRetrieveEntity.OrderBy("ODTP_CODE", OrderByAsc);
					break;
				#endregion
				
				#region Default
				default:
					if (_Entity.ODTP_CODE != ""){	
						objCondition.Equals("ODTP_CODE", _Entity.ODTP_CODE);
					}
					//Order by ASC or DESC 
					objRetrieveEntity.OrderBy("ODTP_CODE", OrderByAsc);
					break;
				#endregion
			}

			//控制data只看部門的權限
			this._DataPermission.AccessCondition(objCondition);

            List<ZUODTPTMEntity> objEntitys = Trans.RetrieveEntitys<ZUODTPTMEntity>(objRetrieveEntity);
            ZZTrace.Debug(ZFILE_NAME, "...123456..." + "[" + objEntitys.Count);
			

			// An empty result is reported as DataEOF for NEXT, DataBOF for PREV and DataBlank for
			// FIRST/LAST. LOOKUP and ACTIVETAB return the entity unchanged, and CANCEL sets it
			// back to Verified.
			if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
			{
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataEOF", "DataEOF"));
				return _Entity;
			}
			else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
			{
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataBOF", "DataBOF"));
				return _Entity;
			}
			else if (objEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
			{
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataBlank", "DataBlank"));
				return _Entity;
			}
            else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
            { 
				//Nothing to do
			}
            else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
            {
				//Nothing to do
            }
			else if (objEntitys.Count == 0)
			{
				//Cancel 回原狀態
				if (objEventArgs.UDEF_CODE == "CANCEL")
				{
					_Entity.DATA_STATUS_CODE = "Verified";
				}
			}
			else
			{
				// The query's first row is copied onto the entity, including audit fields
				// converted to strings and the six security codes.
				ZUODTPTMEntity objEntity = objEntitys[0];
                ZZTrace.IXLELIN_DEBUG_LOG = true;
				_Entity.ODTP_CODE 		= objEntity.ODTP_CODE;
				_Entity.ODTP_CLASS_CODE 		= objEntity.ODTP_CLASS_CODE;
				_Entity.ODTP_NAME01 		= objEntity.ODTP_NAME01;
				_Entity.COMP_CODE 		= objEntity.COMP_CODE;
				_Entity.PREFIX_CODE 		= objEntity.PREFIX_CODE;
                _Entity.UZADD_DATE             = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
				_Entity.UZADD_USER = objEntity.ZADD_USER;
                _Entity.UZCHG_DATE        = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
				_Entity.UZCHG_USER = objEntity.ZCHG_USER;
                
				_Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;


				_Entity.DATA_STATUS_CODE = "Verified";
			}

			return _Entity;
		}
		#endregion		
		
		#region AddNew
		/// <summary>
		/// Needs the ADDNEW right, then a clean Verify. It rejects a key that already exists,
		/// stamps creation data and security codes, and saves a new ZUODTPTM row.
		/// </summary>
		public UID02101AE AddNew(UID02101AE _Entity) 
		{
			if (!this._DocsPermission.AccessRight("UID02101A", this.ZZLOGON_ID, "ADDNEW"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02101A", "NotAddnewRight", ""));
				return _Entity;
			}

			_Entity.ATVT_CODE       = "ADDNEW";
            _Entity                 = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

			ZUODTPTMEntity		objEntity			= new ZUODTPTMEntity();
			ZZHDKeyLib			objHDKeyLib		    = new ZZHDKeyLib() ;
			objHDKeyLib.Trans							= Trans ;

			objEntity.ODTP_CODE = _Entity.ODTP_CODE;
			
            // The retrieve fills objEntity by the key set just above; Verified being true means
            // the code is already taken.
            Trans.RetrieveEntity(objEntity);
            if (objEntity.Verified)
            {
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataExist", _Entity.ODTP_CODE));
                return _Entity;
            }

			objEntity.ZADD_DATE = DateTime.Now;
			objEntity.ZADD_USER = this.ZZLOGON_ID;

			#region ZDataPermission
			// TABLE_NAME is reset here because Verify left it on ZUPREFXM, and ACCESS_AUTH must
			// describe ZUODTPTM before the security codes are read from it.
			_DataPermission.TABLE_NAME = "ZUODTPTM";
			_DataPermission.DataAccessRight();
			objEntity.ZSECURITY_CODE1  = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			objEntity.ZSECURITY_CODE2  = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			objEntity.ZSECURITY_CODE3  = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			objEntity.ZSECURITY_CODE4  = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			objEntity.ZSECURITY_CODE5  = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			objEntity.ZSECURITY_CODE6  = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			objEntity.ZSECURITY_RIGHT  = this._DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
			#endregion

            // The audit and security values go back to the caller before the save.
            _Entity.UZADD_DATE             = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
			_Entity.UZADD_USER = objEntity.ZADD_USER;
            _Entity.UZCHG_DATE        = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
			_Entity.UZCHG_USER = objEntity.ZCHG_USER;

			_Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;

			objEntity.ODTP_CODE 		= _Entity.ODTP_CODE;
			objEntity.ODTP_CLASS_CODE 		= _Entity.ODTP_CLASS_CODE;
			objEntity.ODTP_NAME01 		= _Entity.ODTP_NAME01;
			objEntity.COMP_CODE 		= _Entity.COMP_CODE;
			objEntity.PREFIX_CODE 		= _Entity.PREFIX_CODE;
			Trans.SaveChanges(objEntity);

			_Entity.DATA_STATUS_CODE = "Verified";

            return _Entity;
		}

		#endregion
		
		#region Update
		/// <summary>
		/// Needs the UPDATE right and a clean Verify, then loads the row by ODTP_CODE under the
		/// user's update permission. Only the editable fields and the change stamp are written; the
		/// creation stamp and security codes stay as stored.
		/// </summary>
		public UID02101AE Update(UID02101AE _Entity) 
		{
			if (!this._DocsPermission.AccessRight("UID02101A", this.ZZLOGON_ID, "UPDATE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02101A", "NotUpdateRight", ""));
				return _Entity;
			}

			_Entity.ATVT_CODE       = "UPDATE";

            if (_Entity.ODTP_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataMiss", ""));
            }
	        _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            objRetrieveEntity       = new CriteriaRetrieve(typeof(ZUODTPTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("ODTP_CODE" , _Entity.ODTP_CODE);
			// Resets the table name, which Verify changed, before the update condition is added.
			_DataPermission.TABLE_NAME = "ZUODTPTM";
			_DataPermission.UpdateCondition(objCondition);
            EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);
            // A null result and an unverified row are both reported as DataNotFd, which also
            // covers rows the update condition filtered out.
            if (objEntity != null)
            {
            ZUODTPTMEntity objZUODTPTMEntity = (ZUODTPTMEntity)objEntity;
            if (objZUODTPTMEntity.Verified)
            {
            objZUODTPTMEntity.ZCHG_DATE = DateTime.Now;
            objZUODTPTMEntity.ZCHG_USER = this.ZZLOGON_ID;
            objZUODTPTMEntity.ODTP_CODE = _Entity.ODTP_CODE;
            objZUODTPTMEntity.ODTP_CLASS_CODE = _Entity.ODTP_CLASS_CODE;
            objZUODTPTMEntity.ODTP_NAME01 = _Entity.ODTP_NAME01;
            objZUODTPTMEntity.COMP_CODE = _Entity.COMP_CODE;
            objZUODTPTMEntity.PREFIX_CODE = _Entity.PREFIX_CODE;
            Trans.SaveChanges(objZUODTPTMEntity);

            _Entity.UZADD_DATE             = _Convert.ToDateTimeString(objZUODTPTMEntity.ZADD_DATE);
			_Entity.UZADD_USER = objZUODTPTMEntity.ZADD_USER;
            _Entity.UZCHG_DATE        = _Convert.ToDateTimeString(objZUODTPTMEntity.ZCHG_DATE);
			_Entity.UZCHG_USER = objZUODTPTMEntity.ZCHG_USER;

			_Entity.USECURITY_CODE1 = objZUODTPTMEntity.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2 = objZUODTPTMEntity.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3 = objZUODTPTMEntity.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4 = objZUODTPTMEntity.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5 = objZUODTPTMEntity.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6 = objZUODTPTMEntity.ZSECURITY_CODE6;
			_Entity.DATA_STATUS_CODE = "Verified";

            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", ""));
            }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", ""));
            }
            return _Entity;
		}
		#endregion
		
		#region Delete
		/// <summary>
		/// Needs the DELETE right and a non-empty ODTP_CODE. It loads the row under the delete
		/// permission condition and removes it only when the row is found and verified; otherwise
		/// it adds DataNotFd.
		/// </summary>
		public UID02101AE Delete(UID02101AE _Entity) 
		{
            if (!this._DocsPermission.AccessRight("UID02101A", this.ZZLOGON_ID, "DELETE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02101A", "NotDeleteRight", ""));
				return _Entity;
			}

			_Entity.ATVT_CODE = "DELETE";

            if (_Entity.ODTP_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataMiss", ""));
                return _Entity;
            }
			
            objRetrieveEntity       = new CriteriaRetrieve(typeof(ZUODTPTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("ODTP_CODE" , _Entity.ODTP_CODE);

	        _DataPermission.DeleteCondition(objCondition); //資料權限檢查

            EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);
            if (objEntity != null)
            {
                if (objEntity.Verified)
                {
                    Trans.DeleteEntity(objEntity);
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", ""));
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", ""));
            }
            return _Entity;
		}
		#endregion
		
		#region UserDefine
		/// <summary>
		/// Hook for screen-specific actions; currently it returns the entity unchanged.
		/// </summary>
		public UID02101AE UserDefine(XEventArgs cMethod, UID02101AE _Entity)
		{
            return _Entity;
		}
		#endregion
		#endregion
	}
}
