/*
 * Lets the user pick a return type, an XML file and an output folder, then renders the XML to an
 * .xlsx workbook on a background worker. Load fills the combo from ClsReturn records, and the
 * Browse handlers fill the path boxes. The render click copies the selection into fields and
 * starts bgwRender. DoWork checks the paths, reports progress and hands the file to a rendering
 * class chosen by return id; completion re-enables the button.
 */
using CommonClass;
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using NPOI.HSSF.UserModel;

namespace FATCA_Return
{
    public partial class FrmRendering : Form
    {
        /// <summary>
        /// Written on the UI thread and read by DoWork on the worker thread;
        /// fileNameWithoutExtension becomes the output workbook's name.
        /// </summary>
        string folderPath = string.Empty, fileNameWithoutExtension = string.Empty, strXmlFile = string.Empty, strOutputPath = string.Empty;
        /// <summary>
        /// Static, so it is shared by every instance of this form.
        /// </summary>
        private static string returnId = string.Empty;
        public FrmRendering()
        {
            InitializeComponent();
        }

        #region Button
        private void BtnXMLFile_Click(object sender, EventArgs e)
        {
            // The extension is checked again after the dialog because the "All Files" filter lets
            // any file be chosen.
            OFDXMLFile.Filter = "XML Files (.xml)|*.xml|All Files (*.*)|*.*";
            OFDXMLFile.FileName = string.Empty;
            DialogResult Result = OFDXMLFile.ShowDialog();
            if (Result == DialogResult.OK)
            {
                string file = OFDXMLFile.FileName;
                string ext = System.IO.Path.GetExtension(file);
                if (ext.ToLower() != ".xml")
                {
                    MessageBox.Show("Please select valid XML file !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    // Output defaults to the XML's own folder, and the folder dialog starts there;
                    // e.g. C:\in\r.xml gives folder C:\in and name r.
                    fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(file);
                    folderPath = System.IO.Path.GetDirectoryName(file);
                    txtXMLFile.Text = file;
                    FBDSelectFolder.SelectedPath = folderPath;
                    txtOutputPath.Text = folderPath;
                }
            }
        }
        private void btnOutputPath_Click(object sender, EventArgs e)
        {
            DialogResult Result = FBDSelectFolder.ShowDialog();
            if (Result == DialogResult.OK)
            {
                txtOutputPath.Text = FBDSelectFolder.SelectedPath;
            }
        }
        private void btnRendering_Click(object sender, EventArgs e)
        {
            // SelectedValue is the bound item's Value member, an int, so ToString gives text such
            // as "1001" for DoWork to compare.
            returnId = cbReturn.SelectedValue.ToString();
            // The worker reads the fields through these, and shows its boxes through Invoke, as
            // the controls belong to this thread.
            strXmlFile = txtXMLFile.Text; strOutputPath = txtOutputPath.Text;
            try
            {
                // Disabled first so a second click cannot call RunWorkerAsync while the worker is
                // busy, which throws InvalidOperationException.
                btnRendering.Enabled = false;
                bgwRender.RunWorkerAsync();
            }
            catch (Exception)
            {
                btnRendering.Enabled = true;
            }
        }
        #endregion

        private void FrmRendering_Resize(object sender, EventArgs e)
        {
            // Centres the group box; e.g. client width 798 and box width 535 give x = 399 - 267 =
            // 132.
            GbRender.Location = new Point(((ClientSize.Width / 2) - (GbRender.Size.Width / 2)), ((ClientSize.Height / 2) - (GbRender.Size.Height / 2)));
            GbRender.Anchor = AnchorStyles.None;
        }
        private void bgwRender_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // An early return here still raises RunWorkerCompleted, so the button comes back,
                // but the progress bar is left unchanged.
                if (strXmlFile.Trim() == "")
                {
                    Invoke(new Action(() => MessageBox.Show("Please Select XML File to Render", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error)));
                    return;
                }
                if (strOutputPath.Trim() == "")
                {
                    Invoke(new Action(() => MessageBox.Show("Please Select Output Path to Render", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error)));
                    return;
                }
                bgwRender.ReportProgress(2);

                // Any id other than 1001 or 1002 writes no workbook, yet progress still reaches
                // 100.
                if(returnId=="1001")
                {
                    ClsRenderingIRS obj = new ClsRenderingIRS();
                    // Target is folder + "\" + XML base name + ".xlsx", e.g. C:\in\r.xlsx.
                    obj.XmlToExcelRendering(strXmlFile, strOutputPath + "\\" + fileNameWithoutExtension + ".xlsx");
                }
                else if(returnId == "1002")
                {
                    ClsRenderingCRS obj = new ClsRenderingCRS();
                    obj.XmlToExcelRendering(strXmlFile, strOutputPath + "\\" + fileNameWithoutExtension + ".xlsx");
                }
               
                bgwRender.ReportProgress(100);
            }
            catch (Exception ex)
            {
                ClsLogger ObjLog = new ClsLogger();
                // Progress is set to 100 on failure too, before logging and showing the box.
                bgwRender.ReportProgress(100);
                ObjLog.fnLogErrorInDB(ex.Message.ToString(), "Rendering - Render Button Clicked", ex);
                Invoke(new Action(() => MessageBox.Show("Kindly Check The Error Log !", "System Error", MessageBoxButtons.OK, MessageBoxIcon.Error)));
                return;
            }
        }
        private void bgwRender_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Runs on the UI thread; the only values sent are 2 and 100, inside the bar's default
            // 0–100 range.
            progressBar1.Value = e.ProgressPercentage;
        }

        private void bgwRender_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs whether DoWork rendered, returned early or caught an exception.
            btnRendering.Enabled = true;
        }

        private void FrmRendering_Load(object sender, EventArgs e)
        {
            fnFillDropDown();
        }

        private void fnFillDropDown()
        {
            try
            {
                IEnumerable<ClsReturn> objList = new ClsReturn().FunPubSelectAll();
                // Each record's id and name are passed to ap; the combo reads item members named
                // Value and Text.
                List<ap<int, string>> _ListValues = objList.Select(oneData => new ap<int, string>(oneData.PropPubIntId, oneData.PropPubStrName)).ToList();

                // Members are set before DataSource so the binding uses them when the list is
                // attached.
                cbReturn.ValueMember = "Value";
                cbReturn.DisplayMember = "Text";
                cbReturn.DataSource = _ListValues;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


    }
}
