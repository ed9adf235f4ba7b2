/*
 * Drives the query builder form against the live database and the query file in folder 1001, then
 * checks the result grid, the messages it shows and the saved file. Private controls and click
 * handlers are reached by name through TestUtil, and each handler is called directly rather than
 * through a real click. Tests that write XML_Query.xml read its text first and write it back in
 * finally. Tests that add database rows find and delete them by a unique value, so repeated runs
 * start from the same state.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using MySql.Data.MySqlClient;
using Xunit;

namespace FATCA_Return.Tests
{
    public class QueryBuilderTests
    {
        [Fact]
        public void RunsATypedQueryAndReportsABadOne()
        {
            // Show raises the form's Load event, so whatever the form fills in on load is ready
            // before any handler is called.
            using (FrmQueryBuilder frm = new FrmQueryBuilder())
            {
                frm.Show();
                TestUtil.Field<TextBox>(frm, "tbQuery").Text = "SELECT ReturnName FROM RETURNDTL ORDER BY ReturnID";
                TestUtil.Call(frm, "btnExecuteQuery_Click", null, EventArgs.Empty);
                // The handler binds a DataTable to the grid. ORDER BY ReturnID fixes the row
                // order, so the two return names can be compared as an array.
                DataTable dt = (DataTable)TestUtil.Field<DataGridView>(frm, "dgvQueryResult").DataSource;
                Assert.Equal(new[] { "FATCA IRS", "FATCA CRS" }, dt.AsEnumerable().Select(r => r[0].ToString()).ToArray());

                TestUtil.Field<TextBox>(frm, "tbQuery").Text = "SELECT FROM";
                // "SELECT FROM" cannot be parsed, so the handler must show exactly one message
                // containing the syntax hint instead of letting the error escape.
                Assert.Contains("Please Check Query Syntax", TestUtil.Answering(() => TestUtil.Call(frm, "btnExecuteQuery_Click", null, EventArgs.Empty)).Single());
            }
        }
    
        [Fact]
        public void SavesThenUpdatesANamedQueryInTheFileThatGenerationReads()
        {
            // The Guid makes the query name unique, so it cannot match a saved entry; the file's
            // text is kept so finally can restore it.
            string strFile = "Data/1001/XML_Query.xml", strKept = File.ReadAllText(strFile), strName = "Query " + Guid.NewGuid();
            try
            {
                using (FrmQueryBuilder frm = new FrmQueryBuilder())
                {
                    frm.Show();
                    TestUtil.Field<TextBox>(frm, "tbQuery").Text = "SELECT ReturnID FROM RETURNDTL";
                    // Each save in these tests follows a run of the query it saves.
                    TestUtil.Call(frm, "btnExecuteQuery_Click", null, EventArgs.Empty);
                    TestUtil.Field<TextBox>(frm, "txtQueryName").Text = strName;
                    Assert.Equal("Query Saved Successfully", TestUtil.Answering(() => TestUtil.Call(frm, "btnSave_Click", null, EventArgs.Empty)).Single());
                }
                // A fresh form holds none of the first form's state, so it can find the query only
                // through the file.
                using (FrmQueryBuilder frm = new FrmQueryBuilder())
                {
                    frm.Show();
                    ComboBox cbQueryName = TestUtil.Field<ComboBox>(frm, "cbQueryName");
                    // After the edit label is clicked, choosing a name in cbQueryName puts that
                    // query into tbQuery, as the next assert checks.
                    TestUtil.Call(frm, "lblEditQuery_Click", null, EventArgs.Empty);
                    cbQueryName.SelectedIndex = cbQueryName.FindStringExact(strName);
                    Assert.Equal("SELECT ReturnID FROM RETURNDTL", TestUtil.Field<TextBox>(frm, "tbQuery").Text);
                    TestUtil.Field<TextBox>(frm, "tbQuery").Text = "SELECT ReturnName FROM RETURNDTL";
                    TestUtil.Call(frm, "btnExecuteQuery_Click", null, EventArgs.Empty);
                    // Saving under a name that already exists reports an update, not a new save.
                    Assert.Equal("Query Updated Successfully", TestUtil.Answering(() => TestUtil.Call(frm, "btnSave_Click", null, EventArgs.Empty)).Single());
                }
                // ClsQuerries for 1001 reads the entries back; Single fails if the update added a
                // second entry with the same name instead of replacing the first.
                Assert.Equal("SELECT ReturnName FROM RETURNDTL", new ClsQuerries("1001").FunPubSelectAll().Single(q => q.PropPubStrQueryName == strName).PropPubStrQuery);
            }
            finally
            {
                // Writing the kept text back undoes both the save and the update, even when an
                // assert above has failed.
                File.WriteAllText(strFile, strKept);
            }
        }

        [Fact]
        public void ListsASavedQueryForEditingAndReportsOneThatNoLongerRuns()
        {
            string strFile = "Data/1001/XML_Query.xml", strKept = File.ReadAllText(strFile), strName = "Query " + Guid.NewGuid();
            try
            {
                using (FrmQueryBuilder frm = new FrmQueryBuilder())
                {
                    frm.Show();
                    TestUtil.Field<TextBox>(frm, "tbQuery").Text = "SELECT ReturnID FROM RETURNDTL";
                    TestUtil.Call(frm, "btnExecuteQuery_Click", null, EventArgs.Empty);
                    TestUtil.Field<TextBox>(frm, "txtQueryName").Text = strName;
                    TestUtil.Answering(() => TestUtil.Call(frm, "btnSave_Click", null, EventArgs.Empty));
                    // The edit label is clicked after the save, and the assert needs the new name
                    // to be in the list it fills.
                    TestUtil.Call(frm, "lblEditQuery_Click", null, EventArgs.Empty);
                    ComboBox cbQueryName = TestUtil.Field<ComboBox>(frm, "cbQueryName");
                    Assert.NotEqual(-1, cbQueryName.FindStringExact(strName));

                    XDocument doc = XDocument.Load(strFile);
                    // The saved row's Query attribute is changed directly in the file after the
                    // list is filled, so running it must now fail on ReturnCode.
                    doc.Descendants("Row").Single(r => (string)r.Attribute("QueryName") == strName).SetAttributeValue("Query", "SELECT ReturnCode FROM RETURNDTL");
                    doc.Save(strFile);
                    // Setting SelectedIndex is the selection itself; the failing run must end in
                    // exactly one message that points to the error log.
                    Assert.Equal("Kindly Check The Error Log !", TestUtil.Answering(() => cbQueryName.SelectedIndex = cbQueryName.FindStringExact(strName)).Single());
                }
            }
            finally
            {
                File.WriteAllText(strFile, strKept);
                // The failed run leaves a TBLLOG row, which is found by the column name in its
                // message and by its function name.
                TestUtil.Query("DELETE FROM TBLLOG WHERE ERROR_MESSAGE LIKE '%ReturnCode%' AND FUNCTION_NAME = 'Query Builder - Selected Query'");
            }
        }

        [Fact]
        public void SelectsAReturnByIdAndRunsAnInsertingProcedureOnce()
        {
            // Return 1001 reads back from the database as the IRS return.
            Assert.Equal("FATCA IRS", new ClsReturn().FunPubSelect(1001).PropPubStrName);

            string strRemark = "Remark " + Guid.NewGuid();
            try
            {
                // The parameter names follow the stored procedure's arguments; the unique remark
                // is what later identifies the inserted row.
                new ClsCommon().fn_InsertFromGetDetails("SP_INSERT_USER_AUDIT_ACTIVITY", new[] { new MySqlParameter("usr_User_ID", 1), new MySqlParameter("usr_Module_Name", "QUERY"),
                    new MySqlParameter("usr_Return_Name", "FATCA IRS"), new MySqlParameter("usr_Action", "SAVE"), new MySqlParameter("usr_Audit_DateTime", DateTime.Now), new MySqlParameter("usr_Remark", strRemark) });
                // The remark is unique, so a count of exactly 1 shows that a single call inserted
                // a single row.
                Assert.Equal(1, TestUtil.Query("SELECT * FROM TBL_USER_AUDIT_ACTIVITY WHERE Remark = '" + strRemark + "'").Rows.Count);
            }
            finally
            {
                // Removes the audit row by the same remark whether or not the assert passed.
                TestUtil.Query("DELETE FROM TBL_USER_AUDIT_ACTIVITY WHERE Remark = '" + strRemark + "'");
            }
        }
    }
}
