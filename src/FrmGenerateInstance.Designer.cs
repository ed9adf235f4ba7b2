namespace FATCA_Return
{
    partial class FrmGenerateInstance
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
            this.FBDSelectFolder = new System.Windows.Forms.FolderBrowserDialog();
            this.txtOutputFileName = new System.Windows.Forms.TextBox();
            this.txtOutputPath = new System.Windows.Forms.TextBox();
            this.btnOutputPath = new System.Windows.Forms.Button();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.GbGenerate = new System.Windows.Forms.GroupBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.pnlGenerate = new System.Windows.Forms.Panel();
            this.cbReturn = new System.Windows.Forms.ComboBox();
            this.lblIndicator = new System.Windows.Forms.Label();
            this.lblReturnName = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblOutputPath = new System.Windows.Forms.Label();
            this.lblOutputFileName = new System.Windows.Forms.Label();
            this.bgwGenerate = new System.ComponentModel.BackgroundWorker();
            this.GbGenerate.SuspendLayout();
            this.pnlGenerate.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtOutputFileName
            // 
            this.txtOutputFileName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOutputFileName.Location = new System.Drawing.Point(143, 44);
            this.txtOutputFileName.Name = "txtOutputFileName";
            this.txtOutputFileName.Size = new System.Drawing.Size(246, 21);
            this.txtOutputFileName.TabIndex = 1;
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
            this.btnOutputPath.BackgroundImage = global::FATCA_Return.Properties.Resources.btn_bg;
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
            // btnGenerate
            // 
            this.btnGenerate.BackgroundImage = global::FATCA_Return.Properties.Resources.btn_bg;
            this.btnGenerate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnGenerate.FlatAppearance.BorderColor = System.Drawing.Color.GhostWhite;
            this.btnGenerate.FlatAppearance.BorderSize = 2;
            this.btnGenerate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGenerate.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGenerate.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnGenerate.Location = new System.Drawing.Point(216, 127);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(92, 29);
            this.btnGenerate.TabIndex = 5;
            this.btnGenerate.Text = "Generate";
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // GbGenerate
            // 
            this.GbGenerate.BackColor = System.Drawing.Color.Transparent;
            this.GbGenerate.Controls.Add(this.progressBar1);
            this.GbGenerate.Controls.Add(this.pnlGenerate);
            this.GbGenerate.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbGenerate.ForeColor = System.Drawing.Color.MidnightBlue;
            this.GbGenerate.Location = new System.Drawing.Point(135, 58);
            this.GbGenerate.Name = "GbGenerate";
            this.GbGenerate.Size = new System.Drawing.Size(535, 278);
            this.GbGenerate.TabIndex = 7;
            this.GbGenerate.TabStop = false;
            this.GbGenerate.Text = "Generate Instance";
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar1.Location = new System.Drawing.Point(3, 252);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(529, 23);
            this.progressBar1.TabIndex = 8;
            // 
            // pnlGenerate
            // 
            this.pnlGenerate.Controls.Add(this.cbReturn);
            this.pnlGenerate.Controls.Add(this.lblIndicator);
            this.pnlGenerate.Controls.Add(this.lblReturnName);
            this.pnlGenerate.Controls.Add(this.label1);
            this.pnlGenerate.Controls.Add(this.label7);
            this.pnlGenerate.Controls.Add(this.lblOutputPath);
            this.pnlGenerate.Controls.Add(this.btnGenerate);
            this.pnlGenerate.Controls.Add(this.lblOutputFileName);
            this.pnlGenerate.Controls.Add(this.btnOutputPath);
            this.pnlGenerate.Controls.Add(this.txtOutputPath);
            this.pnlGenerate.Controls.Add(this.txtOutputFileName);
            this.pnlGenerate.Location = new System.Drawing.Point(5, 54);
            this.pnlGenerate.Name = "pnlGenerate";
            this.pnlGenerate.Size = new System.Drawing.Size(523, 190);
            this.pnlGenerate.TabIndex = 8;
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
            // lblOutputFileName
            // 
            this.lblOutputFileName.AutoSize = true;
            this.lblOutputFileName.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutputFileName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblOutputFileName.Location = new System.Drawing.Point(35, 48);
            this.lblOutputFileName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblOutputFileName.Name = "lblOutputFileName";
            this.lblOutputFileName.Size = new System.Drawing.Size(97, 14);
            this.lblOutputFileName.TabIndex = 26;
            this.lblOutputFileName.Text = "Output File Name";
            // 
            // bgwGenerate
            // 
            this.bgwGenerate.WorkerReportsProgress = true;
            this.bgwGenerate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwGenerate_DoWork);
            this.bgwGenerate.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bgwGenerate_ProgressChanged);
            this.bgwGenerate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwGenerate_RunWorkerCompleted);
            // 
            // FrmGenerateInstance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImage = global::FATCA_Return.Properties.Resources.bg_generate;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(798, 424);
            this.ControlBox = false;
            this.Controls.Add(this.GbGenerate);
            this.Name = "FrmGenerateInstance";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Generate Instance";
            this.Load += new System.EventHandler(this.FrmGenerateInstance_Load);
            this.Resize += new System.EventHandler(this.FrmGenerateInstance_Resize);
            this.GbGenerate.ResumeLayout(false);
            this.pnlGenerate.ResumeLayout(false);
            this.pnlGenerate.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.FolderBrowserDialog FBDSelectFolder;
        private System.Windows.Forms.TextBox txtOutputFileName;
        private System.Windows.Forms.TextBox txtOutputPath;
        private System.Windows.Forms.Button btnOutputPath;
        private System.Windows.Forms.Button btnGenerate;
        private System.Windows.Forms.GroupBox GbGenerate;
        private System.Windows.Forms.Label lblOutputPath;
        private System.Windows.Forms.Label lblOutputFileName;
        private System.Windows.Forms.Panel pnlGenerate;
        private System.ComponentModel.BackgroundWorker bgwGenerate;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbReturn;
        private System.Windows.Forms.Label lblIndicator;
        private System.Windows.Forms.Label lblReturnName;
    }
}
