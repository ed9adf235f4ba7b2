/*
 * Drives the Excel import screens by reflection against a real database. Each test instance
 * creates its own uniquely named three-column table and registers it in TBL_MASTERTABLES under a
 * random id. Dispose drops that table and deletes every sheet, mapping and master row keyed on the
 * id. The helpers build workbooks with NPOI, open a form with the table already selected, save
 * sheet definitions and simulate drops onto the mapping grid. The tests then check
 * TBL_QUERY_MASTER_TABLE, FETCH_MAPPING_DTL and the target table, in the order the screens need:
 * sheets saved, columns fetched, fields dropped, mapping saved, and only then data fetched.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace FATCA_Return.Tests
{
    // The Excel import through a column mapping (FrmFetchMapping, FrmMappingDyanamic), on a table of
    // the test's own registered in TBL_MASTERTABLES, with a two-sheet workbook read through the
    // OleDb stand-in.
    public class FetchMappingTests : IDisposable
    {
        /// <summary>
        /// Random table id from 100000000 up to 1999999999, since the upper bound of Next is
        /// exclusive. It keys every cleanup delete in Dispose, so two runs against one database
        /// only clash if they draw the same number.
        /// </summary>
        readonly int intTblId = new Random().Next(100000000, 2000000000);
        /// <summary>
        /// "test_" plus the first 12 hex digits of a GUID gives 17 characters, for example
        /// test_3f2a9c0b1d4e. The name is concatenated straight into SQL and into a folder name, so
        /// it must stay alphanumeric.
        /// </summary>
        readonly string strTable = "test_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        /// <summary>
        /// Set only by tests that write their workbook under the temp folder; otherwise it stays
        /// null and Dispose skips the folder delete.
        /// </summary>
        string strFolder;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh table and master
        /// row. The description text inserted here is what lblTableDesc is later asserted against.
        /// </summary>
        public FetchMappingTests()
        {
            TestUtil.Query("CREATE TABLE " + strTable + " (ACCT_NO VARCHAR(20), HOLDER VARCHAR(100), BALANCE DECIMAL(12,2));"
                + " INSERT INTO TBL_MASTERTABLES VALUES (" + intTblId + ", '" + strTable + "', 'Accounts of test " + intTblId + "');");
        }

        /// <summary>
        /// Runs after each test, even a failed one. It clears every table the screens write for
        /// this id (sheets in TBL_QUERY_MASTER_TABLE, mappings in FETCH_MAPPING_DTL), so no later
        /// run reads rows left from this one.
        /// </summary>
        public void Dispose()
        {
            TestUtil.Query("DROP TABLE " + strTable + "; DELETE FROM TBL_MASTERTABLES WHERE ID = " + intTblId + ";"
                + " DELETE FROM TBL_QUERY_MASTER_TABLE WHERE TBL_ID = " + intTblId + "; DELETE FROM FETCH_MAPPING_DTL WHERE TBL_ID = " + intTblId + ";");
            // The delete is recursive because the folder still holds the workbook. Tests that
            // write under the current directory do not set strFolder.
            if (strFolder != null)
                Directory.Delete(strFolder, true);
        }

        // Accounts (primary, key in column A) and Balances (joined on column A), header in row 1.
        static string MakeWorkbook(string strFile)
        {
            XSSFWorkbook book = new XSSFWorkbook();
            AddSheet(book, "Accounts", new object[][] { new object[] { "AcctNo", "Holder", "Country" }, new object[] { "1001", "Ann Lee", "US" }, new object[] { "1002", "Bo Chen", "IN" }, new object[] { "1003", "Cy Dorn", "GB" } });
            // Balances lists 1003, 1001 and 1009, which is not in Accounts. A join on column A
            // with Accounts (1001, 1002, 1003) therefore keeps only 1001 and 1003.
            AddSheet(book, "Balances", new object[][] { new object[] { "AcctNo", "Balance" }, new object[] { "1003", 300.5 }, new object[] { "1001", 100.0 }, new object[] { "1009", 9.0 } });
            // The parent folder is created first because File.Create fails on a missing directory;
            // an existing folder is left as it is.
            Directory.CreateDirectory(Path.GetDirectoryName(strFile));
            using (FileStream stream = File.Create(strFile))
            {
                book.Write(stream);
            }
            // Returns the path it was given, so a caller can create the file and use its path in
            // one expression.
            return strFile;
        }

        /// <summary>
        /// Rows start at row 0 and cells at column 0, so the first array becomes the header in
        /// Excel row 1 and the first value of each row lands in column A.
        /// </summary>
        static void AddSheet(IWorkbook book, string strName, object[][] rows)
        {
            ISheet sheet = book.CreateSheet(strName);
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    // Doubles become numeric cells and every other value is cast to string, so
                    // account numbers passed as strings stay text cells. A value of any other
                    // type, such as an int, throws InvalidCastException here.
                    if (rows[r][c] is double)
                        row.CreateCell(c).SetCellValue((double)rows[r][c]);
                    else
                        row.CreateCell(c).SetCellValue((string)rows[r][c]);
                }
            }
        }

        /// <summary>
        /// Show creates the form's window before the table is chosen. Setting SelectedValue on
        /// cbTable is what the later asserts on lblTableDesc and dgDBCol depend on, so it must come
        /// after Show and before any other step.
        /// </summary>
        static T Open<T>(int intTblId) where T : Form, new()
        {
            T frm = new T();
            frm.Show();
            TestUtil.Field<ComboBox>(frm, "cbTable").SelectedValue = intTblId;
            return frm;
        }

        // A drop of the dragged Field value on the FILED_MAPP cell of the row, as the mouse does it.
        static void Drop(Form frm, int intRow, string strField)
        {
            DataGridView dg = TestUtil.Field<DataGridView>(frm, "dgDBCol");
            // Column 2 is the FILED_MAPP cell. For a row that is not displayed the rectangle is
            // empty, and the drop point becomes the grid's top-left corner.
            Rectangle rect = dg.GetCellDisplayRectangle(2, intRow, false);
            // The cell rectangle is relative to the grid, but DragEventArgs carries screen
            // coordinates, so the cell's centre is converted with PointToScreen.
            Point pt = dg.PointToScreen(new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
            TestUtil.Call(frm, "dgDBCol_DragDrop", dg, new DragEventArgs(new DataObject(strField), 0, pt.X, pt.Y, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        /// <summary>
        /// Checks only the named sheet, clicks Next to reach the sheet settings, fills the ranges
        /// with F1 as key column and saves; afterwards lblSheetId holds the id the save assigned.
        /// For Accounts, A1 to C1 is the header and A2 to C4 the three data rows.
        /// </summary>
        static void SaveSheet(FrmFetchMapping frm, string strSheet, bool blnPrimary, string strColEnd, string strValEnd)
        {
            CheckedListBox chk = TestUtil.Field<CheckedListBox>(frm, "chkListSheet");
            // Every item is set, not just the target, so a sheet checked by an earlier call is
            // unchecked again.
            for (int i = 0; i < chk.Items.Count; i++)
                chk.SetItemChecked(i, chk.Items[i].ToString() == strSheet);
            TestUtil.Call(frm, "btnNext_Click", null, EventArgs.Empty);
            TestUtil.Field<CheckBox>(frm, "chkIsSheetPri").Checked = blnPrimary;
            TestUtil.Field<TextBox>(frm, "txtprimCol").Text = "F1";
            TestUtil.Field<TextBox>(frm, "txtColStartInd").Text = "A1";
            TestUtil.Field<TextBox>(frm, "txtColEndInd").Text = strColEnd;
            TestUtil.Field<TextBox>(frm, "txtValStartInd").Text = "A2";
            TestUtil.Field<TextBox>(frm, "txtValEndInd").Text = strValEnd;
            TestUtil.Call(frm, "btnSaveSheet_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void FetchMappingLoadsTwoSheetWorkbookIntoTable()
        {
            // Named after the test table, so the folder is unique to this instance and Dispose
            // removes it.
            strFolder = Path.Combine(Path.GetTempPath(), strTable);
            string strFile = MakeWorkbook(Path.Combine(strFolder, "accounts.xlsx"));
            using (FrmFetchMapping frm = Open<FrmFetchMapping>(intTblId))
            {
                Assert.Equal("Accounts of test " + intTblId, TestUtil.Field<Label>(frm, "lblTableDesc").Text);
                TestUtil.Field<TextBox>(frm, "txtExcelFilePath").Text = strFile;
                // Fills chkListSheet from the workbook's sheet names. It is called directly, so no
                // browse dialog is involved.
                TestUtil.Call(frm, "fn_GetExcelSheetName");
                Assert.Equal(new[] { "Accounts", "Balances" }, TestUtil.Field<CheckedListBox>(frm, "chkListSheet").Items.Cast<object>().Select(o => o.ToString()).ToArray());

                // Accounts is saved as the primary sheet. lblSheetId is read right after each
                // save, before the next save overwrites it.
                SaveSheet(frm, "Accounts", true, "C1", "C4");
                string strSheet1 = TestUtil.Field<Label>(frm, "lblSheetId").Text;
                SaveSheet(frm, "Balances", false, "B1", "B4");
                string strSheet2 = TestUtil.Field<Label>(frm, "lblSheetId").Text;
                DataTable dtSheets = TestUtil.Query("SELECT SHEET_ID, SHEET_NAME, IS_PRIMARY, COL_END_INDX, VAL_END_INDX FROM TBL_QUERY_MASTER_TABLE WHERE TBL_ID = " + intTblId + " ORDER BY SHEET_ID");
                // ItemArray renders the IS_PRIMARY flag as True or False, so each row reads as id,
                // name, primary flag, column end index and value end index.
                Assert.Equal(new[] { strSheet1 + " Accounts True C1 C4", strSheet2 + " Balances False B1 B4" }, dtSheets.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray());

                // The header cells of both sheets, each beside its Field; then three drops and Save.
                TestUtil.Call(frm, "btnFetchCol_Click", null, EventArgs.Empty);
                DataTable dtExcel = (DataTable)TestUtil.Field<DataGridView>(frm, "dgExcelCol").DataSource;
                // Each header cell's Field is its sheet id, then F, then its 1-based column
                // position. For example, Balance in column B of the second sheet becomes strSheet2
                // + "F2". Names are listed sheet by sheet in the order the sheets were saved.
                Assert.Equal(new[] { "AcctNo " + strSheet1 + "F1", "Holder " + strSheet1 + "F2", "Country " + strSheet1 + "F3", "AcctNo " + strSheet2 + "F1", "Balance " + strSheet2 + "F2" },
                    dtExcel.Rows.Cast<DataRow>().Select(r => r["Name"] + " " + r["Field"]).ToArray());
                // Rows 0 to 2 of dgDBCol are ACCT_NO, HOLDER and BALANCE, in the order of the
                // COLUMN_INDEX values 1 to 3 asserted below.
                Drop(frm, 0, strSheet1 + "F1");
                Drop(frm, 1, strSheet1 + "F2");
                Drop(frm, 2, strSheet2 + "F2");
                // Answering runs the click and returns the text of each message box shown
                // meanwhile; here that is a single confirmation.
                Assert.Equal(new[] { "Mapping Saved Succesfully..!" }, TestUtil.Answering(() => TestUtil.Call(frm, "btnSaveMapping_Click", null, EventArgs.Empty)));
                DataTable dtMap = TestUtil.Query("SELECT COL_NAME, FILED_MAPP, COLUMN_INDEX FROM FETCH_MAPPING_DTL WHERE TBL_ID = " + intTblId + " ORDER BY COLUMN_INDEX");
                Assert.Equal(new[] { "ACCT_NO " + strSheet1 + "F1 1", "HOLDER " + strSheet1 + "F2 2", "BALANCE " + strSheet2 + "F2 3" }, dtMap.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray());

                // Fetched twice: the table holds the joined data rows once, without the header row.
                TestUtil.Answering(() => TestUtil.Call(frm, "btnFetchDB_Click", null, EventArgs.Empty));
                // The first fetch's message is discarded; the second fetch must replace the rows
                // rather than append to them.
                Assert.Equal(new[] { "data Fetched Succesfully..!" }, TestUtil.Answering(() => TestUtil.Call(frm, "btnFetchDB_Click", null, EventArgs.Empty)));
                DataTable dtRows = TestUtil.Query("SELECT ACCT_NO, HOLDER, BALANCE FROM " + strTable + " ORDER BY ACCT_NO");
                // The join keeps 1001 and 1003 only, and BALANCE as DECIMAL(12,2) stores 300.5 as
                // 300.50 and 100.0 as 100.00.
                Assert.Equal(new[] { "1001 Ann Lee 100.00", "1003 Cy Dorn 300.50" }, dtRows.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray());
            }
        }

        // A fetch that fails (no mapping saved yet) keeps the table's rows; then one sheet, then three
        // sheets, each joined to the one before on column A.
        [Fact]
        public void FetchIntoDbKeepsRowsOnFailureAndLoadsOneOrThreeSheets()
        {
            strFolder = Path.Combine(Path.GetTempPath(), strTable);
            string strFile = Path.Combine(strFolder, "holders.xlsx");
            XSSFWorkbook book = new XSSFWorkbook();
            // Three sheets of two data rows each with keys in column A: Accounts has 1001 and
            // 1002, Holders 1002 and 1003, Balances 1002 and 1001.
            AddSheet(book, "Accounts", new object[][] { new object[] { "AcctNo", "Holder", "Balance" }, new object[] { "1001", "Ann Lee", 100.0 }, new object[] { "1002", "Bo Chen", 200.0 } });
            AddSheet(book, "Holders", new object[][] { new object[] { "AcctNo", "Holder" }, new object[] { "1002", "Bo Chen Jr" }, new object[] { "1003", "Cy Dorn" } });
            AddSheet(book, "Balances", new object[][] { new object[] { "AcctNo", "Balance" }, new object[] { "1002", 250.5 }, new object[] { "1001", 150.0 } });
            Directory.CreateDirectory(strFolder);
            using (FileStream stream = File.Create(strFile))
                book.Write(stream);
            // A row already in the target table, to show whether a fetch keeps or replaces the
            // table's content.
            TestUtil.Query("INSERT INTO " + strTable + " VALUES ('9999', 'Earlier Row', 1);");
            // Saves a non-primary sheet through the stored procedure, with header A1 to {end}1,
            // values A2 to {end}3 (two data rows) and key F1. It returns the first cell of the
            // procedure's result, the new sheet id.
            Func<string, string, string> Sheet = (strName, strEnd) => TestUtil.Query("CALL Sp_SaveSheetDetail (" + intTblId + ", '" + strName + "', 'False', 'A1', '" + strEnd + "1', 'A2', '" + strEnd + "3', 'F1')").Rows[0][0].ToString();
            Func<string[]> Rows = () => TestUtil.Query("SELECT ACCT_NO, HOLDER, BALANCE FROM " + strTable + " ORDER BY ACCT_NO").Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray();
            using (FrmFetchMapping frm = Open<FrmFetchMapping>(intTblId))
            {
                TestUtil.Field<TextBox>(frm, "txtExcelFilePath").Text = strFile;
                // TestUtil.Call goes through reflection, so the exception the click throws without
                // a saved mapping arrives wrapped in TargetInvocationException.
                Assert.Throws<System.Reflection.TargetInvocationException>(() => TestUtil.Call(frm, "btnFetchDB_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { "9999 Earlier Row 1.00" }, Rows());

                string strAcct = Sheet("Accounts", "C");
                // All three columns are mapped to Accounts, in column order, by writing
                // FETCH_MAPPING_DTL directly instead of going through the grid.
                TestUtil.Query("INSERT INTO FETCH_MAPPING_DTL VALUES (" + intTblId + ", 'ACCT_NO', '" + strAcct + "F1', 1), (" + intTblId + ", 'HOLDER', '" + strAcct + "F2', 2), (" + intTblId + ", 'BALANCE', '" + strAcct + "F3', 3);");
                Assert.Equal(new[] { "data Fetched Succesfully..!" }, TestUtil.Answering(() => TestUtil.Call(frm, "btnFetchDB_Click", null, EventArgs.Empty)));
                // Row 9999 is gone after a successful fetch, while it survived the failed one
                // above.
                Assert.Equal(new[] { "1001 Ann Lee 100.00", "1002 Bo Chen 200.00" }, Rows());

                string strHold = Sheet("Holders", "B"), strBal = Sheet("Balances", "B");
                // ACCT_NO stays on Accounts while HOLDER and BALANCE move to the other two sheets;
                // the ELSE branch leaves ACCT_NO's value unchanged.
                TestUtil.Query("UPDATE FETCH_MAPPING_DTL SET FILED_MAPP = CASE COL_NAME WHEN 'HOLDER' THEN '" + strHold + "F2' WHEN 'BALANCE' THEN '" + strBal + "F2' ELSE FILED_MAPP END WHERE TBL_ID = " + intTblId);
                Assert.Equal(new[] { "data Fetched Succesfully..!" }, TestUtil.Answering(() => TestUtil.Call(frm, "btnFetchDB_Click", null, EventArgs.Empty)));
                // Only 1002 is in all three key sets ({1001, 1002}, {1002, 1003} and {1002,
                // 1001}). Its holder comes from Holders and 250.5 from Balances, stored as 250.50.
                Assert.Equal(new[] { "1002 Bo Chen Jr 250.50" }, Rows());
            }
        }

        // Save Mapping before Fetch Column, and a save whose insert fails on a text too long for
        // FILED_MAPP, keep the mapping saved before, on both screens.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SaveMappingKeepsTheSavedMapping(bool blnFetchMapping)
        {
            // FrmMappingDyanamic is given no file path, so the workbook is written to
            // Excel\ExcelMapped.xlsx under the current directory. FrmFetchMapping gets the same
            // path through txtExcelFilePath below.
            string strFile = MakeWorkbook(Path.Combine(Environment.CurrentDirectory, "Excel", "ExcelMapped.xlsx"));
            string strSheet = TestUtil.Query("CALL Sp_SaveSheetDetail (" + intTblId + ", 'Balances', 'False', 'A1', 'B1', 'A2', 'B4', 'F1')").Rows[0][0].ToString();
            // One saved sheet and one saved mapping row (BALANCE to the sheet's second field) that
            // both refused saves below must leave untouched.
            TestUtil.Query("INSERT INTO FETCH_MAPPING_DTL VALUES (" + intTblId + ", 'BALANCE', '" + strSheet + "F2', 3);");
            using (Form frm = blnFetchMapping ? (Form)Open<FrmFetchMapping>(intTblId) : Open<FrmMappingDyanamic>(intTblId))
            {
                // Saving before columns are fetched is refused with this message and writes
                // nothing.
                Assert.Equal(new[] { "Please Fetch Column first." }, TestUtil.Answering(() => TestUtil.Call(frm, "btnSaveMapping_Click", null, EventArgs.Empty)));
                if (blnFetchMapping)
                    TestUtil.Field<TextBox>(frm, "txtExcelFilePath").Text = strFile;
                TestUtil.Call(frm, "btnFetchCol_Click", null, EventArgs.Empty);
                // The dropped text is longer than FILED_MAPP holds, so the insert in the save
                // fails.
                Drop(frm, 0, "Account number as printed on the yearly bank statement");
                Assert.Throws<System.Reflection.TargetInvocationException>(() => TestUtil.Call(frm, "btnSaveMapping_Click", null, EventArgs.Empty));
                // Still exactly the row inserted above, so the failed save neither removed nor
                // replaced the earlier mapping.
                Assert.Equal(new[] { "BALANCE " + strSheet + "F2 3" }, TestUtil.Query("SELECT COL_NAME, FILED_MAPP, COLUMN_INDEX FROM FETCH_MAPPING_DTL WHERE TBL_ID = " + intTblId).Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray());
            }
        }

        // After a press on a Field cell, a press on the empty new row or on a Name cell and a move with
        // the button held drag nothing (a drag would be cancelled as soon as it starts).
        [Fact]
        public void FetchMappingDragsOnlyAFieldCell()
        {
            strFolder = Path.Combine(Path.GetTempPath(), strTable);
            string strFile = MakeWorkbook(Path.Combine(strFolder, "accounts.xlsx"));
            // Only Balances is saved, so dgExcelCol lists two Field rows plus the grid's empty new
            // row.
            TestUtil.Query("CALL Sp_SaveSheetDetail (" + intTblId + ", 'Balances', 'False', 'A1', 'B1', 'A2', 'B4', 'F1')");
            using (FrmFetchMapping frm = Open<FrmFetchMapping>(intTblId))
            {
                TestUtil.Field<TextBox>(frm, "txtExcelFilePath").Text = strFile;
                TestUtil.Call(frm, "btnFetchCol_Click", null, EventArgs.Empty);
                DataGridView dg = TestUtil.Field<DataGridView>(frm, "dgExcelCol");
                int intDrags = 0;
                // A drag that starts raises QueryContinueDrag. The handler counts it and cancels
                // at once, so DoDragDrop returns without waiting for a real mouse.
                dg.QueryContinueDrag += (s, e) => { intDrags++; e.Action = DragAction.Cancel; };
                // Presses 5 pixels inside a cell and, when asked, moves 40 pixels right and down
                // with the left button held, enough to leave the system drag rectangle.
                Action<int, int, bool> Press = (intCol, intRow, blnMove) =>
                {
                    Rectangle rect = dg.GetCellDisplayRectangle(intCol, intRow, false);
                    TestUtil.Call(frm, "dgExcelCol_MouseDown", dg, new MouseEventArgs(MouseButtons.Left, 1, rect.X + 5, rect.Y + 5, 0));
                    if (blnMove)
                        TestUtil.Call(frm, "dgExcelCol_MouseMove", dg, new MouseEventArgs(MouseButtons.Left, 0, rect.X + 45, rect.Y + 45, 0));
                };
                // A press on the Field cell of row 0 with no move, so that an earlier press exists
                // when the next presses and moves happen.
                Press(1, 0, false);
                // Rows.Count - 1 is the empty new row.
                Press(0, dg.Rows.Count - 1, true);
                // Column 0 is the Name cell of a real row.
                Press(0, 0, true);
                Assert.Equal(0, intDrags);
            }
        }

        [Fact]
        public void SaveSheetWithEmptyFieldsShowsTheMessages()
        {
            using (FrmFetchMapping frm = Open<FrmFetchMapping>(intTblId))
            {
                // Only the column end index is filled, so it is the one field missing from the
                // message.
                TestUtil.Field<TextBox>(frm, "txtColEndInd").Text = "C1";
                List<string> lstText = TestUtil.Answering(() => TestUtil.Call(frm, "btnSaveSheet_Click", null, EventArgs.Empty));
                // All missing fields are reported in one box, each line ending in a newline.
                Assert.Equal(new[] { "Please Select Sheet.\nPlease Select Column Start Index.\nPlease Select Value start Index.\nPlease Select Value End Index.\n" }, lstText);
                // No sheet row is written when validation fails.
                Assert.Empty(TestUtil.Query("SELECT * FROM TBL_QUERY_MASTER_TABLE WHERE TBL_ID = " + intTblId).Rows);
            }
        }

        [Fact]
        public void MappingDyanamicSavesAndClearsAMapping()
        {
            MakeWorkbook(Path.Combine(Environment.CurrentDirectory, "Excel", "ExcelMapped.xlsx"));
            string strSheet = TestUtil.Query("CALL Sp_SaveSheetDetail (" + intTblId + ", 'Balances', 'False', 'A1', 'B1', 'A2', 'B4', 'F1')").Rows[0][0].ToString();
            using (FrmMappingDyanamic frm = Open<FrmMappingDyanamic>(intTblId))
            {
                TestUtil.Call(frm, "btnFetchCol_Click", null, EventArgs.Empty);
                DataTable dtExcel = (DataTable)TestUtil.Field<DataGridView>(frm, "dgExcelCol").DataSource;
                // Without a file path on this screen, the columns come from the workbook written
                // to the Excel folder above.
                Assert.Equal(new[] { "AcctNo " + strSheet + "F1", "Balance " + strSheet + "F2" }, dtExcel.Rows.Cast<DataRow>().Select(r => r["Name"] + " " + r["Field"]).ToArray());
                // Row 2 is BALANCE; ACCT_NO and HOLDER are left unmapped.
                Drop(frm, 2, strSheet + "F2");
                Assert.Equal(new[] { "Mapping Saved Succesfully..!" }, TestUtil.Answering(() => TestUtil.Call(frm, "btnSaveMapping_Click", null, EventArgs.Empty)));
                // Save writes a row for every database column. The unmapped ones have an empty
                // FILED_MAPP, which string.Join turns into the double space.
                Assert.Equal(new[] { "ACCT_NO  1", "HOLDER  2", "BALANCE " + strSheet + "F2 3" },
                    TestUtil.Query("SELECT COL_NAME, FILED_MAPP, COLUMN_INDEX FROM FETCH_MAPPING_DTL WHERE TBL_ID = " + intTblId + " ORDER BY COLUMN_INDEX").Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray());

                // Clear empties the mapping both in FETCH_MAPPING_DTL and in the DataTable bound
                // to dgDBCol, as the next two asserts check.
                TestUtil.Call(frm, "btnClear_Click", null, EventArgs.Empty);
                Assert.Equal(3, TestUtil.Query("SELECT * FROM FETCH_MAPPING_DTL WHERE TBL_ID = " + intTblId + " AND FILED_MAPP IS NULL").Rows.Count);
                Assert.All(((DataTable)TestUtil.Field<DataGridView>(frm, "dgDBCol").DataSource).Rows.Cast<DataRow>(), r => Assert.True(r.IsNull("FILED_MAPP")));
            }
        }
    }
}
