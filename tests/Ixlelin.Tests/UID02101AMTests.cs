/*
 * Drives the UID02101AM business object the way the page action does, one job at a time, each on a
 * database freshly built by TestDb.Reset. Retrieve and Entity build the inputs, and Error turns
 * the entity's Exceptions into "Name:Logistic" pairs, so that each refusal is checked as one
 * string. Record order follows the type code: with Rows(3), FIRST is A1 and LAST is A3. A test
 * must close the model's Trans before it resets the database again while that model is still in
 * use.
 */
using System.Linq;
using Xunit;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;

namespace Ixlelin.Tests
{
    /// <summary>The business jobs through UID02101AM, as the page action drives it.</summary>
    public class UID02101AMTests
    {
        /// <summary>
        /// Builds the retrieve request: cCode picks the move (FIRST, NEXT, LOOKUP, and so on), and
        /// cODTP_CODE is the record the move starts from. The two lookup entries are set only when
        /// cColumns is given.
        /// </summary>
        private static UID02101AE Retrieve(UID02101AM objModel, string cCode, string cODTP_CODE = "", string cColumns = null, string cData = null)
        {
            XEventArgs objArgs = new XEventArgs();
            objArgs.UDEF_CODE = cCode;
            if (cColumns != null)
            {
                objArgs.Data["LOOKUP_DATA"] = (object)cData;
                objArgs.Data["LOOKUP_COLUMN_NAME"] = (object)cColumns;
            }
            UID02101AE objEntity = new UID02101AE();
            objEntity.ODTP_CODE = cODTP_CODE;
            return objModel.Retrieves(objArgs, objEntity);
        }

        /// <summary>
        /// Every field needed to pass verification is filled in. The class is always PO and the
        /// name is "Name " plus the code, so tests can spot these values after a save.
        /// </summary>
        private static UID02101AE Entity(string cCode, string cCOMP_CODE = "C01", string cPREFIX_CODE = "SO")
        {
            UID02101AE objEntity = new UID02101AE();
            objEntity.ODTP_CODE = cCode;
            objEntity.ODTP_CLASS_CODE = "PO";
            objEntity.ODTP_NAME01 = "Name " + cCode;
            objEntity.COMP_CODE = cCOMP_CODE;
            objEntity.PREFIX_CODE = cPREFIX_CODE;
            return objEntity;
        }

        private static string Error(UID02101AE objEntity)
        {
            // Gives "" when there are no exceptions, so Assert.Equal("", ...) means the job
            // succeeded.
            return string.Join(",", objEntity.Exceptions.Select(e => e.Name + ":" + e.Logistic));
        }

        [Fact]
        public void Retrieves_moves_through_records_and_reports_the_ends()
        {
            TestDb.Reset(TestDb.Rows(3));
            UID02101AM objModel = TestDb.Model();
            Assert.Equal("A1", Retrieve(objModel, "FIRST").ODTP_CODE);
            Assert.Equal("A3", Retrieve(objModel, "LAST").ODTP_CODE);
            UID02101AE objNext = Retrieve(objModel, "NEXT", "A1");
            Assert.Equal("A2", objNext.ODTP_CODE);
            Assert.Equal("Verified", objNext.DATA_STATUS_CODE);
            Assert.Equal("A1", Retrieve(objModel, "PREV", "A2").ODTP_CODE);
            // An empty move re-reads the given record. CANCEL from A3 yields A1, not A3.
            Assert.Equal("A2", Retrieve(objModel, "", "A2").ODTP_CODE);
            Assert.Equal("A1", Retrieve(objModel, "CANCEL", "A3").ODTP_CODE);
            Assert.Equal("ODTP_CODE:DataEOF", Error(Retrieve(objModel, "NEXT", "A3")));
            Assert.Equal("ODTP_CODE:DataBOF", Error(Retrieve(objModel, "PREV", "A1")));

            TestDb.Reset();
            // On a table with no rows, LAST gives DataBlank rather than DataEOF.
            Assert.Equal("ODTP_CODE:DataBlank", Error(Retrieve(TestDb.Model(), "LAST")));
        }

        [Fact]
        public void Retrieves_LOOKUP_finds_by_one_column_or_any_listed_column()
        {
            TestDb.Reset(TestDb.Rows(3));
            UID02101AM objModel = TestDb.Model();
            Assert.Equal("A2", Retrieve(objModel, "LOOKUP", "", "ODTP_NAME01", "N2").ODTP_CODE);
            // The column list may start with ";" and use table-qualified names. N3 matches on the
            // name column, which gives A3.
            Assert.Equal("A3", Retrieve(objModel, "LOOKUP", "", ";ZUODTPTM.ODTP_CODE;ZUODTPTM.ODTP_NAME01", "N3").ODTP_CODE);
            UID02101AE objNone = Retrieve(objModel, "LOOKUP", "", "ODTP_CODE", "N3");
            // No match is not an error: the entity stays Unproven and has no exceptions.
            Assert.Equal("Unproven", objNone.DATA_STATUS_CODE);
            Assert.Empty(objNone.Exceptions);
        }

        [Fact]
        public void AddNew_Update_Delete_write_the_row()
        {
            TestDb.Reset(TestDb.Rows(2));
            UID02101AM objModel = TestDb.Model();
            UID02101AE objAdded = objModel.AddNew(Entity("B1"));
            Assert.Equal("", Error(objAdded));
            Assert.Equal("ADMIN", objAdded.UZADD_USER);
            ZUODTPTMEntity objRow = new ZUODTPTMEntity();
            objRow.ODTP_CODE = "B1";
            // Reads the row straight through the same Trans. The insert is not committed, but it
            // is visible inside this transaction.
            objModel.Trans.RetrieveEntity(objRow);
            Assert.True(objRow.Verified);
            Assert.Equal("Name B1", objRow.ODTP_NAME01);

            // C02 has to exist in the seed data, or Update would report COMP_CODE:DataNotFd.
            UID02101AE objChanged = Entity("A1", "C02");
            objChanged.ODTP_NAME01 = "Changed";
            Assert.Equal("", Error(objModel.Update(objChanged)));
            Assert.Equal("ADMIN", objChanged.UZCHG_USER);
            Assert.Equal("Changed", Retrieve(objModel, "", "A1").ODTP_NAME01);

            Assert.Equal("", Error(objModel.Delete(Entity("A2"))));
            // After A2 is deleted, the rows left are A1 and B1, so B1 is the last record and NEXT
            // from it gives DataEOF.
            Assert.Equal("ODTP_CODE:DataEOF", Error(Retrieve(objModel, "NEXT", "B1")));
        }

        [Fact]
        public void Default_applies_ZZDEFAULT_and_keeps_other_fields()
        {
            // The ZZDEFAULT row gives screen UID02101A the value WO for ODTP_CLASS_CODE. Default
            // overrides the PO that Entity set and leaves the name alone.
            TestDb.Reset("INSERT INTO ZZDEFAULT VALUES ('UID02101A', 'ODTP_CLASS_CODE', 'WO');");
            UID02101AE objEntity = TestDb.Model().Default(Entity("X1"));
            Assert.Equal("WO", objEntity.ODTP_CLASS_CODE);
            Assert.Equal("Name X1", objEntity.ODTP_NAME01);
        }

        [Fact]
        public void Search_filters_limits_and_keys_the_rows()
        {
            TestDb.Reset(TestDb.Rows(5));
            XEventArgs objArgs = new XEventArgs();
            objArgs.Top = 1;
            objArgs.Data["T1"] = (object)"ZUODTPTM.ODTP_NAME01";
            objArgs.Data["V1"] = (object)"N";
            UID02101AM objModel = TestDb.Model();
            // The filter "N" on the name column matches all five rows, yet with Top = 1 the result
            // holds two rows.
            Wxf objWxf = objModel.Search(objArgs, new UID02101AE()).Wxf;
            Assert.Equal(2, objWxf.Rows.Count);
            Assert.Equal("N1", objWxf.Rows[0]["ODTP_NAME01"]);
            // PK_DATA holds the row key as Base64 text of "ODTP_CODE=A2". Spliter decodes it and
            // splits it into named values.
            Spliter objSpliter = new Spliter((string)objWxf.Rows[1]["PK_DATA"]);
            objSpliter.DecodeBase64 = true;
            objSpliter.Split();
            Assert.Equal("A2", objSpliter["ODTP_CODE"]);

            objArgs.Data["V1"] = (object)"N4";
            Assert.Equal("A4", objModel.Search(objArgs, new UID02101AE()).Wxf.Rows.Single()["ODTP_CODE"]);
        }

        [Fact]
        public void UserDefine_hands_back_the_entity()
        {
            TestDb.Reset();
            UID02101AE objEntity = Entity("A1");
            Assert.Same(objEntity, TestDb.Model().UserDefine(new XEventArgs(), objEntity));
            Assert.Empty(objEntity.Exceptions);
        }

        [Fact]
        public void Verify_refuses_missing_fields_and_unknown_company_or_prefix()
        {
            TestDb.Reset();
            UID02101AM objModel = TestDb.Model();
            // COMP_CODE is missing from the list: an empty company passes, as the AddNew with ""
            // below confirms.
            Assert.Equal("ODTP_CODE:DataMiss,ODTP_CLASS_CODE:DataMiss,ODTP_NAME01:DataMiss,PREFIX_CODE:DataMiss", Error(objModel.AddNew(new UID02101AE())));
            Assert.Equal("COMP_CODE:DataNotFd,PREFIX_CODE:DataNotFd", Error(objModel.AddNew(Entity("B1", "XX", "XX"))));
            Assert.Equal("", Error(objModel.AddNew(Entity("B1", ""))));
            // B1 was stored by the AddNew just above, so a second AddNew of B1 gives DataExist.
            Assert.Equal("ODTP_CODE:DataExist", Error(objModel.AddNew(Entity("B1"))));
        }

        [Fact]
        public void Update_and_Delete_of_a_missing_code_are_DataNotFd()
        {
            TestDb.Reset();
            UID02101AM objModel = TestDb.Model();
            Assert.Equal("ODTP_CODE:DataNotFd", Error(objModel.Update(Entity("Z9"))));
            Assert.Equal("ODTP_CODE:DataNotFd", Error(objModel.Delete(Entity("Z9"))));
            // An empty code gives DataMiss before any lookup, not DataNotFd.
            Assert.Equal("ODTP_CODE:DataMiss", Error(objModel.Delete(new UID02101AE())));
        }

        [Fact]
        public void A_user_without_the_right_is_refused()
        {
            TestDb.Reset(TestDb.Rows(1));
            UID02101AM objModel = TestDb.Model("GUEST");
            Assert.Equal("UID02101A:NotAddnewRight", Error(objModel.AddNew(Entity("B1"))));
            // Each refusal is reported under the screen name UID02101A rather than under a field.
            Assert.Equal("UID02101A:NotAccessRight", Error(Retrieve(objModel, "FIRST")));
            Assert.Equal("UID02101A:NotDeleteRight", Error(objModel.Delete(Entity("A1"))));
        }

        [Fact]
        public void Data_permission_limits_rows_and_stamps_new_ones()
        {
            // cRows holds A1 and A2 with no security code, plus C1 with D1; the Replace renames
            // Rows(1, "D1")'s A1 to C1. DEPT may read only D1 rows of ZUODTPTM, and copying every
            // ZZDOCSAUTH row for DEPT gives it the same screen rights already granted to the users
            // listed there.
            string cRows = TestDb.Rows(2) + TestDb.Rows(1, "D1").Replace("'A1'", "'C1'")
                + "INSERT INTO ZZDATAAUTH (LOGON_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('DEPT', 'ZUODTPTM', 'D1');"
                + "INSERT INTO ZZDOCSAUTH SELECT UID_CODE, 'DEPT', RIGHT_CODE FROM ZZDOCSAUTH;";
            TestDb.Reset(cRows);
            UID02101AM objModel = TestDb.Model("DEPT");
            // A1 and A2 are hidden from DEPT, so FIRST lands on C1 and Update of A1 gives
            // DataNotFd.
            Assert.Equal("C1", Retrieve(objModel, "FIRST").ODTP_CODE);
            Assert.Equal("ODTP_CODE:DataNotFd", Error(objModel.Update(Entity("A1"))));
            Assert.Equal("D1", objModel.AddNew(Entity("D2")).USECURITY_CODE1);
            Assert.Equal("D2", Retrieve(objModel, "LAST").ODTP_CODE);
            // Closing rolls back and releases the connection before Reset deletes the file.
            objModel.Trans.Close();

            // This time prefixes are limited to D1 too, and only PO carries D1, so the SO prefix
            // that Entity uses is no longer found.
            TestDb.Reset(cRows + "INSERT INTO ZZDATAAUTH (LOGON_ID, TABLE_NAME, SECURITY_CODE1) VALUES ('DEPT', 'ZUPREFXM', 'D1');"
                + "UPDATE ZUPREFXM SET ZSECURITY_CODE1 = 'D1' WHERE PREFIX_CODE = 'PO';");
            objModel = TestDb.Model("DEPT");
            Assert.Equal("PREFIX_CODE:DataNotFd", Error(objModel.AddNew(Entity("D2"))));
            Assert.Equal("", Error(objModel.AddNew(Entity("D2", "C01", "PO"))));
        }
    }
}
