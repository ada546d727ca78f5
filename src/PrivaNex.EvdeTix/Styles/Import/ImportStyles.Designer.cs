namespace PrivaNex.EvdeTix.Styles.Import
{
    partial class ImportStyles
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
            this.btnOpenDwg = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.cmbDrawingList = new System.Windows.Forms.ComboBox();
            this.btnPickStyles = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.gvDrawingStyleSelection = new System.Windows.Forms.DataGridView();
            this.Include = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DrawingName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbOverwriteOptions = new System.Windows.Forms.GroupBox();
            this.rbIgnore = new System.Windows.Forms.RadioButton();
            this.rbRename = new System.Windows.Forms.RadioButton();
            this.rbOverwrite = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOkay = new System.Windows.Forms.Button();
            this.chkCloseOpenedDrawings = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.gvDrawingStyleSelection)).BeginInit();
            this.gbOverwriteOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOpenDwg
            // 
            this.btnOpenDwg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenDwg.Location = new System.Drawing.Point(291, 30);
            this.btnOpenDwg.Name = "btnOpenDwg";
            this.btnOpenDwg.Size = new System.Drawing.Size(67, 23);
            this.btnOpenDwg.TabIndex = 38;
            this.btnOpenDwg.Text = "Open...";
            this.btnOpenDwg.UseVisualStyleBackColor = true;
            this.btnOpenDwg.Click += new System.EventHandler(this.btnOpenDwg_Click);
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(12, 9);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(172, 13);
            this.Label1.TabIndex = 37;
            this.Label1.Text = "Drawing / Template to Export from:";
            // 
            // cmbDrawingList
            // 
            this.cmbDrawingList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDrawingList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDrawingList.FormattingEnabled = true;
            this.cmbDrawingList.Location = new System.Drawing.Point(12, 30);
            this.cmbDrawingList.Name = "cmbDrawingList";
            this.cmbDrawingList.Size = new System.Drawing.Size(270, 21);
            this.cmbDrawingList.Sorted = true;
            this.cmbDrawingList.TabIndex = 36;
            this.cmbDrawingList.SelectedIndexChanged += new System.EventHandler(this.cmbDrawingList_SelectedIndexChanged);
            // 
            // btnPickStyles
            // 
            this.btnPickStyles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPickStyles.Location = new System.Drawing.Point(12, 57);
            this.btnPickStyles.Name = "btnPickStyles";
            this.btnPickStyles.Size = new System.Drawing.Size(346, 23);
            this.btnPickStyles.TabIndex = 39;
            this.btnPickStyles.Text = "Pick Styles...";
            this.btnPickStyles.UseVisualStyleBackColor = true;
            this.btnPickStyles.Click += new System.EventHandler(this.btnPickStyles_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 90);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(116, 13);
            this.label2.TabIndex = 40;
            this.label2.Text = "Drawing(s) to Import to:";
            // 
            // gvDrawingStyleSelection
            // 
            this.gvDrawingStyleSelection.AllowUserToAddRows = false;
            this.gvDrawingStyleSelection.AllowUserToDeleteRows = false;
            this.gvDrawingStyleSelection.AllowUserToResizeRows = false;
            this.gvDrawingStyleSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gvDrawingStyleSelection.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gvDrawingStyleSelection.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.gvDrawingStyleSelection.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvDrawingStyleSelection.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Include,
            this.DrawingName});
            this.gvDrawingStyleSelection.Location = new System.Drawing.Point(12, 110);
            this.gvDrawingStyleSelection.Name = "gvDrawingStyleSelection";
            this.gvDrawingStyleSelection.RowHeadersVisible = false;
            this.gvDrawingStyleSelection.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvDrawingStyleSelection.Size = new System.Drawing.Size(346, 145);
            this.gvDrawingStyleSelection.TabIndex = 41;
            this.gvDrawingStyleSelection.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvDrawingStyleSelection_CellValueChanged);
            // 
            // Include
            // 
            this.Include.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Include.HeaderText = "Include";
            this.Include.MinimumWidth = 75;
            this.Include.Name = "Include";
            this.Include.Width = 75;
            // 
            // DrawingName
            // 
            this.DrawingName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DrawingName.HeaderText = "Drawing Name";
            this.DrawingName.MinimumWidth = 100;
            this.DrawingName.Name = "DrawingName";
            this.DrawingName.ReadOnly = true;
            // 
            // gbOverwriteOptions
            // 
            this.gbOverwriteOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbOverwriteOptions.Controls.Add(this.rbIgnore);
            this.gbOverwriteOptions.Controls.Add(this.rbRename);
            this.gbOverwriteOptions.Controls.Add(this.rbOverwrite);
            this.gbOverwriteOptions.Location = new System.Drawing.Point(14, 261);
            this.gbOverwriteOptions.Name = "gbOverwriteOptions";
            this.gbOverwriteOptions.Size = new System.Drawing.Size(346, 93);
            this.gbOverwriteOptions.TabIndex = 42;
            this.gbOverwriteOptions.TabStop = false;
            this.gbOverwriteOptions.Text = "Overwrite Options";
            // 
            // rbIgnore
            // 
            this.rbIgnore.AutoSize = true;
            this.rbIgnore.Location = new System.Drawing.Point(6, 65);
            this.rbIgnore.Name = "rbIgnore";
            this.rbIgnore.Size = new System.Drawing.Size(55, 17);
            this.rbIgnore.TabIndex = 2;
            this.rbIgnore.Text = "Ignore";
            this.rbIgnore.UseVisualStyleBackColor = true;
            // 
            // rbRename
            // 
            this.rbRename.AutoSize = true;
            this.rbRename.Enabled = false;
            this.rbRename.Location = new System.Drawing.Point(6, 42);
            this.rbRename.Name = "rbRename";
            this.rbRename.Size = new System.Drawing.Size(65, 17);
            this.rbRename.TabIndex = 1;
            this.rbRename.Text = "Rename";
            this.rbRename.UseVisualStyleBackColor = true;
            // 
            // rbOverwrite
            // 
            this.rbOverwrite.AutoSize = true;
            this.rbOverwrite.Checked = true;
            this.rbOverwrite.Location = new System.Drawing.Point(6, 19);
            this.rbOverwrite.Name = "rbOverwrite";
            this.rbOverwrite.Size = new System.Drawing.Size(70, 17);
            this.rbOverwrite.TabIndex = 0;
            this.rbOverwrite.TabStop = true;
            this.rbOverwrite.Text = "Overwrite";
            this.rbOverwrite.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(184, 385);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(77, 23);
            this.btnCancel.TabIndex = 44;
            this.btnCancel.Tag = "yes";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOkay
            // 
            this.btnOkay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnOkay.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOkay.Location = new System.Drawing.Point(103, 385);
            this.btnOkay.Name = "btnOkay";
            this.btnOkay.Size = new System.Drawing.Size(77, 23);
            this.btnOkay.TabIndex = 43;
            this.btnOkay.Text = "Import";
            this.btnOkay.UseVisualStyleBackColor = true;
            this.btnOkay.Click += new System.EventHandler(this.btnOkay_Click);
            // 
            // chkCloseOpenedDrawings
            // 
            this.chkCloseOpenedDrawings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.chkCloseOpenedDrawings.AutoSize = true;
            this.chkCloseOpenedDrawings.Checked = true;
            this.chkCloseOpenedDrawings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCloseOpenedDrawings.Location = new System.Drawing.Point(86, 360);
            this.chkCloseOpenedDrawings.Name = "chkCloseOpenedDrawings";
            this.chkCloseOpenedDrawings.Size = new System.Drawing.Size(196, 17);
            this.chkCloseOpenedDrawings.TabIndex = 45;
            this.chkCloseOpenedDrawings.Text = "Close Opened Drawings after Import";
            this.chkCloseOpenedDrawings.UseVisualStyleBackColor = true;
            // 
            // ImportStyles
            // 
            this.AcceptButton = this.btnOkay;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(372, 422);
            this.Controls.Add(this.chkCloseOpenedDrawings);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOkay);
            this.Controls.Add(this.gbOverwriteOptions);
            this.Controls.Add(this.gvDrawingStyleSelection);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnPickStyles);
            this.Controls.Add(this.btnOpenDwg);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.cmbDrawingList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(380, 460);
            this.Name = "ImportStyles";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import Styles";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImportStylesNet_FormClosed);
            this.Load += new System.EventHandler(this.ImportStylesNet_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gvDrawingStyleSelection)).EndInit();
            this.gbOverwriteOptions.ResumeLayout(false);
            this.gbOverwriteOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Button btnOpenDwg;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.ComboBox cmbDrawingList;
        internal System.Windows.Forms.Button btnPickStyles;
        internal System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView gvDrawingStyleSelection;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Include;
        private System.Windows.Forms.DataGridViewTextBoxColumn DrawingName;
        private System.Windows.Forms.GroupBox gbOverwriteOptions;
        private System.Windows.Forms.RadioButton rbIgnore;
        private System.Windows.Forms.RadioButton rbRename;
        private System.Windows.Forms.RadioButton rbOverwrite;
        private System.Windows.Forms.Button btnCancel;
        internal System.Windows.Forms.Button btnOkay;
        internal System.Windows.Forms.CheckBox chkCloseOpenedDrawings;
    }
}
