namespace FATCA_Return
{
    partial class FrmRendering
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRendering));
            this.FBDSelectFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.OFDXMLFile = new System.Windows.Forms.OpenFileDialog();
            this.txtXMLFile = new System.Windows.Forms.TextBox();
            this.txtOutputPath = new System.Windows.Forms.TextBox();
            this.btnOutputPath = new System.Windows.Forms.Button();
            this.btnRendering = new System.Windows.Forms.Button();
            this.GbRender = new System.Windows.Forms.GroupBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.pnlRendering = new System.Windows.Forms.Panel();
            this.cbReturn = new System.Windows.Forms.ComboBox();
            this.lblIndicator = new System.Windows.Forms.Label();
            this.lblReturnName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.BtnXMLFile = new System.Windows.Forms.Button();
            this.lblOutputPath = new System.Windows.Forms.Label();
            this.lblXmlFile = new System.Windows.Forms.Label();
            this.bgwRender = new System.ComponentModel.BackgroundWorker();
            this.GbRender.SuspendLayout();
            this.pnlRendering.SuspendLayout();
            this.SuspendLayout();
            // 
            // OFDXMLFile
            // 
            this.OFDXMLFile.FileName = "openFileDialog1";
            // 
            // txtXMLFile
            // 
            this.txtXMLFile.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtXMLFile.Location = new System.Drawing.Point(143, 44);
            this.txtXMLFile.Name = "txtXMLFile";
            this.txtXMLFile.ReadOnly = true;
            this.txtXMLFile.Size = new System.Drawing.Size(244, 21);
            this.txtXMLFile.TabIndex = 1;
            // 
            // txtOutputPath
            // 
            this.txtOutputPath.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOutputPath.Location = new System.Drawing.Point(143, 80);
            this.txtOutputPath.Name = "txtOutputPath";
            this.txtOutputPath.ReadOnly = true;
            this.txtOutputPath.Size = new System.Drawing.Size(246, 21);
            this.txtOutputPath.TabIndex = 3;
            // 
            // btnOutputPath
            // 
            this.btnOutputPath.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOutputPath.BackgroundImage")));
            this.btnOutputPath.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOutputPath.FlatAppearance.BorderColor = System.Drawing.Color.GhostWhite;
            this.btnOutputPath.FlatAppearance.BorderSize = 2;
            this.btnOutputPath.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOutputPath.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOutputPath.ForeColor = System.Drawing.Color.White;
            this.btnOutputPath.Location = new System.Drawing.Point(405, 78);
            this.btnOutputPath.Name = "btnOutputPath";
            this.btnOutputPath.Size = new System.Drawing.Size(92, 29);
            this.btnOutputPath.TabIndex = 4;
            this.btnOutputPath.Text = "Browse";
            this.btnOutputPath.UseVisualStyleBackColor = true;
            this.btnOutputPath.Click += new System.EventHandler(this.btnOutputPath_Click);
            // 
            // btnRendering
            // 
            this.btnRendering.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRendering.BackgroundImage")));
            this.btnRendering.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRendering.FlatAppearance.BorderColor = System.Drawing.Color.GhostWhite;
            this.btnRendering.FlatAppearance.BorderSize = 2;
            this.btnRendering.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRendering.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRendering.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnRendering.Location = new System.Drawing.Point(216, 127);
            this.btnRendering.Name = "btnRendering";
            this.btnRendering.Size = new System.Drawing.Size(92, 29);
            this.btnRendering.TabIndex = 5;
            this.btnRendering.Text = "Render It";
            this.btnRendering.UseVisualStyleBackColor = true;
            this.btnRendering.Click += new System.EventHandler(this.btnRendering_Click);
            // 
            // GbRender
            // 
            this.GbRender.BackColor = System.Drawing.Color.Transparent;
            this.GbRender.Controls.Add(this.progressBar1);
            this.GbRender.Controls.Add(this.pnlRendering);
            this.GbRender.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbRender.ForeColor = System.Drawing.Color.MidnightBlue;
            this.GbRender.Location = new System.Drawing.Point(135, 58);
            this.GbRender.Name = "GbRender";
            this.GbRender.Size = new System.Drawing.Size(535, 278);
            this.GbRender.TabIndex = 7;
            this.GbRender.TabStop = false;
            this.GbRender.Text = "Rendering";
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(3, 252);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(529, 23);
            this.progressBar1.TabIndex = 8;
            // 
            // pnlRendering
            // 
            this.pnlRendering.Controls.Add(this.cbReturn);
            this.pnlRendering.Controls.Add(this.lblIndicator);
            this.pnlRendering.Controls.Add(this.lblReturnName);
            this.pnlRendering.Controls.Add(this.label1);
            this.pnlRendering.Controls.Add(this.label7);
            this.pnlRendering.Controls.Add(this.BtnXMLFile);
            this.pnlRendering.Controls.Add(this.lblOutputPath);
            this.pnlRendering.Controls.Add(this.btnRendering);
            this.pnlRendering.Controls.Add(this.lblXmlFile);
            this.pnlRendering.Controls.Add(this.btnOutputPath);
            this.pnlRendering.Controls.Add(this.txtOutputPath);
            this.pnlRendering.Controls.Add(this.txtXMLFile);
            this.pnlRendering.Location = new System.Drawing.Point(5, 54);
            this.pnlRendering.Name = "pnlRendering";
            this.pnlRendering.Size = new System.Drawing.Size(523, 190);
            this.pnlRendering.TabIndex = 8;
            // 
            // cbReturn
            // 
            this.cbReturn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReturn.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbReturn.FormattingEnabled = true;
            this.cbReturn.Location = new System.Drawing.Point(143, 10);
            this.cbReturn.Name = "cbReturn";
            this.cbReturn.Size = new System.Drawing.Size(244, 22);
            this.cbReturn.TabIndex = 115;
            // 
            // lblIndicator
            // 
            this.lblIndicator.AutoSize = true;
            this.lblIndicator.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIndicator.ForeColor = System.Drawing.Color.Red;
            this.lblIndicator.Location = new System.Drawing.Point(124, 11);
            this.lblIndicator.Name = "lblIndicator";
            this.lblIndicator.Size = new System.Drawing.Size(14, 13);
            this.lblIndicator.TabIndex = 114;
            this.lblIndicator.Text = "*";
            // 
            // lblReturnName
            // 
            this.lblReturnName.AutoSize = true;
            this.lblReturnName.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReturnName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblReturnName.Location = new System.Drawing.Point(35, 14);
            this.lblReturnName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblReturnName.Name = "lblReturnName";
            this.lblReturnName.Size = new System.Drawing.Size(93, 14);
            this.lblReturnName.TabIndex = 113;
            this.lblReturnName.Text = "Return Name";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(117, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(14, 13);
            this.label1.TabIndex = 112;
            this.label1.Text = "*";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Location = new System.Drawing.Point(127, 45);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 13);
            this.label7.TabIndex = 111;
            this.label7.Text = "*";
            // 
            // BtnXMLFile
            // 
            this.BtnXMLFile.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtnXMLFile.BackgroundImage")));
            this.BtnXMLFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BtnXMLFile.FlatAppearance.BorderColor = System.Drawing.Color.GhostWhite;
            this.BtnXMLFile.FlatAppearance.BorderSize = 2;
            this.BtnXMLFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnXMLFile.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnXMLFile.ForeColor = System.Drawing.Color.White;
            this.BtnXMLFile.Location = new System.Drawing.Point(405, 44);
            this.BtnXMLFile.Name = "BtnXMLFile";
            this.BtnXMLFile.Size = new System.Drawing.Size(92, 29);
            this.BtnXMLFile.TabIndex = 2;
            this.BtnXMLFile.Text = "Browse";
            this.BtnXMLFile.UseVisualStyleBackColor = true;
            this.BtnXMLFile.Click += new System.EventHandler(this.BtnXMLFile_Click);
            // 
            // lblOutputPath
            // 
            this.lblOutputPath.AutoSize = true;
            this.lblOutputPath.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutputPath.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblOutputPath.Location = new System.Drawing.Point(35, 83);
            this.lblOutputPath.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOutputPath.Name = "lblOutputPath";
            this.lblOutputPath.Size = new System.Drawing.Size(86, 14);
            this.lblOutputPath.TabIndex = 27;
            this.lblOutputPath.Text = "Output Path";
            // 
            // lblXmlFile
            // 
            this.lblXmlFile.AutoSize = true;
            this.lblXmlFile.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblXmlFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblXmlFile.Location = new System.Drawing.Point(35, 48);
            this.lblXmlFile.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblXmlFile.Name = "lblXmlFile";
            this.lblXmlFile.Size = new System.Drawing.Size(97, 14);
            this.lblXmlFile.TabIndex = 26;
            this.lblXmlFile.Text = "XML File Path";
            // 
            // bgwRender
            // 
            this.bgwRender.WorkerReportsProgress = true;
            this.bgwRender.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwRender_DoWork);
            this.bgwRender.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwRender_ProgressChanged);
            this.bgwRender.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwRender_RunWorkerCompleted);
            // 
            // FrmRendering
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(798, 424);
            this.ControlBox = false;
            this.Controls.Add(this.GbRender);
            this.Name = "FrmRendering";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Render";
            this.Load += new System.EventHandler(this.FrmRendering_Load);
            this.Resize += new System.EventHandler(this.FrmRendering_Resize);
            this.GbRender.ResumeLayout(false);
            this.pnlRendering.ResumeLayout(false);
            this.pnlRendering.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.FolderBrowserDialog FBDSelectFolder;
        private System.Windows.Forms.OpenFileDialog OFDXMLFile;
        private System.Windows.Forms.TextBox txtXMLFile;
        private System.Windows.Forms.TextBox txtOutputPath;
        private System.Windows.Forms.Button btnOutputPath;
        private System.Windows.Forms.Button btnRendering;
        private System.Windows.Forms.GroupBox GbRender;
        private System.Windows.Forms.Label lblOutputPath;
        private System.Windows.Forms.Label lblXmlFile;
        private System.Windows.Forms.Panel pnlRendering;
        private System.Windows.Forms.Button BtnXMLFile;
        private System.ComponentModel.BackgroundWorker bgwRender;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbReturn;
        private System.Windows.Forms.Label lblIndicator;
        private System.Windows.Forms.Label lblReturnName;
    }
}
