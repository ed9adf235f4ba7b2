/*
 * Lets the user pick a return from a list, name an output file and choose a folder, then runs the
 * matching XML generator on a BackgroundWorker. Load binds the combo box to id and name pairs
 * built from ClsReturn records. The Generate click checks the two text boxes, copies the choices
 * into the shared static fields, disables the button and starts the worker. DoWork reads ReturnID
 * to choose between two generators and hands them bgwGenerate for progress, which ProgressChanged
 * shows on the bar; RunWorkerCompleted turns the button back on.
 */
using CommonClass;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

namespace FATCA_Return
{
    public partial class FrmGenerateInstance : Form
    {
        /// <summary>
        /// Read by the generators and the schema validator while a return is generated.
        /// </summary>
        public static string ReturnID = string.Empty, ReturnName = string.Empty, strOuputFileName = string.Empty, StrOutputPathText = string.Empty;
        public FrmGenerateInstance()
        {
            InitializeComponent();
        }

        #region Button
        private void btnOutputPath_Click(object sender, EventArgs e)
        {
            DialogResult Result = FBDSelectFolder.ShowDialog();
            if (Result == DialogResult.OK)
            {
                txtOutputPath.Text = FBDSelectFolder.SelectedPath;
            }
        }
        private void btnGenerate_Click(object sender, EventArgs e)
        {
            if (txtOutputPath.Text.Trim() == "")
            {
                MessageBox.Show("Please Select Output Path to Generate", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (txtOutputFileName.Text.Trim() == "")
            {
                MessageBox.Show("Please Enter Output File Name to Generate", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // SelectedValue is the int id of the bound pair, turned to text because DoWork
            // compares ReturnID with "1001" and "1002"; these fields must be set before
            // RunWorkerAsync, since the worker thread reads them.
            ReturnID = cbReturn.SelectedValue.ToString();
            ReturnName = cbReturn.Text;
            strOuputFileName = txtOutputFileName.Text.Trim();
            StrOutputPathText = txtOutputPath.Text.Trim();
            try
            {
                // Disabled first so a second click cannot call RunWorkerAsync while the worker is
                // busy, which would throw; if starting fails, the catch turns the button back on.
                btnGenerate.Enabled = false;
                bgwGenerate.RunWorkerAsync();
            }
            catch (Exception)
            {
                btnGenerate.Enabled = true;
            }
        }
        #endregion

        private void FrmGenerateInstance_Resize(object sender, EventArgs e)
        {
            // Centres the group box with integer halves: a 798x424 client area and a 535x278 box
            // give (399-267, 212-139) = (132, 73).
            GbGenerate.Location = new Point(((ClientSize.Width / 2) - (GbGenerate.Size.Width / 2)), ((ClientSize.Height / 2) - (GbGenerate.Size.Height / 2)));
            GbGenerate.Anchor = AnchorStyles.None;
        }
        private void bgwGenerate_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // Moves the bar to 2% before the generator runs; the generator gets bgwGenerate,
                // through which it can report more.
                bgwGenerate.ReportProgress(2);
                // Any other ID generates nothing, and the worker completes with the bar left at 2.
                if (ReturnID == "1001")
                {
                    new ClsGenerateXml().FunPubGenerateXml("", StrOutputPathText, ReturnID, "", "", bgwGenerate);
                }
                else if (ReturnID == "1002")
                {
                    new ClsGenerateXML_CRS().FunPubGenerateXml("", StrOutputPathText, ReturnID, "", "", bgwGenerate);
                }
            }
            catch (Exception ex)
            {
                ClsLogger ObjLog = new ClsLogger();
                // Fills the bar so it does not stay part-way after a failure; the message box
                // below is shown from the worker thread.
                bgwGenerate.ReportProgress(100);
                ObjLog.fnLogErrorInDB(ex.Message.ToString(), "Generate Instance - Generate Button Clicked", ex);
                MessageBox.Show("Kindly Check The Error Log !", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void bgwGenerate_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The bar keeps its default 0 to 100 range, so a reported value outside it throws
            // here.
            progressBar1.Value = e.ProgressPercentage;
        }

        private void bgwGenerate_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs after a finished run and after a caught failure alike, so the button always
            // comes back.
            btnGenerate.Enabled = true;
        }

        private void FrmGenerateInstance_Load(object sender, EventArgs e)
        {
            IEnumerable<ClsReturn> objList = new ClsReturn().FunPubSelectAll();
            // Each ClsReturn becomes a pair of its id and name; the combo box reads the pair's
            // Value and Text properties, so SelectedValue later yields the id.
            List<ap<int, string>> _ListValues = objList.Select(oneData => new ap<int, string>(oneData.PropPubIntId, oneData.PropPubStrName)).ToList();

            cbReturn.ValueMember = "Value";
            cbReturn.DisplayMember = "Text";
            cbReturn.DataSource = _ListValues;
        }
    }
}
