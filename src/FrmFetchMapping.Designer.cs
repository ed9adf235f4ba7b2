namespace FATCA_Return
{
    partial class FrmFetchMapping
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chkListSheet = new System.Windows.Forms.CheckedListBox();
            this.txtExcelFilePath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnBrowseExcel = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblTableDesc = new System.Windows.Forms.Label();
            this.cbTable = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btnNext = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lblprimCol = new System.Windows.Forms.Label();
            this.txtprimCol = new System.Windows.Forms.TextBox();
            this.lblSheetId = new System.Windows.Forms.Label();
            this.btnSaveSheet = new System.Windows.Forms.Button();
            this.txtValEndInd = new System.Windows.Forms.TextBox();
            this.txtValStartInd = new System.Windows.Forms.TextBox();
            this.txtColEndInd = new System.Windows.Forms.TextBox();
            this.txtColStartInd = new System.Windows.Forms.TextBox();
            this.txtSheetName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chkIsSheetPri = new System.Windows.Forms.CheckBox();
            this.btnFetchCol = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.dgDBCol = new System.Windows.Forms.DataGridView();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.dgExcelCol = new System.Windows.Forms.DataGridView();
            this.btnSaveMapping = new System.Windows.Forms.Button();
            this.btnFetchDB = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgDBCol)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgExcelCol)).BeginInit();
            this.SuspendLayout();
            // 
            // chkListSheet
            // 
            this.chkListSheet.FormattingEnabled = true;
            this.chkListSheet.Location = new System.Drawing.Point(125, 71);
            this.chkListSheet.Name = "chkListSheet";
            this.chkListSheet.ScrollAlwaysVisible = true;
            this.chkListSheet.Size = new System.Drawing.Size(216, 123);
            this.chkListSheet.TabIndex = 19;
            // 
            // txtExcelFilePath
            // 
            this.txtExcelFilePath.Enabled = false;
            this.txtExcelFilePath.Location = new System.Drawing.Point(125, 36);
            this.txtExcelFilePath.Name = "txtExcelFilePath";
            this.txtExcelFilePath.Size = new System.Drawing.Size(265, 22);
            this.txtExcelFilePath.TabIndex = 16;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(11, 34);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 14);
            this.label1.TabIndex = 97;
            this.label1.Text = "Excel File Path";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(11, 71);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(105, 14);
            this.label3.TabIndex = 98;
            this.label3.Text = "Sheets Of Excel";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.btnBrowseExcel);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtExcelFilePath);
            this.groupBox1.Controls.Add(this.chkListSheet);
            this.groupBox1.Font = new System.Drawing.Font("Verdana", 8.75F);
            this.groupBox1.Location = new System.Drawing.Point(12, 86);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(536, 210);
            this.groupBox1.TabIndex = 99;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Browse Excel";
            // 
            // btnBrowseExcel
            // 
            this.btnBrowseExcel.BackColor = System.Drawing.SystemColors.Control;
            this.btnBrowseExcel.BackgroundImage = global::FATCA_Return.Properties.Resources.btn_bg;
            this.btnBrowseExcel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnBrowseExcel.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnBrowseExcel.FlatAppearance.BorderSize = 2;
            this.btnBrowseExcel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnBrowseExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseExcel.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseExcel.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnBrowseExcel.Location = new System.Drawing.Point(413, 34);
            this.btnBrowseExcel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnBrowseExcel.Name = "btnBrowseExcel";
            this.btnBrowseExcel.Size = new System.Drawing.Size(108, 28);
            this.btnBrowseExcel.TabIndex = 99;
            this.btnBrowseExcel.Text = "Browse Excel";
            this.btnBrowseExcel.UseVisualStyleBackColor = false;
            this.btnBrowseExcel.Click += new System.EventHandler(this.btnBrowseExcel_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.lblTableDesc);
            this.groupBox2.Controls.Add(this.cbTable);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Font = new System.Drawing.Font("Verdana", 8.75F);
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1015, 67);
            this.groupBox2.TabIndex = 100;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Table Detail";
            // 
            // lblTableDesc
            // 
            this.lblTableDesc.AutoSize = true;
            this.lblTableDesc.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTableDesc.Location = new System.Drawing.Point(434, 35);
            this.lblTableDesc.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTableDesc.Name = "lblTableDesc";
            this.lblTableDesc.Size = new System.Drawing.Size(87, 14);
            this.lblTableDesc.TabIndex = 100;
            this.lblTableDesc.Text = "tttttttttttttttt";
            // 
            // cbTable
            // 
            this.cbTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTable.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbTable.FormattingEnabled = true;
            this.cbTable.Location = new System.Drawing.Point(138, 28);
            this.cbTable.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cbTable.Name = "cbTable";
            this.cbTable.Size = new System.Drawing.Size(288, 21);
            this.cbTable.TabIndex = 98;
            this.cbTable.SelectedIndexChanged += new System.EventHandler(this.cbTable_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(24, 33);
            this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(81, 14);
            this.label10.TabIndex = 99;
            this.label10.Text = "Table Name";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.SystemColors.Control;
            this.btnNext.BackgroundImage = global::FATCA_Return.Properties.Resources.btn_bg;
            this.btnNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnNext.FlatAppearance.BorderColor = System.Drawing.Color.Navy;
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNext.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnNext.Location = new System.Drawing.Point(548, 178);
            this.btnNext.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(58, 28);
            this.btnNext.TabIndex = 100;
            this.btnNext.Text = ">>>";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.BackColor = System.Drawing.Color.Transparent;
            this.groupBox3.Controls.Add(this.lblprimCol);
            this.groupBox3.Controls.Add(this.txtprimCol);
            this.groupBox3.Controls.Add(this.lblSheetId);
            this.groupBox3.Controls.Add(this.btnSaveSheet);
            this.groupBox3.Controls.Add(this.txtValEndInd);
            this.groupBox3.Controls.Add(this.txtValStartInd);
            this.groupBox3.Controls.Add(this.txtColEndInd);
            this.groupBox3.Controls.Add(this.txtColStartInd);
            this.groupBox3.Controls.Add(this.txtSheetName);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.chkIsSheetPri);
            this.groupBox3.Font = new System.Drawing.Font("Verdana", 8.75F);
            this.groupBox3.Location = new System.Drawing.Point(606, 86);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(421, 210);
            this.groupBox3.TabIndex = 101;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Sheet Detail";
            // 
            // lblprimCol
            // 
            this.lblprimCol.AutoSize = true;
            this.lblprimCol.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblprimCol.Location = new System.Drawing.Point(238, 29);
            this.lblprimCol.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblprimCol.Name = "lblprimCol";
            this.lblprimCol.Size = new System.Drawing.Size(78, 14);
            this.lblprimCol.TabIndex = 110;
            this.lblprimCol.Text = "Primary Col";
            // 
            // txtprimCol
            // 
            this.txtprimCol.Location = new System.Drawing.Point(329, 21);
            this.txtprimCol.Name = "txtprimCol";
            this.txtprimCol.Size = new System.Drawing.Size(64, 22);
            this.txtprimCol.TabIndex = 109;
            // 
            // lblSheetId
            // 
            this.lblSheetId.AutoSize = true;
            this.lblSheetId.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSheetId.Location = new System.Drawing.Point(135, 31);
            this.lblSheetId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblSheetId.Name = "lblSheetId";
            this.lblSheetId.Size = new System.Drawing.Size(0, 14);
            this.lblSheetId.TabIndex = 100;
            // 
            // btnSaveSheet
            // 
            this.btnSaveSheet.BackColor = System.Drawing.SystemColors.Control;
            this.btnSaveSheet.BackgroundImage = global::FATCA_Return.Properties.Resources.btn_bg;
            this.btnSaveSheet.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSaveSheet.FlatAppearance.BorderColor = System.Drawing.Color.Navy;
            this.btnSaveSheet.FlatAppearance.BorderSize = 0;
            this.btnSaveSheet.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnSaveSheet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveSheet.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveSheet.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnSaveSheet.Location = new System.Drawing.Point(250, 164);
            this.btnSaveSheet.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnSaveSheet.Name = "btnSaveSheet";
            this.btnSaveSheet.Size = new System.Drawing.Size(58, 28);
            this.btnSaveSheet.TabIndex = 108;
            this.btnSaveSheet.Text = "Save";
            this.btnSaveSheet.UseVisualStyleBackColor = false;
            this.btnSaveSheet.Click += new System.EventHandler(this.btnSaveSheet_Click);
            // 
            // txtValEndInd
            // 
            this.txtValEndInd.Location = new System.Drawing.Point(329, 118);
            this.txtValEndInd.Name = "txtValEndInd";
            this.txtValEndInd.Size = new System.Drawing.Size(64, 22);
            this.txtValEndInd.TabIndex = 107;
            // 
            // txtValStartInd
            // 
            this.txtValStartInd.Location = new System.Drawing.Point(138, 118);
            this.txtValStartInd.Name = "txtValStartInd";
            this.txtValStartInd.Size = new System.Drawing.Size(64, 22);
            this.txtValStartInd.TabIndex = 106;
            // 
            // txtColEndInd
            // 
            this.txtColEndInd.Location = new System.Drawing.Point(329, 89);
            this.txtColEndInd.Name = "txtColEndInd";
            this.txtColEndInd.Size = new System.Drawing.Size(64, 22);
            this.txtColEndInd.TabIndex = 105;
            // 
            // txtColStartInd
            // 
            this.txtColStartInd.Location = new System.Drawing.Point(138, 92);
            this.txtColStartInd.Name = "txtColStartInd";
            this.txtColStartInd.Size = new System.Drawing.Size(64, 22);
            this.txtColStartInd.TabIndex = 104;
            // 
            // txtSheetName
            // 
            this.txtSheetName.Enabled = false;
            this.txtSheetName.Location = new System.Drawing.Point(138, 55);
            this.txtSheetName.Name = "txtSheetName";
            this.txtSheetName.Size = new System.Drawing.Size(255, 22);
            this.txtSheetName.TabIndex = 103;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(232, 118);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(90, 14);
            this.label7.TabIndex = 102;
            this.label7.Text = "End Val Indx.";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(7, 118);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(97, 14);
            this.label6.TabIndex = 101;
            this.label6.Text = "Start Val Indx.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(231, 89);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(91, 14);
            this.label5.TabIndex = 100;
            this.label5.Text = "End Col Indx.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(8, 92);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(98, 14);
            this.label4.TabIndex = 99;
            this.label4.Text = "Start Col Indx.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(13, 63);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 14);
            this.label2.TabIndex = 98;
            this.label2.Text = "Sheet Name";
            // 
            // chkIsSheetPri
            // 
            this.chkIsSheetPri.AutoSize = true;
            this.chkIsSheetPri.Checked = true;
            this.chkIsSheetPri.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIsSheetPri.Location = new System.Drawing.Point(16, 31);
            this.chkIsSheetPri.Name = "chkIsSheetPri";
            this.chkIsSheetPri.Size = new System.Drawing.Size(89, 18);
            this.chkIsSheetPri.TabIndex = 0;
            this.chkIsSheetPri.Text = "Is Primary";
            this.chkIsSheetPri.UseVisualStyleBackColor = true;
            this.chkIsSheetPri.CheckedChanged += new System.EventHandler(this.chkIsSheetPri_CheckedChanged);
            // 
            // btnFetchCol
            // 
            this.btnFetchCol.BackColor = System.Drawing.SystemColors.Control;
            this.btnFetchCol.BackgroundImage = global::FATCA_Return.Properties.Resources.btn_bg;
            this.btnFetchCol.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFetchCol.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnFetchCol.FlatAppearance.BorderSize = 2;
            this.btnFetchCol.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnFetchCol.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFetchCol.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFetchCol.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnFetchCol.Location = new System.Drawing.Point(412, 317);
            this.btnFetchCol.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnFetchCol.Name = "btnFetchCol";
            this.btnFetchCol.Size = new System.Drawing.Size(145, 28);
            this.btnFetchCol.TabIndex = 100;
            this.btnFetchCol.Text = "Fetch Column";
            this.btnFetchCol.UseVisualStyleBackColor = false;
            this.btnFetchCol.Click += new System.EventHandler(this.btnFetchCol_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.dgDBCol);
            this.groupBox4.Font = new System.Drawing.Font("Verdana", 8.75F);
            this.groupBox4.Location = new System.Drawing.Point(12, 364);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(536, 284);
            this.groupBox4.TabIndex = 101;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Database Col";
            // 
            // dgDBCol
            // 
            this.dgDBCol.AllowDrop = true;
            this.dgDBCol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dgDBCol.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgDBCol.Location = new System.Drawing.Point(27, 21);
            this.dgDBCol.Name = "dgDBCol";
            this.dgDBCol.Size = new System.Drawing.Size(485, 243);
            this.dgDBCol.TabIndex = 4;
            this.dgDBCol.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgDBCol_DragDrop);
            this.dgDBCol.DragEnter += new System.Windows.Forms.DragEventHandler(this.dgDBCol_DragEnter);
            this.dgDBCol.DragOver += new System.Windows.Forms.DragEventHandler(this.dgDBCol_DragOver);
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox5.BackColor = System.Drawing.Color.Transparent;
            this.groupBox5.Controls.Add(this.dgExcelCol);
            this.groupBox5.Font = new System.Drawing.Font("Verdana", 8.75F);
            this.groupBox5.Location = new System.Drawing.Point(606, 364);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(421, 284);
            this.groupBox5.TabIndex = 102;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Excel Col";
            // 
            // dgExcelCol
            // 
            this.dgExcelCol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dgExcelCol.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgExcelCol.Location = new System.Drawing.Point(17, 21);
            this.dgExcelCol.Name = "dgExcelCol";
            this.dgExcelCol.Size = new System.Drawing.Size(387, 243);
            this.dgExcelCol.TabIndex = 5;
            this.dgExcelCol.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgExcelCol_MouseDown);
            this.dgExcelCol.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgExcelCol_MouseMove);
            // 
            // btnSaveMapping
            // 
            this.btnSaveMapping.BackColor = System.Drawing.SystemColors.Control;
            this.btnSaveMapping.BackgroundImage = global::FATCA_Return.Properties.Resources.btn_bg;
            this.btnSaveMapping.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSaveMapping.FlatAppearance.BorderColor = System.Drawing.Color.Navy;
            this.btnSaveMapping.FlatAppearance.BorderSize = 0;
            this.btnSaveMapping.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnSaveMapping.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveMapping.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSaveMapping.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnSaveMapping.Location = new System.Drawing.Point(565, 317);
            this.btnSaveMapping.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnSaveMapping.Name = "btnSaveMapping";
            this.btnSaveMapping.Size = new System.Drawing.Size(138, 28);
            this.btnSaveMapping.TabIndex = 103;
            this.btnSaveMapping.Text = "Save Mapping";
            this.btnSaveMapping.UseVisualStyleBackColor = false;
            this.btnSaveMapping.Click += new System.EventHandler(this.btnSaveMapping_Click);
            // 
            // btnFetchDB
            // 
            this.btnFetchDB.BackColor = System.Drawing.SystemColors.Control;
            this.btnFetchDB.BackgroundImage = global::FATCA_Return.Properties.Resources.btn_bg;
            this.btnFetchDB.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFetchDB.FlatAppearance.BorderColor = System.Drawing.Color.Navy;
            this.btnFetchDB.FlatAppearance.BorderSize = 0;
            this.btnFetchDB.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnFetchDB.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFetchDB.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFetchDB.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnFetchDB.Location = new System.Drawing.Point(711, 317);
            this.btnFetchDB.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnFetchDB.Name = "btnFetchDB";
            this.btnFetchDB.Size = new System.Drawing.Size(145, 28);
            this.btnFetchDB.TabIndex = 104;
            this.btnFetchDB.Text = "Fetch into DB";
            this.btnFetchDB.UseVisualStyleBackColor = false;
            this.btnFetchDB.Click += new System.EventHandler(this.btnFetchDB_Click);
            // 
            // FrmFetchMapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::FATCA_Return.Properties.Resources.bg_generate;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1048, 671);
            this.Controls.Add(this.btnFetchDB);
            this.Controls.Add(this.btnSaveMapping);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.btnFetchCol);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.ForeColor = System.Drawing.Color.MidnightBlue;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FrmFetchMapping";
            this.Text = "Mapping For Fetch";
            this.Load += new System.EventHandler(this.FrmFetchMapping_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgDBCol)).EndInit();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgExcelCol)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckedListBox chkListSheet;
        private System.Windows.Forms.TextBox txtExcelFilePath;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblTableDesc;
        private System.Windows.Forms.ComboBox cbTable;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnBrowseExcel;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.CheckBox chkIsSheetPri;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSheetName;
        private System.Windows.Forms.TextBox txtValEndInd;
        private System.Windows.Forms.TextBox txtValStartInd;
        private System.Windows.Forms.TextBox txtColEndInd;
        private System.Windows.Forms.TextBox txtColStartInd;
        private System.Windows.Forms.Button btnSaveSheet;
        private System.Windows.Forms.Button btnFetchCol;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.DataGridView dgDBCol;
        private System.Windows.Forms.DataGridView dgExcelCol;
        private System.Windows.Forms.Label lblSheetId;
        private System.Windows.Forms.Button btnSaveMapping;
        private System.Windows.Forms.Button btnFetchDB;
        private System.Windows.Forms.Label lblprimCol;
        private System.Windows.Forms.TextBox txtprimCol;
    }
}
