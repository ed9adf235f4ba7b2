/*
 * Maps the columns of an Excel workbook's sheets onto the columns of a MySQL table chosen from
 * TBL_MASTERTABLES, then loads the sheet data into that table. Browsing reads the sheet names,
 * Next and Save read and store a sheet's ranges, and Fetch Column fills one grid with saved
 * sheets' headers and another with the table's mapping rows. Dragging a Field value into the
 * database grid sets a mapping, Save Mapping stores it, and Fetch into DB joins the sheets and
 * bulk loads them. Steps read the selected combo row and path box; sheet details precede Fetch
 * Column, mapping precedes Fetch into DB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Configuration;
using System.Text;
using System.Data;
using System.IO;
using System.Data.OleDb;
using System.Drawing;

using Excel = Microsoft.Office.Interop.Excel;

namespace FATCA_Return
{
    public partial class FrmFetchMapping : Form
    {
        /// <summary>
        /// Master list of target tables read from TBL_MASTERTABLES and bound to the table combo.
        /// The form reads its columns by position: 0 is the ID, 1 the table name used for delete
        /// and bulk load, 2 the description.
        /// </summary>
        DataTable dtTablesMaster = new DataTable();

        public FrmFetchMapping()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs SELECT * on TBL_MASTERTABLES and fills the shared dtTablesMaster field, not a local
        /// table. A second call would add rows to those already there; Load calls it once. Errors
        /// are rethrown to the caller.
        /// </summary>
        public void FillTableCombo()
        {
            try
            {
                MySqlConnection conn;
                string ConnStr = null;
                DataTable dt = new DataTable();
                StringBuilder strQry = new StringBuilder();
                ConnStr = ConfigurationManager.AppSettings["MySqlConnStr"];
                conn = new MySqlConnection(ConnStr);
                conn.Open();
                MySqlCommand dcmd = new MySqlCommand();
                dcmd = new MySqlCommand("SELECT * FROM TBL_MASTERTABLES;", conn);
                MySqlDataAdapter da = new MySqlDataAdapter(dcmd);
                da.Fill(dtTablesMaster);
                conn.Close();


            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

            }
        }

        /// <summary>
        /// Takes column 0 of the selected combo row as the ID and looks it up in dtTablesMaster
        /// with a filter such as "ID=4". The matching row's third column becomes the description
        /// label. The combo is bound to the same table, so a selected ID is found there.
        /// </summary>
        public void FillTableDescLabel()
        {
            try
            {
                string currid = ((System.Data.DataRowView)(cbTable.SelectedItem)).Row.ItemArray[0].ToString();
                System.Data.DataRow[] dr = dtTablesMaster.Select("ID=" + currid);
                lblTableDesc.Text = dr[0].ItemArray[2].ToString();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Calls Sp_Get_ReportingSrNo on a connection of its own and returns the result set as a
        /// new DataTable. The other get_Rep methods below follow this pattern, each with its own
        /// procedure.
        /// </summary>
        public DataTable get_RepSrNo()
        {
            DataTable dtt = new DataTable();
            try
            {
                //Connection
                DataTable dt = new DataTable();
                StringBuilder strQry = new StringBuilder();
                MySqlConnection conn = new MySqlConnection(ConfigurationManager.AppSettings["MySqlConnStr"]);
                conn.Open();

                MySqlCommand dcmd = new MySqlCommand();
                MySqlDataAdapter da = new MySqlDataAdapter(new MySqlCommand("CALL Sp_Get_ReportingSrNo();", conn));
                da.Fill(dtt);

                conn.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

            }

            return dtt;
        }


        /// <summary>
        /// Same pattern as get_RepSrNo, calling Sp_Get_ReportingSrNo_CRS.
        /// </summary>
        public DataTable get_RepSrNo_CRS()
        {
            DataTable dtt = new DataTable();
            try
            {
                //Connection
                DataTable dt = new DataTable();
                StringBuilder strQry = new StringBuilder();
                MySqlConnection conn = new MySqlConnection(ConfigurationManager.AppSettings["MySqlConnStr"]);
                conn.Open();

                MySqlCommand dcmd = new MySqlCommand();
                MySqlDataAdapter da = new MySqlDataAdapter(new MySqlCommand("CALL Sp_Get_ReportingSrNo_CRS();", conn));
                da.Fill(dtt);

                conn.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

            }

            return dtt;
        }

        /// <summary>
        /// Binds the master table to the combo, showing TABLE_NAME and using ID as the value. With
        /// no master rows the combo stays unbound, and every later step reads the selected row, so
        /// the form needs at least one master row to work.
        /// </summary>
        private void FrmFetchMapping_Load(object sender, EventArgs e)
        {
            
            FillTableCombo();
            if (dtTablesMaster.Rows.Count > 0)
            {
                cbTable.DataSource = dtTablesMaster;
                cbTable.ValueMember = "ID";
                cbTable.DisplayMember = "TABLE_NAME";
                
                // Shows the description of the row the combo selects once bound.
                FillTableDescLabel();
            }
            else
            {
                MessageBox.Show("No Data in TBL_MASTERTABLES");
            }
        }

        /// <summary>
        /// Keeps the description label in step with the table the user picks.
        /// </summary>
        private void cbTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                FillTableDescLabel();
                // The columns grid belongs to the table before; Fetch Column fills it again.
                dgDBCol.DataSource = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void btnBrowseExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // Offers .xlsx and .xlsm files; clearing FileName stops the dialog from opening
                // with an earlier name.
                openFileDialog1.Filter = "Excel Files(.xlsx)|*.xlsx| Excel Files(*.xlsm)|*.xlsm";
                openFileDialog1.FileName = "";
                Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    txtExcelFilePath.Text = openFileDialog1.FileName;
                    fn_GetExcelSheetName();
                }
                else
                {
                    // On cancel only the path is emptied; the sheet list keeps the names of the
                    // workbook read before.
                    txtExcelFilePath.Text = "";
                }

                Cursor.Current = System.Windows.Forms.Cursors.Default;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens the workbook at the path box through Excel interop and collects the worksheet
        /// names in workbook order. It then closes the workbooks and refills chkListSheet with each
        /// name unchecked. The array is sized from Worksheets.Count before the loop, so its slots
        /// match the enumerated sheets one for one.
        /// </summary>
        private void fn_GetExcelSheetName()
        {
            try
            {
                string strFile = txtExcelFilePath.Text.Trim();
                string strFileExtension = Path.GetExtension(strFile);

                Excel.Application excelApp = new Excel.ApplicationClass();
                // Type.Missing for each optional parameter keeps Excel's defaults for Open.
                Excel.Workbook objWorkBook = excelApp.Workbooks.Open(strFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                string[] sheetnames = new string[objWorkBook.Worksheets.Count];
                int i = 0;

                foreach (Excel.Worksheet sheet in objWorkBook.Worksheets)
                {
                    sheetnames[i] = sheet.Name;
                    i++;
                }

                excelApp.Workbooks.Close();

                chkListSheet.Items.Clear();
                CheckedListBox.ObjectCollection items = chkListSheet.Items;
                foreach (var s in sheetnames)
                {
                    items.Add(s, false);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Copies the checked sheet name into txtSheetName. With several checked, each overwrites
        /// the one before, so the last in list order wins; with none checked the box keeps its
        /// earlier text. Any saved detail for that sheet is then loaded.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (object itemChecked in chkListSheet.CheckedItems)
                {
                    txtSheetName.Text = itemChecked.ToString();
                }

                Fn_GetSheetDetailIfExist();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the TBL_QUERY_MASTER_TABLE row for the selected table ID and sheet name. When a
        /// row exists, its four range indexes and SHEET_ID fill the form, from the first row only.
        /// When none exists, the boxes keep what they held, which may be another sheet's values. Is
        /// Primary and the primary column are not set here.
        /// </summary>
        private void Fn_GetSheetDetailIfExist()
        {
            try
            {
                MySqlConnection conn;
                string ConnStr = null;
                DataTable dt = new DataTable();
                StringBuilder strQry = new StringBuilder();
                ConnStr = ConfigurationManager.AppSettings["MySqlConnStr"];
                conn = new MySqlConnection(ConnStr);
                conn.Open();
                MySqlCommand dcmd = new MySqlCommand();
                dcmd = new MySqlCommand("SELECT * FROM TBL_QUERY_MASTER_TABLE WHERE TBL_ID = @TBLID AND SHEET_NAME = @SHEETNAME", conn);
                dcmd.Parameters.AddWithValue("@TBLID", ((System.Data.DataRowView)(cbTable.SelectedItem)).Row.ItemArray[0]);
                dcmd.Parameters.AddWithValue("@SHEETNAME", txtSheetName.Text.Trim());
                MySqlDataAdapter da = new MySqlDataAdapter(dcmd);
                da.Fill(dt);
                conn.Close();

                if (dt.Rows.Count > 0)
                {
                   
                    txtColStartInd.Text = dt.Rows[0]["COL_STRT_INDX"].ToString();
                    txtColEndInd.Text = dt.Rows[0]["COL_END_INDX"].ToString();
                    txtValStartInd.Text = dt.Rows[0]["VAL_STRT_INDX"].ToString();
                    txtValEndInd.Text = dt.Rows[0]["VAL_END_INDX"].ToString();
                    lblSheetId.Text = dt.Rows[0]["SHEET_ID"].ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Validates, then calls Sp_SaveSheetDetail with the selected table ID, the sheet name and
        /// the five text boxes. Is Primary is sent as the string "True" or "False". The first
        /// returned cell becomes lblSheetId, so the procedure must return a row or Rows[0] throws.
        /// On failed validation only a message is shown and nothing is sent.
        /// </summary>
        private void fn_SaveSheetDetail()
        {
            try
            {
                DataTable dtt = new DataTable();

                string errMsg = fn_ValidateSaveSheetDetail();

                if (errMsg.Trim() != "")
                {
                    MessageBox.Show(errMsg);
                }
                else
                {
                    string sp_InsDtl = "Call Sp_SaveSheetDetail (@TBLID, @SHEETNAME, @ISPRIMARY, @COLSTRT, @COLEND, @VALSTRT, @VALEND, @PRIMCOL);";
                    string ConnStr = ConfigurationManager.AppSettings["MySqlConnStr"];

                    MySqlConnection conn = new MySqlConnection(ConnStr);
                    conn.Open();
                    MySqlCommand cmd = new MySqlCommand(sp_InsDtl, conn);
                    cmd.Parameters.AddWithValue("@TBLID", ((System.Data.DataRowView)(cbTable.SelectedItem)).Row.ItemArray[0]);
                    cmd.Parameters.AddWithValue("@SHEETNAME", txtSheetName.Text.Trim());
                    cmd.Parameters.AddWithValue("@ISPRIMARY", chkIsSheetPri.Checked.ToString());
                    cmd.Parameters.AddWithValue("@COLSTRT", txtColStartInd.Text.Trim());
                    cmd.Parameters.AddWithValue("@COLEND", txtColEndInd.Text.Trim());
                    cmd.Parameters.AddWithValue("@VALSTRT", txtValStartInd.Text.Trim());
                    cmd.Parameters.AddWithValue("@VALEND", txtValEndInd.Text.Trim());
                    cmd.Parameters.AddWithValue("@PRIMCOL", txtprimCol.Text.Trim());
                    MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                    da.Fill(dtt);
                    lblSheetId.Text = dtt.Rows[0][0].ToString();
                    conn.Close();
                    cmd.Dispose();
                    conn.Dispose();

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds one line for each required box left blank: the sheet name and the four indexes.
        /// An empty result means all are filled. Only blankness is tested, so "abc" passes as an
        /// index, and txtprimCol is not checked.
        /// </summary>
        private string fn_ValidateSaveSheetDetail()
        {
            try
            {
                StringBuilder strErrMsg = new StringBuilder();

                if (txtSheetName.Text.Trim() == "")
                {
                    strErrMsg.Append("Please Select Sheet.\n");
                }

                if (txtColStartInd.Text.Trim() == "")
                {
                    strErrMsg.Append("Please Select Column Start Index.\n");
                }

                if (txtColEndInd.Text.Trim() == "")
                {
                    strErrMsg.Append("Please Select Column End Index.\n");
                }

                if (txtValStartInd.Text.Trim() == "")
                {
                    strErrMsg.Append("Please Select Value start Index.\n");
                }

                if (txtValEndInd.Text.Trim() == "")
                {
                    strErrMsg.Append("Please Select Value End Index.\n");
                }

                return strErrMsg.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Saves the shown sheet detail; Next should run first so txtSheetName holds a sheet.
        /// </summary>
        private void btnSaveSheet_Click(object sender, EventArgs e)
        {
            fn_SaveSheetDetail();
        }

        /// <summary>
        /// Builds the Excel grid. For each sheet saved for the selected table, it reads the
        /// COL_STRT_INDX to COL_END_INDX range from the workbook through the ACE OLE DB provider
        /// and adds one row per column. With HDR=NO the provider names columns F1, F2 and so on,
        /// and the range's first row is read as data giving the header text. For sheet ID 7 and
        /// range A1:D1, the Fields run "7F1" to "7F4".
        /// </summary>
        private void Fn_BindExcelGrid()
        {
            try
            {
                DataTable dtfinal = new DataTable();
                DataTable dtTemp = new DataTable();
                DataTable dtNew = new DataTable();

                dtfinal.Columns.Add("Name");
                dtfinal.Columns.Add("Field");

                MySqlConnection conn;
                string ConnStr = System.Configuration.ConfigurationManager.AppSettings["MySqlConnStr"];
                DataTable dt = new DataTable();
                conn = new MySqlConnection(ConnStr);
                conn.Open();
                MySqlCommand dcmd = new MySqlCommand();
                dcmd = new MySqlCommand("SELECT * FROM TBL_QUERY_MASTER_TABLE WHERE TBL_ID = @TBLID ;", conn);
                dcmd.Parameters.AddWithValue("@TBLID", ((System.Data.DataRowView)(cbTable.SelectedItem)).Row.ItemArray[0]);
                MySqlDataAdapter da = new MySqlDataAdapter(dcmd);
                da.Fill(dtTemp);
                conn.Close();

                if (dtTemp.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtTemp.Rows)
                    {
                        string SheetName = dr["SHEET_NAME"].ToString();
                        string STRT_IND = dr["COL_STRT_INDX"].ToString();
                        string END_IND = dr["COL_END_INDX"].ToString();
                        string ID = dr["SHEET_ID"].ToString();

                        // For example "Select * FROM [Acct$A1:D1]": a "$" after the sheet name
                        // followed by a cell range addresses part of a worksheet.
                        string str = "Select * FROM [" + SheetName + "$" + STRT_IND + ":" + END_IND + "]";
                        // IMEX=1 makes the provider read mixed-type columns as text.
                        string conString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + txtExcelFilePath.Text.Trim() + ";Extended Properties=\"Excel 12.0 Xml;HDR=NO;IMEX=1\"";
                        OleDbConnection newCon = new OleDbConnection(conString);
                        using (newCon)
                        {
                            // Reset drops the previous sheet's columns and rows, so each sheet's
                            // names start again at F1.
                            dtNew.Reset();
                            OleDbCommand cmd = new OleDbCommand(str, newCon);
                            newCon.Open();
                            OleDbDataAdapter sda = new OleDbDataAdapter(cmd);
                            sda.Fill(dtNew);
                        }

                        foreach (DataColumn dc in dtNew.Columns)
                        {
                            // Row 0 holds the header text, so a range that returns no rows throws
                            // here.
                            string ExcelName = dtNew.Rows[0][dc.ColumnName].ToString();
                            string Index = dc.ColumnName;

                            DataRow dr1 = dtfinal.NewRow();

                            dr1["Name"] = ExcelName;
                            dr1["Field"] = ID + Index;

                            dtfinal.Rows.Add(dr1);
                        }
                    }
                }

                // With no saved sheets the grid is bound to the empty two-column table.
                dgExcelCol.DataSource = dtfinal;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Binds the database grid to the mapping rows of the selected table and gives it focus.
        /// </summary>
        private void Fn_BindDBGrid()
        {
            try
            {
                DataTable dt = getTableColumn(((System.Data.DataRowView)(cbTable.SelectedItem)).Row.ItemArray[0].ToString());
                dgDBCol.DataSource = dt;
                dgDBCol.Focus();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public DataTable getTableColumn(string StrTableID)
        {

            DataTable dtt = new DataTable();
            try
            {
                MySqlConnection conn;
                string ConnStr = null;
                DataTable dt = new DataTable();
                StringBuilder strQry = new StringBuilder();
                ConnStr = ConfigurationManager.AppSettings["MySqlConnStr"];
                conn = new MySqlConnection(ConnStr);
                conn.Open();
                MySqlCommand dcmd = new MySqlCommand();

                dcmd = new MySqlCommand("CALL SP_GET_MAPPING_DTL (@TBLID);", conn);
                dcmd.Parameters.AddWithValue("@TBLID", ((System.Data.DataRowView)(cbTable.SelectedItem)).Row.ItemArray[0]);
                MySqlDataAdapter da = new MySqlDataAdapter(dcmd);
                da.Fill(dtt);
                conn.Close();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

            }

            return dtt;
        }

        /// <summary>
        /// Same pattern as get_RepSrNo, calling Sp_Get_ReportingARSrNo.
        /// </summary>
        public DataTable get_RepARSrNo()
        {
            DataTable dtt = new DataTable();
            try
            {
                MySqlConnection conn;
                string ConnStr = null;
                DataTable dt = new DataTable();
                StringBuilder strQry = new StringBuilder();
                ConnStr = ConfigurationManager.AppSettings["MySqlConnStr"];
                conn = new MySqlConnection(ConnStr);
                conn.Open();
                MySqlCommand dcmd = new MySqlCommand();

                dcmd = new MySqlCommand("CALL Sp_Get_ReportingARSrNo();", conn);
                MySqlDataAdapter da = new MySqlDataAdapter(dcmd);
                da.Fill(dtt);
                conn.Close();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

            }

            return dtt;
        }

        /// <summary>
        /// Same pattern, calling Sp_Get_ReportingARSrNo_CRS.
        /// </summary>
        public DataTable get_RepARSrNo_CRS()
        {
            DataTable dtt = new DataTable();
            try
            {
                MySqlConnection conn;
                string ConnStr = null;
                DataTable dt = new DataTable();
                StringBuilder strQry = new StringBuilder();
                ConnStr = ConfigurationManager.AppSettings["MySqlConnStr"];
                conn = new MySqlConnection(ConnStr);
                conn.Open();
                MySqlCommand dcmd = new MySqlCommand();

                dcmd = new MySqlCommand("CALL Sp_Get_ReportingARSrNo_CRS();", conn);
                MySqlDataAdapter da = new MySqlDataAdapter(dcmd);
                da.Fill(dtt);
                conn.Close();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

            }

            return dtt;
        }

        /// <summary>
        /// Same pattern, calling Sp_Get_ReportingSOSrNo.
        /// </summary>
        public DataTable get_RepSoSrNo()
        {
            DataTable dtt = new DataTable();
            try
            {
                //Connection
                DataTable dt = new DataTable();
                StringBuilder strQry = new StringBuilder();
                MySqlConnection conn = new MySqlConnection(ConfigurationManager.AppSettings["MySqlConnStr"]);
                conn.Open();

                MySqlCommand dcmd = new MySqlCommand();
                MySqlDataAdapter da = new MySqlDataAdapter(new MySqlCommand("CALL Sp_Get_ReportingSOSrNo();", conn));
                da.Fill(dtt);

                conn.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

            }

            return dtt;
        }



        /// <summary>
        /// Same pattern, calling Sp_Get_ReportingSR_CTRLP.
        /// </summary>
        public DataTable get_RepCtrlNO()
        {
            DataTable dtt = new DataTable();
            try
            {
                //Connection
                DataTable dt = new DataTable();
                StringBuilder strQry = new StringBuilder();
                MySqlConnection conn = new MySqlConnection(ConfigurationManager.AppSettings["MySqlConnStr"]);
                conn.Open();

                MySqlCommand dcmd = new MySqlCommand();
                MySqlDataAdapter da = new MySqlDataAdapter(new MySqlCommand("CALL Sp_Get_ReportingSR_CTRLP();", conn));
                da.Fill(dtt);

                conn.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {

            }

            return dtt;
        }

        /// <summary>
        /// Both grids read the selected table. The Excel grid also needs the workbook path and at
        /// least one saved sheet detail.
        /// </summary>
        private void btnFetchCol_Click(object sender, EventArgs e)
        {
            Fn_BindExcelGrid();
            Fn_BindDBGrid();
        }
        /// <summary>
        /// Cell value captured on mouse down in dgExcelCol; it is the data handed to DoDragDrop.
        /// </summary>
        private object valueFromMouseDown;
        /// <summary>
        /// A drag starts only while the left button is held and the pointer has left the box set on
        /// mouse down, so a plain click does not start one. DoDragDrop returns only after the drop
        /// or cancel.
        /// </summary>
        private void dgExcelCol_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {

                if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    DragDropEffects effect = dgExcelCol.DoDragDrop(valueFromMouseDown, DragDropEffects.Copy); // dragging Cell VALUE ONLY 
                }
            }
        }

        /// <summary>
        /// Box centred on the mouse-down point; Rectangle.Empty means no drag may start.
        /// </summary>
        Rectangle dragBoxFromMouseDown;
        /// <summary>
        /// Hit-tests the press. A header or empty area gives -1 for the row or column, which clears
        /// the box.
        /// </summary>
        private void dgExcelCol_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo info = dgExcelCol.HitTest(e.X, e.Y);
            if ((info.RowIndex != -1 && info.ColumnIndex != -1))
            {
                valueFromMouseDown = dgExcelCol.Rows[info.RowIndex].Cells[info.ColumnIndex].Value;
                // Column 1 is Field: only its "7F3" style value is dragged into the mapping.
                if (valueFromMouseDown != null && info.ColumnIndex == 1)
                {
                    Size dragSize = SystemInformation.DragSize;
                    // If DragSize is 4 by 4 and the press is at (100, 50), the box spans (98, 48)
                    // to (102, 52).
                    dragBoxFromMouseDown = new Rectangle(new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
                }
                else
                    dragBoxFromMouseDown = Rectangle.Empty;

            }
            else
                dragBoxFromMouseDown = Rectangle.Empty;
        }

        /// <summary>
        /// Accepting Copy while over the grid lets any payload be dropped; DragDrop reads only a
        /// string.
        /// </summary>
        private void dgDBCol_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Converts the screen drop point to grid coordinates, hit-tests it and writes the dragged
        /// string into the cell under the pointer, whatever column that is. Drops on headers or
        /// empty space are ignored. A payload that is not a string writes null.
        /// </summary>
        private void dgDBCol_DragDrop(object sender, DragEventArgs e)
        {
            Point clientPoint = dgDBCol.PointToClient(new Point(e.X, e.Y));
            if (e.Effect == DragDropEffects.Copy)
            {
                String droppedValue = e.Data.GetData(typeof(String)) as String;
                DataGridView.HitTestInfo info = dgDBCol.HitTest(clientPoint.X, clientPoint.Y);
                if (info.ColumnIndex != -1 && info.RowIndex !=-1)
                dgDBCol[info.ColumnIndex, info.RowIndex].Value = droppedValue;
            }
        }

        /// <summary>
        /// Sets Copy on entry so the cursor shows a drop is allowed.
        /// </summary>
        private void dgDBCol_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void btnSaveMapping_Click(object sender, EventArgs e)
        {
            try
            {
                string ConnStr = ConfigurationManager.AppSettings["MySqlConnStr"];
                // The grid's source is null until Fetch Column runs for the selected table.
                if (dgDBCol.DataSource == null)
                {
                    MessageBox.Show("Please Fetch Column first.");
                    return;
                }
                // The delete and the inserts run in one transaction, so an error during the
                // inserts keeps the mapping saved before.
                string strQry = "DELETE FROM FETCH_MAPPING_DTL WHERE TBL_ID = @TBLID;";
                
                using (MySqlConnection conn = new MySqlConnection(ConnStr))
                {
                    conn.Open();
                    MySqlTransaction trans = conn.BeginTransaction();
                    MySqlCommand cmd = conn.CreateCommand();
                    cmd.CommandText = strQry;
                    cmd.Parameters.AddWithValue("@TBLID", ((System.Data.DataRowView)(cbTable.SelectedItem)).Row.ItemArray[0]);
                    cmd.ExecuteNonQuery();

                    // Rows come from the bound table, so values dropped into the grid are what
                    // gets inserted. TBL_ID is taken from each row, not from the combo.
                    DataTable dt = (DataTable)dgDBCol.DataSource;
                    dt.TableName = "FETCH_MAPPING_DTL";
                    strQry = "INSERT INTO FETCH_MAPPING_DTL (TBL_ID, COL_NAME, FILED_MAPP, COLUMN_INDEX) VALUES(@TBLID, @COLNAME, @FILEDMAPP, @COLUMNINDEX);";



                    foreach (DataRow oRow in dt.Rows)
                    {
                        // A new command per row starts with an empty parameter list, so one row's
                        // values do not carry into the next.
                        cmd = conn.CreateCommand();
                        cmd.CommandText = strQry;

                        cmd.Parameters.AddWithValue("@TBLID", oRow["TBL_ID"]);
                        cmd.Parameters.AddWithValue("@COLNAME", oRow["COL_NAME"]);
                        cmd.Parameters.AddWithValue("@FILEDMAPP", oRow["FILED_MAPP"]);
                        cmd.Parameters.AddWithValue("@COLUMNINDEX",oRow["COLUMN_INDEX"]);
                        cmd.ExecuteNonQuery();
                    }
                    trans.Commit();
                }
                MessageBox.Show("Mapping Saved Succesfully..!");

            }
            catch (Exception)
            {

                throw;
            }
            
        }

        /// <summary>
        /// The success message shows only when the whole load ran without an exception.
        /// </summary>
        private void btnFetchDB_Click(object sender, EventArgs e)
        {
            try
            {
                Fn_FetchDataIntoDB();
                
                MessageBox.Show("data Fetched Succesfully..!");
            }
            
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Builds one OLE DB query that joins the saved sheets of the selected table and selects
        /// the mapped columns. It writes the rows to a text file under RepositoryPath, empties the
        /// target table, bulk loads the file, then deletes it. Sheet ranges and mapping come from
        /// one batch of two SELECTs, filling ds.Tables[0] and ds.Tables[1].
        /// </summary>
        private void Fn_FetchDataIntoDB()
        {
            try
            {
                MySqlConnection conn;
                string ConnStr = null;
                DataTable dt = new DataTable();
                DataTable dtMapping = new DataTable();
                DataSet ds = new DataSet();
                string FromStr = "";
                string SelectStr = "";
                // Marks the sheet's place: 1 on the first row, which opens FROM, and 2 or 3 later,
                // which adds a join. It becomes 2 at the end of the first pass and 3 after any
                // join, so only the first sheet takes the I == 1 branches.
                int I = 1;
                ConnStr = ConfigurationManager.AppSettings["MySqlConnStr"];
                conn = new MySqlConnection(ConnStr);
                conn.Open();

                MySqlCommand dcmd = new MySqlCommand();                
                dcmd = new MySqlCommand("SELECT * FROM TBL_QUERY_MASTER_TABLE WHERE TBL_ID = @TBLID; SELECT * FROM FETCH_MAPPING_DTL WHERE TBL_ID = @TBLID;", conn);
                dcmd.Parameters.AddWithValue("@TBLID", ((System.Data.DataRowView)(cbTable.SelectedItem)).Row.ItemArray[0]);
                MySqlDataAdapter da = new MySqlDataAdapter(dcmd);
                da.Fill(ds);
                conn.Close();
                dt = ds.Tables[0];
                dtMapping = ds.Tables[1];

                // The COLUMN_INDEX sort fixes the order of the SELECT list and so of each line's
                // fields, which the bulk load fills into the table's columns in turn.
                // ToTable(true) drops rows equal in every column.
                dtMapping.DefaultView.Sort = "COLUMN_INDEX";
                dtMapping = dtMapping.DefaultView.ToTable(true);



                string SName = "";
                string PRIMARY_COL = "";

                foreach (DataRow dr in dt.Rows)
                {
                    // Built before SName changes, so it names the previous sheet with this row's
                    // PRIMARY_COL; the join uses it as the right side. On the first row SName is
                    // empty, giving "[$].", which no join uses.
                    PRIMARY_COL = "[" + SName + "$]."+ dr["PRIMARY_COL"].ToString();
                    SName = dr["SHEET_NAME"].ToString();
                    string SID = dr["SHEET_ID"].ToString();
                    string STRT_IND = dr["VAL_STRT_INDX"].ToString();
                    string END_IND = dr["VAL_END_INDX"].ToString();

                    if(I == 1)
                    {
                        // For the first sheet this is, e.g., "([Acct$A2:C9] AS [Acct$])", built
                        // from VAL_STRT_INDX and VAL_END_INDX.
                        FromStr = "([" + SName + "$" + STRT_IND + ":" + END_IND + "] AS [" + SName + "$])";
                    }

                    if (I >= 2)
                    {
                        
                        // With sheets "Acct" then "Hold", and "F1" as the second row's
                        // PRIMARY_COL, this gives " FROM (([Acct$A2:C9] AS [Acct$]) INNER JOIN
                        // [Hold$A2:B9] AS [Hold$] ON[Hold$].F1 = [Acct$].F1)": each sheet is read
                        // over its value range, so the header row is not loaded. Each further sheet
                        // wraps the joins before it in one more pair of brackets.
                        FromStr = "(" + FromStr + " INNER JOIN [" + SName + "$" + STRT_IND + ":" + END_IND + "] AS [" + SName + "$] ON" + "[" + SName + "$]." + dr["PRIMARY_COL"].ToString() + " = " + PRIMARY_COL +")" + "";
                        I = 3;
                    }

                    

                    foreach (DataRow oRow in dtMapping.Rows)
                    {
                        
                        // FILED_MAPP is the sheet ID, "F" and a column number, as Fn_BindExcelGrid
                        // builds it. "7F3" splits into "7" and "3", so it is added as
                        // "[SName$].F3" only while the loop is on sheet 7.
                        if (oRow["FILED_MAPP"].ToString().Split('F')[0] == SID)
                        {
                            string st = "[" + SName + "$]." + "F" + oRow["FILED_MAPP"].ToString().Split('F')[1] + ",";
                            SelectStr = SelectStr + st;
                         }
                    }

                    if(I==1)
                    {
                        I = 2;
                    }
                }

                
                // Drops the trailing comma. If no mapping row matched any sheet, SelectStr is
                // empty and Remove throws.
                SelectStr = SelectStr.Remove(SelectStr.Length - 1, 1);
                // For example " SELECT [Acct$].F1,[Hold$].F2 FROM (...)".
                SelectStr = " SELECT " + SelectStr + " FROM " + FromStr;
                string conString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + txtExcelFilePath.Text.Trim() + ";Extended Properties=\"Excel 12.0 Xml;HDR=NO;IMEX=1\"";
                
                using (OleDbConnection newCon = new OleDbConnection(conString))
                {
                    OleDbCommand cmd = new OleDbCommand(SelectStr, newCon);
                    newCon.Open();
                    OleDbDataAdapter sda = new OleDbDataAdapter(cmd);
                    DataTable dtt = new DataTable();
                    sda.Fill(dtt);
                    string strFileName = ((System.Data.DataRowView)(cbTable.SelectedItem)).Row.ItemArray[0].ToString() + ".txt";

                    // The name is the table ID, "_" and today's date as yyyy_MM_dd. A second run
                    // on the same day reuses it, so a file left there is deleted first.
                    string RepPath = System.Configuration.ConfigurationSettings.AppSettings["RepositoryPath"] + Path.DirectorySeparatorChar + ((System.Data.DataRowView)(cbTable.SelectedItem)).Row.ItemArray[0].ToString() + "_" + DateTime.Now.Date.ToString("yyyy_MM_dd") + ".txt";

                    if (File.Exists(RepPath))
                    {
                        File.Delete(RepPath);
                    }

                    using (StreamWriter sw = new StreamWriter(RepPath) { NewLine = "\r\n" })
                    {
                        foreach (DataRow row in dtt.Rows)
                        {
                            StringBuilder fileContent = new StringBuilder();
                            for (int colIndex = 0; colIndex < dtt.Columns.Count; colIndex++)
                            {
                                // Every trimmed value, the last included, is followed by ":;", the
                                // FieldTerminator the loader uses. Convert.ToString turns a null
                                // cell into empty text.
                                fileContent.Append((Convert.ToString(row[colIndex])).Trim() + ":;");
                            }
                            // WriteLine ends each line with NewLine, set to "\r\n" as
                            // LineTerminator expects.
                            sw.WriteLine(fileContent.ToString());
                        }
                    }
                        // Runs the spreadsheet query again on the open OLE DB connection. The
                        // reader stays open through the delete and the load.
                        using (var reader = cmd.ExecuteReader())
                    {
                        MySqlConnection connn;
                        ConnStr = ConfigurationManager.AppSettings["MySqlConnStr"];
                        connn = new MySqlConnection(ConnStr);
                        connn.Open();
                        // The settings match the file just written. Replace lets a line that
                        // collides on a unique key overwrite the existing row. NumberOfLinesToSkip
                        // 0 loads every line, since the file has no header. Timeout is 120
                        // seconds.
                        var bulkCopy = new MySqlBulkLoader(conn)
                        {
                            TableName = ((System.Data.DataRowView)(cbTable.SelectedItem)).Row.ItemArray[1].ToString(),
                            FieldTerminator = ":;",
                            LineTerminator = "\r\n",
                            FileName = RepPath,
                            NumberOfLinesToSkip = 0,
                            Timeout = 120,
                            ConflictOption = MySqlBulkLoaderConflictOption.Replace,
                        };

                        // The target table is emptied only once the spreadsheet is read and its
                        // file written. Column 1 of the selected row is the table name.
                        fn_DeleteDataFromTable(((System.Data.DataRowView)(cbTable.SelectedItem)).Row.ItemArray[1].ToString());
                        bulkCopy.Load();
                        reader.Close();
                        reader.Dispose();
                        connn.Close();
                        connn.Dispose();
                    }

                    newCon.Close();

                    GC.Collect();
                    

                    // Removes the file after the load. If an earlier step throws, the file stays
                    // until a later run for the same table and day deletes it.
                    if (File.Exists(RepPath))
                    {
                        File.Delete(RepPath);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes every row of the named table on a connection of its own, with a 6000-second
        /// command timeout. The name goes into the statement text as given; the caller passes
        /// column 1 of the selected master row.
        /// </summary>
        private void fn_DeleteDataFromTable(string StrTableName)
        {
            try
            {
                string ConnStr = ConfigurationManager.AppSettings["MySqlConnStr"];

                MySqlConnection conn = new MySqlConnection(ConnStr);

                conn.Open();
                MySqlCommand cmd = new MySqlCommand("DELETE FROM " + StrTableName, conn);
                cmd.CommandTimeout = 6000;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                conn.Close();
                conn.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Only the label text changes. The box's value is saved as ISPRIMARY and txtprimCol's as
        /// PRIMCOL, whichever label is shown.
        /// </summary>
        private void chkIsSheetPri_CheckedChanged(object sender, EventArgs e)
        {
            if (chkIsSheetPri.Checked == true)
            {
                lblprimCol.Text = "Primary Col";
            }
            else
            {
                lblprimCol.Text = "Reference Col";
            }
        }
    }
}
