namespace FATCA_Return
{
    partial class FrmQueryBuilder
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("TABLES");
            this.GbQueryBuilder = new System.Windows.Forms.GroupBox();
            this.pnlQueryBuilder = new System.Windows.Forms.Panel();
            this.pnlCreateQuery = new System.Windows.Forms.Panel();
            this.pnlEditQueries = new System.Windows.Forms.Panel();
            this.lblAddQuery = new System.Windows.Forms.Label();
            this.cbQueryName = new System.Windows.Forms.ComboBox();
            this.lblQueryName = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.pnlAddQueries = new System.Windows.Forms.Panel();
            this.lblEditQuery = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtQueryName = new System.Windows.Forms.TextBox();
            this.dgvQueryResult = new System.Windows.Forms.DataGridView();
            this.btnSave = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnExecuteQuery = new System.Windows.Forms.Button();
            this.tbQuery = new System.Windows.Forms.TextBox();
            this.cbQueryId = new System.Windows.Forms.ComboBox();
            this.txtQueryId = new System.Windows.Forms.TextBox();
            this.lblQueryId = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tvDBTables = new System.Windows.Forms.TreeView();
            this.lblHeaderText = new System.Windows.Forms.Label();
            this.GbQueryBuilder.SuspendLayout();
            this.pnlQueryBuilder.SuspendLayout();
            this.pnlCreateQuery.SuspendLayout();
            this.pnlEditQueries.SuspendLayout();
            this.pnlAddQueries.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvQueryResult)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // GbQueryBuilder
            // 
            this.GbQueryBuilder.BackColor = System.Drawing.Color.Transparent;
            this.GbQueryBuilder.Controls.Add(this.pnlQueryBuilder);
            this.GbQueryBuilder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GbQueryBuilder.Font = new System.Drawing.Font("Verdana", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GbQueryBuilder.ForeColor = System.Drawing.Color.MidnightBlue;
            this.GbQueryBuilder.Location = new System.Drawing.Point(0, 0);
            this.GbQueryBuilder.Name = "GbQueryBuilder";
            this.GbQueryBuilder.Size = new System.Drawing.Size(1006, 640);
            this.GbQueryBuilder.TabIndex = 8;
            this.GbQueryBuilder.TabStop = false;
            this.GbQueryBuilder.Text = "Query Builder";
            // 
            // pnlQueryBuilder
            // 
            this.pnlQueryBuilder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlQueryBuilder.Controls.Add(this.pnlCreateQuery);
            this.pnlQueryBuilder.Controls.Add(this.panel1);
            this.pnlQueryBuilder.Location = new System.Drawing.Point(5, 32);
            this.pnlQueryBuilder.Name = "pnlQueryBuilder";
            this.pnlQueryBuilder.Size = new System.Drawing.Size(988, 602);
            this.pnlQueryBuilder.TabIndex = 8;
            // 
            // pnlCreateQuery
            // 
            this.pnlCreateQuery.Controls.Add(this.pnlEditQueries);
            this.pnlCreateQuery.Controls.Add(this.pnlAddQueries);
            this.pnlCreateQuery.Controls.Add(this.dgvQueryResult);
            this.pnlCreateQuery.Controls.Add(this.btnSave);
            this.pnlCreateQuery.Controls.Add(this.lblStatus);
            this.pnlCreateQuery.Controls.Add(this.btnExecuteQuery);
            this.pnlCreateQuery.Controls.Add(this.tbQuery);
            this.pnlCreateQuery.Controls.Add(this.cbQueryId);
            this.pnlCreateQuery.Controls.Add(this.txtQueryId);
            this.pnlCreateQuery.Controls.Add(this.lblQueryId);
            this.pnlCreateQuery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCreateQuery.Location = new System.Drawing.Point(251, 0);
            this.pnlCreateQuery.Name = "pnlCreateQuery";
            this.pnlCreateQuery.Size = new System.Drawing.Size(737, 602);
            this.pnlCreateQuery.TabIndex = 123;
            // 
            // pnlEditQueries
            // 
            this.pnlEditQueries.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlEditQueries.Controls.Add(this.lblAddQuery);
            this.pnlEditQueries.Controls.Add(this.cbQueryName);
            this.pnlEditQueries.Controls.Add(this.lblQueryName);
            this.pnlEditQueries.Controls.Add(this.label7);
            this.pnlEditQueries.Location = new System.Drawing.Point(18, 15);
            this.pnlEditQueries.Name = "pnlEditQueries";
            this.pnlEditQueries.Size = new System.Drawing.Size(706, 77);
            this.pnlEditQueries.TabIndex = 129;
            // 
            // lblAddQuery
            // 
            this.lblAddQuery.AutoSize = true;
            this.lblAddQuery.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAddQuery.Location = new System.Drawing.Point(475, 30);
            this.lblAddQuery.Name = "lblAddQuery";
            this.lblAddQuery.Size = new System.Drawing.Size(73, 14);
            this.lblAddQuery.TabIndex = 125;
            this.lblAddQuery.Text = "Add Query";
            this.lblAddQuery.Click += new System.EventHandler(this.lblAddQuery_Click);
            // 
            // cbQueryName
            // 
            this.cbQueryName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbQueryName.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbQueryName.FormattingEnabled = true;
            this.cbQueryName.Location = new System.Drawing.Point(106, 28);
            this.cbQueryName.Name = "cbQueryName";
            this.cbQueryName.Size = new System.Drawing.Size(244, 22);
            this.cbQueryName.TabIndex = 123;
            this.cbQueryName.SelectedIndexChanged += new System.EventHandler(this.cbQueryName_SelectedIndexChanged);
            // 
            // lblQueryName
            // 
            this.lblQueryName.AutoSize = true;
            this.lblQueryName.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQueryName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblQueryName.Location = new System.Drawing.Point(4, 29);
            this.lblQueryName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblQueryName.Name = "lblQueryName";
            this.lblQueryName.Size = new System.Drawing.Size(94, 14);
            this.lblQueryName.TabIndex = 26;
            this.lblQueryName.Text = "Query Name :";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Location = new System.Drawing.Point(92, 21);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(14, 13);
            this.label7.TabIndex = 111;
            this.label7.Text = "*";
            // 
            // pnlAddQueries
            // 
            this.pnlAddQueries.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlAddQueries.Controls.Add(this.lblEditQuery);
            this.pnlAddQueries.Controls.Add(this.label5);
            this.pnlAddQueries.Controls.Add(this.label6);
            this.pnlAddQueries.Controls.Add(this.txtQueryName);
            this.pnlAddQueries.Location = new System.Drawing.Point(18, 15);
            this.pnlAddQueries.Name = "pnlAddQueries";
            this.pnlAddQueries.Size = new System.Drawing.Size(706, 77);
            this.pnlAddQueries.TabIndex = 130;
            // 
            // lblEditQuery
            // 
            this.lblEditQuery.AutoSize = true;
            this.lblEditQuery.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEditQuery.Location = new System.Drawing.Point(475, 30);
            this.lblEditQuery.Name = "lblEditQuery";
            this.lblEditQuery.Size = new System.Drawing.Size(73, 14);
            this.lblEditQuery.TabIndex = 128;
            this.lblEditQuery.Text = "Edit Query";
            this.lblEditQuery.Click += new System.EventHandler(this.lblEditQuery_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(4, 29);
            this.label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(94, 14);
            this.label5.TabIndex = 26;
            this.label5.Text = "Query Name :";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(91, 21);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(14, 13);
            this.label6.TabIndex = 111;
            this.label6.Text = "*";
            // 
            // txtQueryName
            // 
            this.txtQueryName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtQueryName.Location = new System.Drawing.Point(106, 28);
            this.txtQueryName.Name = "txtQueryName";
            this.txtQueryName.Size = new System.Drawing.Size(244, 21);
            this.txtQueryName.TabIndex = 1;
            this.txtQueryName.Leave += new System.EventHandler(this.txtQueryName_Leave);
            // 
            // dgvQueryResult
            // 
            this.dgvQueryResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvQueryResult.Location = new System.Drawing.Point(18, 274);
            this.dgvQueryResult.Name = "dgvQueryResult";
            this.dgvQueryResult.Size = new System.Drawing.Size(706, 200);
            this.dgvQueryResult.TabIndex = 131;
            // 
            // btnSave
            // 
            this.btnSave.BackgroundImage = global::FATCA_Return.Properties.Resources.btn_bg;
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnSave.FlatAppearance.BorderColor = System.Drawing.Color.Navy;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnSave.Location = new System.Drawing.Point(463, 500);
            this.btnSave.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(118, 30);
            this.btnSave.TabIndex = 122;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(122, 246);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(461, 16);
            this.lblStatus.TabIndex = 121;
            this.lblStatus.Text = "Status";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnExecuteQuery
            // 
            this.btnExecuteQuery.BackgroundImage = global::FATCA_Return.Properties.Resources.btn_bg;
            this.btnExecuteQuery.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnExecuteQuery.FlatAppearance.BorderColor = System.Drawing.Color.Navy;
            this.btnExecuteQuery.FlatAppearance.BorderSize = 0;
            this.btnExecuteQuery.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.btnExecuteQuery.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExecuteQuery.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExecuteQuery.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.btnExecuteQuery.Location = new System.Drawing.Point(148, 500);
            this.btnExecuteQuery.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btnExecuteQuery.Name = "btnExecuteQuery";
            this.btnExecuteQuery.Size = new System.Drawing.Size(118, 30);
            this.btnExecuteQuery.TabIndex = 5;
            this.btnExecuteQuery.Text = "Execute Query";
            this.btnExecuteQuery.UseVisualStyleBackColor = true;
            this.btnExecuteQuery.Click += new System.EventHandler(this.btnExecuteQuery_Click);
            // 
            // tbQuery
            // 
            this.tbQuery.AllowDrop = true;
            this.tbQuery.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbQuery.Location = new System.Drawing.Point(18, 98);
            this.tbQuery.Multiline = true;
            this.tbQuery.Name = "tbQuery";
            this.tbQuery.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbQuery.Size = new System.Drawing.Size(706, 136);
            this.tbQuery.TabIndex = 113;
            this.tbQuery.WordWrap = false;
            this.tbQuery.DragDrop += new System.Windows.Forms.DragEventHandler(this.tbQuery_DragDrop);
            this.tbQuery.DragEnter += new System.Windows.Forms.DragEventHandler(this.tbQuery_DragEnter);
            // 
            // cbQueryId
            // 
            this.cbQueryId.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbQueryId.FormattingEnabled = true;
            this.cbQueryId.Location = new System.Drawing.Point(463, 192);
            this.cbQueryId.Name = "cbQueryId";
            this.cbQueryId.Size = new System.Drawing.Size(99, 22);
            this.cbQueryId.TabIndex = 124;
            // 
            // txtQueryId
            // 
            this.txtQueryId.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtQueryId.Location = new System.Drawing.Point(547, 204);
            this.txtQueryId.Name = "txtQueryId";
            this.txtQueryId.Size = new System.Drawing.Size(99, 21);
            this.txtQueryId.TabIndex = 3;
            // 
            // lblQueryId
            // 
            this.lblQueryId.AutoSize = true;
            this.lblQueryId.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQueryId.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblQueryId.Location = new System.Drawing.Point(297, 211);
            this.lblQueryId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblQueryId.Name = "lblQueryId";
            this.lblQueryId.Size = new System.Drawing.Size(71, 14);
            this.lblQueryId.TabIndex = 27;
            this.lblQueryId.Text = "Query Id :";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.tvDBTables);
            this.panel1.Controls.Add(this.lblHeaderText);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(251, 602);
            this.panel1.TabIndex = 118;
            // 
            // tvDBTables
            // 
            this.tvDBTables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvDBTables.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.tvDBTables.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tvDBTables.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tvDBTables.Location = new System.Drawing.Point(0, 67);
            this.tvDBTables.Name = "tvDBTables";
            treeNode1.Name = "TABLES";
            treeNode1.NodeFont = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            treeNode1.Text = "TABLES";
            this.tvDBTables.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.tvDBTables.Size = new System.Drawing.Size(249, 533);
            this.tvDBTables.TabIndex = 116;
            this.tvDBTables.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvDBTables_ItemDrag);
            // 
            // lblHeaderText
            // 
            this.lblHeaderText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHeaderText.AutoSize = true;
            this.lblHeaderText.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeaderText.Location = new System.Drawing.Point(85, 26);
            this.lblHeaderText.Name = "lblHeaderText";
            this.lblHeaderText.Size = new System.Drawing.Size(68, 14);
            this.lblHeaderText.TabIndex = 117;
            this.lblHeaderText.Text = "Database";
            // 
            // FrmQueryBuilder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::FATCA_Return.Properties.Resources.bg_generate;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1006, 640);
            this.Controls.Add(this.GbQueryBuilder);
            this.MinimumSize = new System.Drawing.Size(1022, 678);
            this.Name = "FrmQueryBuilder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Query Builder";
            this.Load += new System.EventHandler(this.FrmQueryBuilder_Load);
            this.Resize += new System.EventHandler(this.FrmQueryBuilder_Resize);
            this.GbQueryBuilder.ResumeLayout(false);
            this.pnlQueryBuilder.ResumeLayout(false);
            this.pnlCreateQuery.ResumeLayout(false);
            this.pnlCreateQuery.PerformLayout();
            this.pnlEditQueries.ResumeLayout(false);
            this.pnlEditQueries.PerformLayout();
            this.pnlAddQueries.ResumeLayout(false);
            this.pnlAddQueries.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvQueryResult)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox GbQueryBuilder;
        private System.Windows.Forms.Panel pnlQueryBuilder;
        private System.Windows.Forms.TextBox tbQuery;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblQueryId;
        private System.Windows.Forms.Button btnExecuteQuery;
        private System.Windows.Forms.Label lblQueryName;
        private System.Windows.Forms.TextBox txtQueryId;
        private System.Windows.Forms.TextBox txtQueryName;
        private System.Windows.Forms.TreeView tvDBTables;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblHeaderText;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Panel pnlCreateQuery;
        private System.Windows.Forms.ComboBox cbQueryName;
        private System.Windows.Forms.ComboBox cbQueryId;
        private System.Windows.Forms.DataGridView dgvQueryResult;
        private System.Windows.Forms.Label lblAddQuery;
        private System.Windows.Forms.Label lblEditQuery;
        private System.Windows.Forms.Panel pnlAddQueries;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel pnlEditQueries;
    }
}
