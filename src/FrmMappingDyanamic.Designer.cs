namespace FATCA_Return
{
    partial class FrmMappingDyanamic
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMappingDyanamic));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnFetchCol = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.lblTableDesc = new System.Windows.Forms.Label();
            this.cbTable = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.btnSaveMapping = new System.Windows.Forms.Button();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.dgExcelCol = new System.Windows.Forms.DataGridView();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.dgDBCol = new System.Windows.Forms.DataGridView();
            this.groupBox2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgExcelCol)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgDBCol)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.Controls.Add(this.btnFetchCol);
            this.groupBox2.Controls.Add(this.btnClear);
            this.groupBox2.Controls.Add(this.lblTableDesc);
            this.groupBox2.Controls.Add(this.cbTable);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Font = new System.Drawing.Font("Verdana", 8.75F);
            this.groupBox2.Location = new System.Drawing.Point(30, 51);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1018, 119);
            this.groupBox2.TabIndex = 101;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Table Detail";
            // 
            // btnFetchCol
            // 
            this.btnFetchCol.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnFetchCol.BackColor = System.Drawing.SystemColors.Control;
            this.btnFetchCol.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnFetchCol.BackgroundImage")));
            this.btnFetchCol.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFetchCol.FlatAppearance.BorderColor = System.Drawing.Color.Navy;
            this.btnFetchCol.FlatAppearance.BorderSize = 0;
            this.btnFetchCol.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnFetchCol.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFetchCol.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnFetchCol.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnFetchCol.Location = new System.Drawing.Point(400, 76);
            this.btnFetchCol.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnFetchCol.Name = "btnFetchCol";
            this.btnFetchCol.Size = new System.Drawing.Size(145, 28);
            this.btnFetchCol.TabIndex = 101;
            this.btnFetchCol.Text = "Fetch Column";
            this.btnFetchCol.UseVisualStyleBackColor = false;
            this.btnFetchCol.Click += new System.EventHandler(this.btnFetchCol_Click);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnClear.BackColor = System.Drawing.SystemColors.Control;
            this.btnClear.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClear.BackgroundImage")));
            this.btnClear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClear.FlatAppearance.BorderColor = System.Drawing.Color.Navy;
            this.btnClear.FlatAppearance.BorderSize = 0;
            this.btnClear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClear.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnClear.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnClear.Location = new System.Drawing.Point(567, 76);
            this.btnClear.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(145, 28);
            this.btnClear.TabIndex = 105;
            this.btnClear.Text = "Clear Mapping";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // lblTableDesc
            // 
            this.lblTableDesc.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTableDesc.AutoSize = true;
            this.lblTableDesc.Font = new System.Drawing.Font("Verdana", 9F);
            this.lblTableDesc.Location = new System.Drawing.Point(685, 35);
            this.lblTableDesc.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTableDesc.Name = "lblTableDesc";
            this.lblTableDesc.Size = new System.Drawing.Size(87, 14);
            this.lblTableDesc.TabIndex = 100;
            this.lblTableDesc.Text = "tttttttttttttttt";
            // 
            // cbTable
            // 
            this.cbTable.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cbTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTable.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold);
            this.cbTable.FormattingEnabled = true;
            this.cbTable.Location = new System.Drawing.Point(389, 28);
            this.cbTable.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.cbTable.Name = "cbTable";
            this.cbTable.Size = new System.Drawing.Size(288, 21);
            this.cbTable.TabIndex = 98;
            this.cbTable.SelectedIndexChanged += new System.EventHandler(this.cbTable_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Verdana", 9F);
            this.label10.Location = new System.Drawing.Point(275, 33);
            this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(81, 14);
            this.label10.TabIndex = 99;
            this.label10.Text = "Table Name";
            // 
            // btnSaveMapping
            // 
            this.btnSaveMapping.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnSaveMapping.BackColor = System.Drawing.SystemColors.Control;
            this.btnSaveMapping.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSaveMapping.BackgroundImage")));
            this.btnSaveMapping.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSaveMapping.FlatAppearance.BorderColor = System.Drawing.Color.Navy;
            this.btnSaveMapping.FlatAppearance.BorderSize = 0;
            this.btnSaveMapping.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnSaveMapping.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveMapping.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            this.btnSaveMapping.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnSaveMapping.Location = new System.Drawing.Point(532, 705);
            this.btnSaveMapping.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnSaveMapping.Name = "btnSaveMapping";
            this.btnSaveMapping.Size = new System.Drawing.Size(138, 28);
            this.btnSaveMapping.TabIndex = 104;
            this.btnSaveMapping.Text = "Save Mapping";
            this.btnSaveMapping.UseVisualStyleBackColor = false;
            this.btnSaveMapping.Click += new System.EventHandler(this.btnSaveMapping_Click);
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBox5.BackColor = System.Drawing.Color.Transparent;
            this.groupBox5.Controls.Add(this.dgExcelCol);
            this.groupBox5.Font = new System.Drawing.Font("Verdana", 8.75F);
            this.groupBox5.Location = new System.Drawing.Point(627, 194);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(421, 496);
            this.groupBox5.TabIndex = 104;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Excel Col";
            // 
            // dgExcelCol
            // 
            this.dgExcelCol.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgExcelCol.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgExcelCol.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgExcelCol.Location = new System.Drawing.Point(17, 21);
            this.dgExcelCol.Name = "dgExcelCol";
            this.dgExcelCol.Size = new System.Drawing.Size(387, 455);
            this.dgExcelCol.TabIndex = 5;
            this.dgExcelCol.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgExcelCol_MouseDown);
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.groupBox4.BackColor = System.Drawing.Color.Transparent;
            this.groupBox4.Controls.Add(this.dgDBCol);
            this.groupBox4.Font = new System.Drawing.Font("Verdana", 8.75F);
            this.groupBox4.Location = new System.Drawing.Point(33, 194);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(536, 496);
            this.groupBox4.TabIndex = 103;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Database Col";
            // 
            // dgDBCol
            // 
            this.dgDBCol.AllowDrop = true;
            this.dgDBCol.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgDBCol.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgDBCol.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgDBCol.Location = new System.Drawing.Point(27, 21);
            this.dgDBCol.Name = "dgDBCol";
            this.dgDBCol.Size = new System.Drawing.Size(485, 455);
            this.dgDBCol.TabIndex = 4;
            this.dgDBCol.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgDBCol_DragDrop);
            this.dgDBCol.DragEnter += new System.Windows.Forms.DragEventHandler(this.dgDBCol_DragEnter);
            this.dgDBCol.DragOver += new System.Windows.Forms.DragEventHandler(this.dgDBCol_DragOver);
            // 
            // FrmMappingDyanamic
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1122, 745);
            this.Controls.Add(this.btnSaveMapping);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.Name = "FrmMappingDyanamic";
            this.Text = "Mapping";
            this.Load += new System.EventHandler(this.FrmMappingDyanamic_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgExcelCol)).EndInit();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgDBCol)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblTableDesc;
        private System.Windows.Forms.ComboBox cbTable;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.DataGridView dgExcelCol;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.DataGridView dgDBCol;
        private System.Windows.Forms.Button btnFetchCol;
        private System.Windows.Forms.Button btnSaveMapping;
        private System.Windows.Forms.Button btnClear;
    }
}
