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
        readonly int intTblId = new Random().Next(100000000, 2000000000);
        readonly string strTable = "t5_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        string strFolder;

        public FetchMappingTests()
        {
            TestUtil.Query("CREATE TABLE " + strTable + " (ACCT_NO VARCHAR(20), HOLDER VARCHAR(100), BALANCE DECIMAL(12,2));"
                + " INSERT INTO TBL_MASTERTABLES VALUES (" + intTblId + ", '" + strTable + "', 'Accounts of test " + intTblId + "');");
        }

        public void Dispose()
        {
            TestUtil.Query("DROP TABLE " + strTable + "; DELETE FROM TBL_MASTERTABLES WHERE ID = " + intTblId + ";"
                + " DELETE FROM TBL_QUERY_MASTER_TABLE WHERE TBL_ID = " + intTblId + "; DELETE FROM FETCH_MAPPING_DTL WHERE TBL_ID = " + intTblId + ";");
            if (strFolder != null)
                Directory.Delete(strFolder, true);
        }

        // Accounts (primary, key in column A) and Balances (joined on column A), header in row 1.
        static string MakeWorkbook(string strFile)
        {
            XSSFWorkbook book = new XSSFWorkbook();
            AddSheet(book, "Accounts", new object[][] { new object[] { "AcctNo", "Holder", "Country" }, new object[] { "1001", "Ann Lee", "US" }, new object[] { "1002", "Bo Chen", "IN" }, new object[] { "1003", "Cy Dorn", "GB" } });
            AddSheet(book, "Balances", new object[][] { new object[] { "AcctNo", "Balance" }, new object[] { "1003", 300.5 }, new object[] { "1001", 100.0 }, new object[] { "1009", 9.0 } });
            Directory.CreateDirectory(Path.GetDirectoryName(strFile));
            using (FileStream stream = File.Create(strFile))
            {
                book.Write(stream);
            }
            return strFile;
        }

        static void AddSheet(IWorkbook book, string strName, object[][] rows)
        {
            ISheet sheet = book.CreateSheet(strName);
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    if (rows[r][c] is double)
                        row.CreateCell(c).SetCellValue((double)rows[r][c]);
                    else
                        row.CreateCell(c).SetCellValue((string)rows[r][c]);
                }
            }
        }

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
            Rectangle rect = dg.GetCellDisplayRectangle(2, intRow, false);
            Point pt = dg.PointToScreen(new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
            TestUtil.Call(frm, "dgDBCol_DragDrop", dg, new DragEventArgs(new DataObject(strField), 0, pt.X, pt.Y, DragDropEffects.Copy, DragDropEffects.Copy));
        }

        static void SaveSheet(FrmFetchMapping frm, string strSheet, bool blnPrimary, string strColEnd, string strValEnd)
        {
            CheckedListBox chk = TestUtil.Field<CheckedListBox>(frm, "chkListSheet");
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
            strFolder = Path.Combine(Path.GetTempPath(), strTable);
            string strFile = MakeWorkbook(Path.Combine(strFolder, "accounts.xlsx"));
            using (FrmFetchMapping frm = Open<FrmFetchMapping>(intTblId))
            {
                Assert.Equal("Accounts of test " + intTblId, TestUtil.Field<Label>(frm, "lblTableDesc").Text);
                TestUtil.Field<TextBox>(frm, "txtExcelFilePath").Text = strFile;
                TestUtil.Call(frm, "fn_GetExcelSheetName");
                Assert.Equal(new[] { "Accounts", "Balances" }, TestUtil.Field<CheckedListBox>(frm, "chkListSheet").Items.Cast<object>().Select(o => o.ToString()).ToArray());

                SaveSheet(frm, "Accounts", true, "C1", "C4");
                string strSheet1 = TestUtil.Field<Label>(frm, "lblSheetId").Text;
                SaveSheet(frm, "Balances", false, "B1", "B4");
                string strSheet2 = TestUtil.Field<Label>(frm, "lblSheetId").Text;
                DataTable dtSheets = TestUtil.Query("SELECT SHEET_ID, SHEET_NAME, IS_PRIMARY, COL_END_INDX, VAL_END_INDX FROM TBL_QUERY_MASTER_TABLE WHERE TBL_ID = " + intTblId + " ORDER BY SHEET_ID");
                Assert.Equal(new[] { strSheet1 + " Accounts True C1 C4", strSheet2 + " Balances False B1 B4" }, dtSheets.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray());

                // The header cells of both sheets, each beside its Field; then three drops and Save.
                TestUtil.Call(frm, "btnFetchCol_Click", null, EventArgs.Empty);
                DataTable dtExcel = (DataTable)TestUtil.Field<DataGridView>(frm, "dgExcelCol").DataSource;
                Assert.Equal(new[] { "AcctNo " + strSheet1 + "F1", "Holder " + strSheet1 + "F2", "Country " + strSheet1 + "F3", "AcctNo " + strSheet2 + "F1", "Balance " + strSheet2 + "F2" },
                    dtExcel.Rows.Cast<DataRow>().Select(r => r["Name"] + " " + r["Field"]).ToArray());
                Drop(frm, 0, strSheet1 + "F1");
                Drop(frm, 1, strSheet1 + "F2");
                Drop(frm, 2, strSheet2 + "F2");
                Assert.Equal(new[] { "Mapping Saved Succesfully..!" }, TestUtil.Answering(() => TestUtil.Call(frm, "btnSaveMapping_Click", null, EventArgs.Empty)));
                DataTable dtMap = TestUtil.Query("SELECT COL_NAME, FILED_MAPP, COLUMN_INDEX FROM FETCH_MAPPING_DTL WHERE TBL_ID = " + intTblId + " ORDER BY COLUMN_INDEX");
                Assert.Equal(new[] { "ACCT_NO " + strSheet1 + "F1 1", "HOLDER " + strSheet1 + "F2 2", "BALANCE " + strSheet2 + "F2 3" }, dtMap.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray());

                // Fetched twice: the table holds the joined data rows once, without the header row.
                TestUtil.Answering(() => TestUtil.Call(frm, "btnFetchDB_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { "data Fetched Succesfully..!" }, TestUtil.Answering(() => TestUtil.Call(frm, "btnFetchDB_Click", null, EventArgs.Empty)));
                DataTable dtRows = TestUtil.Query("SELECT ACCT_NO, HOLDER, BALANCE FROM " + strTable + " ORDER BY ACCT_NO");
                Assert.Equal(new[] { "1001 Ann Lee 100.00", "1003 Cy Dorn 300.50" }, dtRows.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray());
            }
        }

        [Fact]
        public void SaveSheetWithEmptyFieldsShowsTheMessages()
        {
            using (FrmFetchMapping frm = Open<FrmFetchMapping>(intTblId))
            {
                TestUtil.Field<TextBox>(frm, "txtColEndInd").Text = "C1";
                List<string> lstText = TestUtil.Answering(() => TestUtil.Call(frm, "btnSaveSheet_Click", null, EventArgs.Empty));
                Assert.Equal(new[] { "Please Select Sheet.\nPlease Select Column Start Index.\nPlease Select Value start Index.\nPlease Select Value End Index.\n" }, lstText);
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
                Assert.Equal(new[] { "AcctNo " + strSheet + "F1", "Balance " + strSheet + "F2" }, dtExcel.Rows.Cast<DataRow>().Select(r => r["Name"] + " " + r["Field"]).ToArray());
                Drop(frm, 2, strSheet + "F2");
                Assert.Equal(new[] { "Mapping Saved Succesfully..!" }, TestUtil.Answering(() => TestUtil.Call(frm, "btnSaveMapping_Click", null, EventArgs.Empty)));
                Assert.Equal(new[] { "ACCT_NO  1", "HOLDER  2", "BALANCE " + strSheet + "F2 3" },
                    TestUtil.Query("SELECT COL_NAME, FILED_MAPP, COLUMN_INDEX FROM FETCH_MAPPING_DTL WHERE TBL_ID = " + intTblId + " ORDER BY COLUMN_INDEX").Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray());

                TestUtil.Call(frm, "btnClear_Click", null, EventArgs.Empty);
                Assert.Equal(3, TestUtil.Query("SELECT * FROM FETCH_MAPPING_DTL WHERE TBL_ID = " + intTblId + " AND FILED_MAPP IS NULL").Rows.Count);
                Assert.All(((DataTable)TestUtil.Field<DataGridView>(frm, "dgDBCol").DataSource).Rows.Cast<DataRow>(), r => Assert.True(r.IsNull("FILED_MAPP")));
            }
        }
    }
}
