/*
 * Lets the user map columns of a database table to columns of an Excel workbook and store that
 * mapping in MySQL. On load, the table list is read from TBL_MASTERTABLES into dtTablesMaster,
 * which backs both cbTable and the description label. Fetch Column reads the sheet ranges listed
 * for the selected table, fills dgExcelCol with one Name/Field row per spreadsheet column, and
 * fills dgDBCol from SP_GET_MAPPING_DTL. Dragging a Field cell onto a dgDBCol row writes that
 * value into the row, and Save Mapping replaces the table's FETCH_MAPPING_DTL rows with the grid's
 * rows. Changing the table empties both grids, so Fetch Column must run again before saving.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Xml;
using System.Configuration;
using System.Data.OleDb;

namespace FATCA_Return
{
    public partial class FrmMappingDyanamic : Form
    {
        public FrmMappingDyanamic()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Filled at load and kept for the form's life; cbTable and FillTableDescLabel both read
        /// from it, so it must be filled before the combo is bound.
        /// </summary>
        DataTable dtTablesMaster = new DataTable();
        private void FrmMappingDyanamic_Load(object sender, EventArgs e)
        {
            FillTableCombo();
            // With no master rows the combo stays unbound and only a message is shown.
            if(dtTablesMaster.Rows.Count > 0)
            {
                cbTable.DataSource = dtTablesMaster;
                // Users see TABLE_NAME; the handlers take the ID from the first column of the
                // selected row rather than from SelectedValue.
                cbTable.ValueMember = "ID";
                cbTable.DisplayMember = "TABLE_NAME";
                FillTableDescLabel();
            }
            else
            {
                MessageBox.Show("No Data in TBL_MASTERTABLES");
            }
        }

        public void FillTableDescLabel()
        {
            try
            {
                string tblID = ((DataRowView)cbTable.SelectedItem).Row.ItemArray[0].ToString();
                // Builds a filter such as "ID=5" for an ID of 5; the text is placed unquoted, so
                // it compares as a number when the ID column is numeric.
                DataRow[] rowMstTables = dtTablesMaster.Select("ID=" + tblID);
                // The third column of the matching master row is shown as the description; an ID
                // with no match leaves the array empty and indexing it throws.
                lblTableDesc.Text = rowMstTables[0].ItemArray[2].ToString();
            }
            catch(Exception)
            {
                throw;
            }
        }
        private void FillTableCombo()
        {
            try
            {
                string strSQLTBLMasterTables = null;
                strSQLTBLMasterTables = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection conSQLTBLMasterTables;
                conSQLTBLMasterTables = new MySqlConnection(strSQLTBLMasterTables);
                conSQLTBLMasterTables.Open();
                MySqlCommand cmdSQLExecuteMasterTables = new MySqlCommand();
                // Every column and row of the master table is loaded; the columns used elsewhere
                // are ID, TABLE_NAME and the one at index 2.
                cmdSQLExecuteMasterTables = new MySqlCommand("SELECT * FROM TBL_MASTERTABLES;", conSQLTBLMasterTables);
                MySqlDataAdapter DA = new MySqlDataAdapter(cmdSQLExecuteMasterTables);
                // Fill appends to dtTablesMaster, so the form relies on this running once, at
                // load.
                DA.Fill(dtTablesMaster);
                conSQLTBLMasterTables.Close();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds a two-column table for dgExcelCol: Name holds each spreadsheet column's header
        /// text, and Field holds a key made from the sheet ID and the column name.
        /// TBL_QUERY_MASTER_TABLE gives one row per sheet range, and the columns of every range for
        /// the selected table end up in the same grid.
        /// </summary>
        private void Fn_BindExcelGrid()
        {
            try
            {
                DataTable dtB = new DataTable();
                // dt is reused for every sheet range; Reset at the start of each pass drops the
                // previous range's columns and rows so they don't mix.
                DataTable dt = new DataTable();
                dtB.Columns.Add("Name");
                dtB.Columns.Add("Field");
                string constr = ConfigurationManager.AppSettings["MySqlConnStr"];
                DataTable dtExcelFile = new DataTable();
                MySqlConnection conSQLExcelDetails;
                conSQLExcelDetails = new MySqlConnection(constr);
                conSQLExcelDetails.Open();
                MySqlCommand cmdSQLExcelDetails = new MySqlCommand();
                cmdSQLExcelDetails = new MySqlCommand("SELECT * FROM TBL_QUERY_MASTER_TABLE WHERE TBL_ID = @TBLID ;", conSQLExcelDetails);
                cmdSQLExcelDetails.Parameters.AddWithValue("@TBLID", ((DataRowView)cbTable.SelectedItem).Row.ItemArray[0].ToString());
                MySqlDataAdapter DA = new MySqlDataAdapter(cmdSQLExcelDetails);
                DA.Fill(dtExcelFile);
                conSQLExcelDetails.Close();
                if (dtExcelFile.Rows.Count > 0)
                {
                    foreach (DataRow itemrow in dtExcelFile.Rows)
                    {
                        string strSheetName = itemrow["SHEET_NAME"].ToString();
                        string strColStart = itemrow["COL_STRT_INDX"].ToString();
                        string strColEnd = itemrow["COL_END_INDX"].ToString();
                        string strSheetID = itemrow["SHEET_ID"].ToString();
                        // For SHEET_NAME "Data", COL_STRT_INDX "A1" and COL_END_INDX "D100" this
                        // gives Select * FROM [Data$A1:D100], an Excel range read through OLE DB.
                        string sqlxls = "Select * FROM [" + strSheetName + "$" + strColStart + ":" + strColEnd + "]";
                        // Every range is read from the same ExcelMapped.xlsx under the configured
                        // folder; HDR=NO keeps the first row as data so it can serve as header
                        // text below, and IMEX=1 reads mixed columns as text.
                        string connectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + ConfigurationManager.AppSettings["ExcelPath"] + "\\ExcelMapped.xlsx;Extended Properties=\"Excel 12.0 Xml;HDR=NO;IMEX=1\"";
                        using (OleDbConnection conxls = new OleDbConnection(connectionString))
                        {
                            dt.Reset();
                            OleDbCommand cmdxls = new OleDbCommand(sqlxls, conxls);
                            conxls.Open();
                            OleDbDataAdapter Da = new OleDbDataAdapter(cmdxls);
                            Da.Fill(dt);
                        }
                        foreach (DataColumn column in dt.Columns)
                        {
                            // With HDR=NO the provider names columns F1, F2 and so on, and the
                            // first data row carries the sheet's own header; a range with no rows
                            // makes Rows[0] throw.
                            string strColHeader = dt.Rows[0][column.ColumnName].ToString();
                            string strColName = column.ColumnName;
                            DataRow toinsert = dtB.NewRow();
                            toinsert["Name"] = strColHeader;
                            // Sheet ID and provider column name are joined with no separator, so
                            // SHEET_ID "2" and column "F3" give "2F3"; this string is what gets
                            // dragged onto dgDBCol.
                            toinsert["Field"] = (strSheetID + strColName);
                            dtB.Rows.Add(toinsert);
                        }
                    }
                }
                // With no query rows the grid gets the empty Name/Field table.
                dgExcelCol.DataSource = dtB;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void Fn_BindDBGrid()
        {
            try
            {
                // The grid binds the returned DataTable directly, so drops edit that table and
                // Save Mapping reads it back from DataSource.
                DataTable dt = getTableColumn(((DataRowView)cbTable.SelectedItem).Row.ItemArray[0].ToString());
                dgDBCol.DataSource = dt;
                dgDBCol.Focus();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs SP_GET_MAPPING_DTL and returns its result set as a new DataTable; the procedure
        /// receives the ID of the row selected in cbTable.
        /// </summary>
        public DataTable getTableColumn(string StrTableID)
        {

            DataTable dtbl = new DataTable();
            try
            {
                string strSQLTBLMasterTables = null;
                strSQLTBLMasterTables = ConfigurationManager.AppSettings["MySqlConnStr"];
                MySqlConnection conSQLTBLMasterTables;
                conSQLTBLMasterTables = new MySqlConnection(strSQLTBLMasterTables);
                conSQLTBLMasterTables.Open();
                MySqlCommand cmdSQLExecuteMasterTables = new MySqlCommand();
                cmdSQLExecuteMasterTables = new MySqlCommand("CALL SP_GET_MAPPING_DTL (@TBLID);", conSQLTBLMasterTables);
                cmdSQLExecuteMasterTables.Parameters.AddWithValue("@TBLID", ((DataRowView)cbTable.SelectedItem).Row.ItemArray[0].ToString());
                MySqlDataAdapter DA = new MySqlDataAdapter(cmdSQLExecuteMasterTables);
                DA.Fill(dtbl);
                conSQLTBLMasterTables.Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtbl;
        }

        private void btnFetchCol_Click(object sender, EventArgs e)
        {
            // Both grids read the current cbTable selection, so after this click they describe the
            // same table.
            Fn_BindExcelGrid();
            Fn_BindDBGrid();
        }

        private void btnSaveMapping_Click(object sender, EventArgs e)
        {
            try
            {
                string strConn = ConfigurationManager.AppSettings["MySqlConnStr"];
                string strQuery;
                // After a table change the grid's source is null until Fetch Column runs again.
                if (dgDBCol.DataSource == null)
                {
                    MessageBox.Show("Please Fetch Column first.");
                    return;
                }
                // Existing rows for the table are deleted first, so saving again replaces the
                // mapping instead of adding to it. The delete and the inserts run in one
                // transaction, so a failed insert keeps the mapping saved before.
                strQuery = "DELETE FROM FETCH_MAPPING_DTL WHERE TBL_ID = @TBLID;";
                using (MySqlConnection cnn = new MySqlConnection(strConn))
                {
                    cnn.Open();
                    MySqlTransaction trans = cnn.BeginTransaction();
                    MySqlCommand cmd = cnn.CreateCommand();
                    cmd.CommandText = strQuery;
                    cmd.Parameters.AddWithValue("@TBLID", ((DataRowView)cbTable.SelectedItem).Row.ItemArray[0].ToString());
                    cmd.ExecuteNonQuery();
                    // This is the grid's bound table, including edits made by drops.
                    DataTable dtFinal = (DataTable)dgDBCol.DataSource;
                    dtFinal.TableName = "FETCH_MAPPING_DTL";
                    strQuery = "INSERT INTO FETCH_MAPPING_DTL (TBL_ID, COL_NAME, FILED_MAPP, COLUMN_INDEX) VALUES(@TBLID, @COLNAME, @FILEDMAPP, @COLUMNINDEX);";
                    // Each grid row becomes one insert with its values as they stand after drops,
                    // so rows without a drop are saved with the FILED_MAPP value the procedure
                    // returned.
                    foreach (DataRow row in dtFinal.Rows)
                    {
                        cmd = cnn.CreateCommand();
                        cmd.CommandText = strQuery;
                        cmd.Parameters.AddWithValue("@TBLID", row["TBL_ID"]);
                        cmd.Parameters.AddWithValue("@COLNAME", row["COL_NAME"]);
                        cmd.Parameters.AddWithValue("@FILEDMAPP", row["FILED_MAPP"]);
                        cmd.Parameters.AddWithValue("@COLUMNINDEX", row["COLUMN_INDEX"]);
                        cmd.ExecuteNonQuery();
                    }
                    trans.Commit();
                }
                MessageBox.Show("Mapping Saved Succesfully..!");
            }
            catch(Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The description updates at once, but both grids are emptied so columns from the previous
        /// table cannot be saved under the new selection.
        /// </summary>
        private void cbTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillTableDescLabel();
            dgDBCol.DataSource = null;
            dgExcelCol.DataSource = null;
        }

        /// <summary>
        /// Drag threshold box around the last Field-cell press, centred on the press point, or
        /// Rectangle.Empty when no drag should start; MouseMove starts a drag once the pointer
        /// leaves it.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        /// <summary>
        /// Cell value captured at mouse down and used as the drag payload.
        /// </summary>
        private object valueFromMouseDown;

        private void dgExcelCol_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a left-button move outside the recorded box starts a copy drag of
            // valueFromMouseDown.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                if (dragBoxFromMouseDown != Rectangle.Empty &&
                    !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    DragDropEffects dropEffect = dgExcelCol.DoDragDrop(
                    valueFromMouseDown, DragDropEffects.Copy);
                }
            }

        }

        private void dgExcelCol_MouseDown(object sender, MouseEventArgs e)
        {
            // HitTest returns -1 for the row or column when the press lands on headers or empty
            // space, and that case clears the drag box below.
            DataGridView.HitTestInfo hitTestInfo = dgExcelCol.HitTest(e.X, e.Y);
            if (hitTestInfo.RowIndex != -1 && hitTestInfo.ColumnIndex != -1)
            {
                valueFromMouseDown = dgExcelCol
                    .Rows[hitTestInfo.RowIndex].Cells[hitTestInfo.ColumnIndex].Value;
                if (valueFromMouseDown != null)
                {
                    Size dragSize = SystemInformation.DragSize;

                    int colIndex = hitTestInfo.ColumnIndex;
                    // Column 1 is Field in the Excel grid's Name/Field table; only those values
                    // are dragged, and the drag starts at once on the press.
                    if (colIndex == 1)
                    {
                        DragDropEffects dropEffect = dgExcelCol.DoDragDrop(
                    valueFromMouseDown, DragDropEffects.Copy);
                    }
                    // DoDragDrop blocks until the drop ends, so this box is recorded only after a
                    // completed drag; a Name cell clears it, so MouseMove drags no Name.
                    dragBoxFromMouseDown = colIndex != 1 ? Rectangle.Empty : new Rectangle(new Point(e.X - (dragSize.Width / 2),
                                   e.Y - (dragSize.Height / 2)), dragSize);


                }
                else
                    dragBoxFromMouseDown = Rectangle.Empty;
            }
            else
                dragBoxFromMouseDown = Rectangle.Empty;
        }

        private void dgDBCol_DragOver(object sender, DragEventArgs e)
        {
            // Accepting Copy here and in DragEnter lets any drag be dropped; DragDrop then checks
            // for a string payload.
            e.Effect = DragDropEffects.Copy;
        }

        private void dgDBCol_DragDrop(object sender, DragEventArgs e)
        {
            // e.X and e.Y are screen coordinates, so they must be converted to grid coordinates
            // before HitTest.
            Point clientPoint = dgDBCol.PointToClient(new Point(e.X, e.Y));
            if (e.Data.GetDataPresent(typeof(string)))
            {
                int rowIndex = dgDBCol.HitTest(clientPoint.X, clientPoint.Y).RowIndex;
                // A drop on the header or below the last row gives -1 and is ignored.
                if (rowIndex >= 0)
                {
                    // The dropped Field string, such as "2F3", replaces the third cell of that row
                    // in the bound table; nothing reaches the database until Save Mapping.
                    dgDBCol.Rows[rowIndex].Cells[2].Value = (string)e.Data.GetData(typeof(string));
                }
            }
        }

        private void dgDBCol_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Clears the stored mapping values for the selected table without deleting its rows, then
        /// reloads dgDBCol from the procedure so the grid shows the cleared values; the Excel grid
        /// is left as it is.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            string strConn = ConfigurationManager.AppSettings["MySqlConnStr"];
            string strQuery;
            strQuery = "UPDATE FETCH_MAPPING_DTL SET FILED_MAPP =null WHERE TBL_ID = @TBLID;";
            using (MySqlConnection cnn = new MySqlConnection(strConn))
            {
                cnn.Open();
                MySqlCommand cmd = cnn.CreateCommand();
                cmd.CommandText = strQuery;
                cmd.Parameters.AddWithValue("@TBLID", ((DataRowView)cbTable.SelectedItem).Row.ItemArray[0].ToString());
                cmd.ExecuteNonQuery();
            }
            Fn_BindDBGrid();
        }
    }
}
