/*
 * Lets a user browse the configured MySQL database's base tables and their columns in a tree,
 * build SQL in a text box by typing or by dragging node names, run it, and see the rows in a grid.
 * Saved queries live in XML_Query.xml, under the XmlQueryPath setting, as Row elements with
 * QueryId, QueryName and Query attributes. Load makes sure the file exists, fills the tree, binds
 * both combo boxes to the saved rows, and only then sets isFormLoadedAgain, which lets later name
 * selections load and run the chosen query. Save needs a successful Execute first, and the visible
 * panel decides whether it adds a new row or updates the selected one.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Xml.Linq;
using System.Configuration;
using System.IO;
using MySql.Data.MySqlClient;

namespace FATCA_Return
{
    public partial class FrmQueryBuilder : Form
    {
        #region Global Declarations
        /// <summary>
        /// Read once when the form is built; every query run and the table listing use this same
        /// string.
        /// </summary>
        String connectionString = ConfigurationManager.AppSettings["MySqlConnStr"];
        /// <summary>
        /// Scratch node reused while LoadDataBaseTableData builds the tree; it holds only the most
        /// recently built table node.
        /// </summary>
        private TreeNode TNtableName;
        private TreeNode TNColumns;
        String Table_Name;
        String Table_Columns;
        /// <summary>
        /// Set true when Execute fills the grid and false when Execute throws; btnSave_Click
        /// refuses to save while it is false. Loading a saved query through the name combo does not
        /// change it.
        /// </summary>
        bool IsqueryExecuted = false;
        /// <summary>
        /// Gate read by FunGetSelectedQueryResult; while false, selection changes in cbQueryName
        /// load and run nothing.
        /// </summary>
        bool isFormLoadedAgain = false;
        #endregion

        #region Form Events
        public FrmQueryBuilder()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs the trimmed editor text as-is and binds the rows to the grid. Any exception, a
        /// failed connection included, ends in the same syntax message.
        /// </summary>
        private void btnExecuteQuery_Click(object sender, EventArgs e)
        {
            if (tbQuery.Text.Trim() == string.Empty)
            {
                MessageBox.Show("Please Enter Query . . ", "Validation Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                try
                {
                    // Clears any duplicate-name notice left by txtQueryName_Leave before the run.
                    lblStatus.Text = string.Empty;
                    using (MySqlConnection con = new MySqlConnection(connectionString))
                    {
                        con.Open();
                        using (MySqlCommand cmd = new MySqlCommand(tbQuery.Text.Trim(), con))
                        {
                            cmd.CommandType = CommandType.Text;
                            MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                            System.Data.DataTable dt = new System.Data.DataTable();
                            // The whole result is read into memory and replaces whatever the grid
                            // showed before.
                            da.Fill(dt);
                            dgvQueryResult.DataSource = dt;
                            IsqueryExecuted = true;
                        }
                    }
                }
                catch (Exception)
                {
                    IsqueryExecuted = false;
                    MessageBox.Show("Please Check Query Syntax", "Validation Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally { }
            }
           
        }

        private void FrmQueryBuilder_Load(object sender, EventArgs e)
        {
            try
            {
                // The setting is joined to the file name with no separator added, so it must end
                // with its own directory separator. The file starts with an empty Document root so
                // later loads find a root element.
                if (!File.Exists(ConfigurationSettings.AppSettings["XmlQueryPath"] + "XML_Query.xml"))
                {
                    XDocument newdoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XElement("Document"));
                    newdoc.Save(ConfigurationSettings.AppSettings["XmlQueryPath"] + "XML_Query.xml");
                }
                LoadDataBaseTableData();
                FunPubSelectAllQueries();
                // An empty DataSet with no DataMember leaves the grid with no rows until a query
                // runs.
                dgvQueryResult.DataSource = new DataSet();
                tbQuery.Text = string.Empty;
                dgvQueryResult.DefaultCellStyle.Font = new Font("Verdana", 9.0f);
                // The form opens in add mode; the two panels sit at the same spot, and the Add and
                // Edit labels show one and hide the other.
                pnlAddQueries.Visible = true;
                pnlEditQueries.Visible = false;
                // This flag is set last on purpose. Binding the combo in
                // FunPubSelectAllQueries raises SelectedIndexChanged, and the flag keeps that
                // from loading and running a saved query during load. If load throws earlier,
                // selection never runs queries.
                isFormLoadedAgain = true;
            }
            catch (Exception ex)
            {                
                ClsLogger objLogErr = new ClsLogger();
                objLogErr.fnLogErrorInDB( ex.Message, "Query Builder - Form Load", ex);
                MessageBox.Show("Kindly Check The Error Log !", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { }
        }
        #endregion

        #region User Defined Functions
        /// <summary>
        /// SHOW FULL TABLES returns a name column called Tables_in_ plus the database name, with
        /// the WHERE keeping base tables only, so views are left out. For a database named sales
        /// the column read is Tables_in_sales. Backticks in names are doubled so they stay inside
        /// the quoted identifier. The connection is never opened here; each Fill opens and closes
        /// it itself. Nodes are appended without clearing the tree, so a second call would list
        /// every table again.
        /// </summary>
        private void LoadDataBaseTableData()
        {
            String s = ConfigurationManager.AppSettings["DataBaseName"];
            MySqlConnection con = new MySqlConnection(connectionString);
            MySqlCommand cmd = new MySqlCommand("Show full tables from `" + (s ?? string.Empty).Replace("`", "``") + "` WHERE table_type= 'BASE TABLE'", con);
            String TablesInDB = "Tables_in_" + s; //COLUMN NAME IS Tables_in_ FOLLOWED BY THE DATABASE NAME
            MySqlDataAdapter da = new MySqlDataAdapter(cmd);

            System.Data.DataTable DT = new System.Data.DataTable();
            da.Fill(DT);
            // Runs one SHOW COLUMNS query per table and reads each column name from its Field
            // column.
            for (int k = 0; k < DT.Rows.Count; k++)
            {
                Table_Name = DT.Rows[k][TablesInDB].ToString();
                TNtableName = new TreeNode(Table_Name);

                // For populating Table Columns
                cmd = new MySqlCommand("SHOW COLUMNS FROM `" + Table_Name.Replace("`", "``") + "`", con);
                da = new MySqlDataAdapter(cmd);
                System.Data.DataTable TableColumns = new System.Data.DataTable();
                da.Fill(TableColumns);
                for (int i = 0; i < TableColumns.Rows.Count; i++)
                {
                    Table_Columns = TableColumns.Rows[i]["Field"].ToString();
                    TNColumns = new TreeNode(Table_Columns);
                    TNtableName.Nodes.Add(TNColumns);
                }
                // Table nodes are added at the root, as siblings of the designer's TABLES node,
                // not as its children.
                tvDBTables.Nodes.Add(TNtableName);
            }
        }
        /// <summary>
        /// DataSet.ReadXml infers a table from the Row elements. Binding happens only when a table
        /// was inferred; otherwise the combos keep their earlier source. Both combos share one
        /// DataTable, so they move together over the same rows, and FunPubUpdateQuery reads the id
        /// from cbQueryId.
        /// </summary>
        private void FunPubSelectAllQueries()
        {
            DataSet dsQuery = new DataSet();
            dsQuery.ReadXml(ConfigurationSettings.AppSettings["XmlQueryPath"] + "XML_Query.xml");
            if (dsQuery.Tables.Count != 0)
            {
                cbQueryName.DataSource = dsQuery.Tables[0];
                cbQueryId.DataSource = dsQuery.Tables[0];
                cbQueryName.DisplayMember = "QueryName";
                cbQueryId.ValueMember = "QueryId";
            }
        }
        /// <summary>
        /// Loads the Query attribute of the first Row in document order, shows it and runs it. With
        /// no rows the command text is empty. It has no catch of its own, so failures go to its
        /// caller.
        /// </summary>
        private void FunGetQueryResult()
        {
            XDocument mydoc = XDocument.Load(ConfigurationSettings.AppSettings["XmlQueryPath"] + "XML_Query.xml");
            var GetQuery = mydoc.Descendants("Row");
            string result = "";
            if (GetQuery.Count() >= 1)
            {
                result = mydoc.Root.Descendants("Row").Select(xele => (string)xele.Attribute("Query")).First();
            }
            tbQuery.Text = result.Trim();
            using (MySqlConnection con = new MySqlConnection(connectionString))
            {
                con.Open();
                using (MySqlCommand cmd = new MySqlCommand(result.Trim(), con))
                {
                    cmd.CommandType = CommandType.Text;
                    MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                    System.Data.DataTable dt = new System.Data.DataTable();
                    da.Fill(dt);
                    dgvQueryResult.DataSource = dt;
                }
            }
        }
        /// <summary>
        /// Runs the saved query whose name matches the combo text, comparing exactly and with case,
        /// unlike the upper-cased check in FunPubIsQueryNameExists. With duplicate names the first
        /// row in the file wins. With no match it returns at once and leaves the editor and grid
        /// unchanged.
        /// </summary>
        private void FunGetSelectedQueryResult()
        {
            if (isFormLoadedAgain == true)
            {
                XDocument mydoc = XDocument.Load(ConfigurationSettings.AppSettings["XmlQueryPath"] + "XML_Query.xml");
                var GetQuery = mydoc.Descendants("Row").Where(xele => xele.Attribute("QueryName").Value == cbQueryName.Text.Trim());
                string result = "";
                if (GetQuery.Count() >= 1)
                {
                    result = mydoc.Root.Descendants("Row").Where(xele => xele.Attribute("QueryName").Value == cbQueryName.Text.Trim()).Select(xele => (string)xele.Attribute("Query")).First();
                }
                else
                {
                    return;
                }
                tbQuery.Text = result.Trim();
                // Only the database run is inside the try; a failure to load or read the XML goes
                // to the event that called this method.
                try
                {
                    using (MySqlConnection con = new MySqlConnection(connectionString))
                    {
                        con.Open();
                        using (MySqlCommand cmd = new MySqlCommand(result.Trim(), con))
                        {
                            cmd.CommandType = CommandType.Text;
                            MySqlDataAdapter da = new MySqlDataAdapter(cmd);
                            System.Data.DataTable dt = new System.Data.DataTable();
                            da.Fill(dt);
                            dgvQueryResult.DataSource = dt;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ClsLogger objLogErr = new ClsLogger();
                    objLogErr.fnLogErrorInDB(ex.Message, "Query Builder - Selected Query", ex);
                    MessageBox.Show("Kindly Check The Error Log !", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        //TreeView Drag & Drop
        private void tvDBTables_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Table nodes, column nodes and the TABLES root all drag their text in the same way.
            TreeNode treeNode = (TreeNode)e.Item;
            DoDragDrop(treeNode.Text, DragDropEffects.Copy);
        }
        //Textbox Drag & Drop
        private void tbQuery_DragEnter(object sender, DragEventArgs e)
        {
            // Anything other than a string leaves Effect at None, so the text box refuses the
            // drop.
            if (e.Data.GetDataPresent(typeof(string)))
                e.Effect = DragDropEffects.Copy;
        }
        //Textbox Drag & Drop
        private void tbQuery_DragDrop(object sender, DragEventArgs e)
        {
            // The name is appended at the end of the text, not at the caret, and no space is
            // added: dropping orders after "SELECT * FROM" gives "SELECT * FROMorders".
            tbQuery.Text = tbQuery.Text + (string)e.Data.GetData(typeof(string));
        }
        /// <summary>
        /// Checks run in order: an executed query, then in add mode a non-empty name not already
        /// used (ignoring case), then non-empty query text, then in edit mode a selected name. The
        /// flag only records that the last Execute did not fail; the text saved is whatever tbQuery
        /// holds now.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsqueryExecuted == true)
                {
                    if (pnlAddQueries.Visible == true)
                    {
                        if (txtQueryName.Text.Trim() == string.Empty)
                        {
                            MessageBox.Show("Please Enter Query Name . . ", "Validation Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        else
                        {
                            if (FunPubIsQueryNameExists(txtQueryName.Text.Trim()) == true)
                            {
                                MessageBox.Show("Same Query Name already exist", "Validation Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // In edit mode no name check runs, so any notice left from add mode is
                        // cleared.
                        lblStatus.Text = "";
                    }

                    if (tbQuery.Text.Trim() == string.Empty)
                    {
                        MessageBox.Show("Please Enter Query . . ", "Validation Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if (pnlEditQueries.Visible == true)
                    {
                        if (cbQueryName.Text.Trim() == string.Empty)
                        {
                            MessageBox.Show("Please Enter Query Name . . ", "Validation Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    if (pnlEditQueries.Visible == true)
                    {
                        FunPubUpdateQuery();
                        MessageBox.Show("Query Updated Successfully", "Updated", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    if (pnlAddQueries.Visible == true)
                    {
                        FunPubAddQuery();
                        // Rebinds the edit list so that it holds the new query. As at load, the flag
                        // keeps the rebinding from loading a saved query over the editor.
                        isFormLoadedAgain = false;
                        FunPubSelectAllQueries();
                        isFormLoadedAgain = true;
                        MessageBox.Show("Query Saved Successfully", "Saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show("Please Execute Query First. . ", "Validation Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                ClsLogger objLogErr = new ClsLogger();
                objLogErr.fnLogErrorInDB( ex.Message, "btnSave-Clicked", ex);
                MessageBox.Show("Kindly Check The Error Log !", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Re-creates the file if it has gone since load. maxId loads the file again on its own,
        /// before the new row is appended at the end of Document.
        /// </summary>
        public void FunPubAddQuery()
        {
            if (!File.Exists(ConfigurationSettings.AppSettings["XmlQueryPath"] + "XML_Query.xml"))
            {
                XDocument newdoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XElement("Document"));
                newdoc.Save(ConfigurationSettings.AppSettings["XmlQueryPath"] + "XML_Query.xml");
            }
            XDocument xmdoc = XDocument.Load(ConfigurationSettings.AppSettings["XmlQueryPath"] + "XML_Query.xml");
            XElement docElement = xmdoc.Element("Document");
            docElement.Add(new XElement("Row",
            new XAttribute("QueryId", maxId()),
            new XAttribute("QueryName", txtQueryName.Text.Trim()),
            new XAttribute("Query", tbQuery.Text.Trim())
            ));
            xmdoc.Save(ConfigurationSettings.AppSettings["XmlQueryPath"] + "XML_Query.xml");
        }
        public void FunPubUpdateQuery()
        {
            XDocument xmdoc = XDocument.Load(ConfigurationSettings.AppSettings["XmlQueryPath"] + "XML_Query.xml");
            // Single throws when no row, or more than one row, carries this id. The exception
            // reaches btnSave_Click, which logs it.
            XElement xelement = xmdoc.Descendants("Row").Single(XDoc => XDoc.Attribute("QueryId").Value == cbQueryId.Text);
            // cbQueryName is a drop-down list, so the name written back is the one already
            // selected; in practice this step keeps the row's name and the query text is what
            // changes.
            xelement.Attribute("QueryName").Value = cbQueryName.Text.Trim();
            xelement.Attribute("QueryId").Value = cbQueryId.Text.Trim();
            xelement.Attribute("Query").Value = tbQuery.Text.Trim();
            xmdoc.Save(ConfigurationSettings.AppSettings["XmlQueryPath"] + "XML_Query.xml");
        }
        /// <summary>
        /// Ids come from the largest stored id plus one, not from the row count: rows with ids 1, 2
        /// and 5 give 6. An empty file gives 1. A missing or non-numeric QueryId makes int.Parse
        /// throw.
        /// </summary>
        private int maxId()
        {
            XDocument xmlDoc = XDocument.Load(ConfigurationSettings.AppSettings["XmlQueryPath"] + "XML_Query.xml");
            int QueryId = xmlDoc.Descendants("Row").Count();
            if (QueryId == 0)
                return 1;
            else
            {
                QueryId = (from row in xmlDoc.Descendants("Row")
                           select int.Parse(row.Attribute("QueryId").Value)).Max();
                QueryId = QueryId + 1;
            }
            return QueryId;
        }
        public bool FunPubIsQueryNameExists(string StrQueryName)
        {
            XDocument xmlAdtDoc;
            int sameNameCount;
            xmlAdtDoc = XDocument.Load(ConfigurationSettings.AppSettings["XmlQueryPath"] + "XML_Query.xml");
            // Both sides are upper-cased, so Report and REPORT count as the same name.
            sameNameCount = xmlAdtDoc.Descendants("Row").Where(xele => xele.Attribute("QueryName").Value.ToUpper() == StrQueryName.ToUpper()).Count();
            if (sameNameCount > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Only shows a notice; it blocks nothing, and btnSave_Click repeats the check before
        /// adding.
        /// </summary>
        private void txtQueryName_Leave(object sender, EventArgs e)
        {
            if (FunPubIsQueryNameExists(txtQueryName.Text.Trim()) == true)
            {
                lblStatus.Text = "Same Query Name already exist";
            }
            else
            {
                lblStatus.Text = "";
            }
        }
        private void FrmQueryBuilder_Resize(object sender, EventArgs e)
        {
            // Centers the group box in the client area: a 1206 by 740 client with a 1006 by 640
            // box puts it at (100, 50). Anchor is then cleared so later resizes do not stretch it.
            this.GbQueryBuilder.Location = new System.Drawing.Point(this.ClientSize.Width / 2 - this.GbQueryBuilder.Size.Width / 2, this.ClientSize.Height / 2 - this.GbQueryBuilder.Size.Height / 2);
            this.GbQueryBuilder.Anchor = AnchorStyles.None;
        }

        private void cbQueryName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Does nothing during load or the rebinding in btnSave_Click, because the flag is
            // false then.
            FunGetSelectedQueryResult();
        }
        private void lblAddQuery_Click(object sender, EventArgs e)
        {
            if (pnlEditQueries.Visible == true)
            {
                pnlEditQueries.Visible = false;
            }
            pnlAddQueries.Visible = true;
        }
        private void lblEditQuery_Click(object sender, EventArgs e)
        {
            if (pnlAddQueries.Visible == true)
            {
                pnlAddQueries.Visible = false;
            }
            // Switching to edit mode first loads and runs the query for the current name, so the
            // editor holds it before the panel appears.
            FunGetSelectedQueryResult();
            pnlEditQueries.Visible = true;
        }
        #endregion

        /// <summary>
        /// Colour table for a tool strip renderer: a selected menu item gets a tan highlight with a
        /// gradient from transparent to tan.
        /// </summary>
        public class MyColors : ProfessionalColorTable
        {
            public override Color MenuItemSelected
            {
                get { return Color.Tan; }
            }

            public override Color MenuItemSelectedGradientBegin
            {
                get { return Color.Transparent; }
            }

            public override Color MenuItemSelectedGradientEnd
            {
                get { return Color.Tan; }
            }
        }
    }
}
