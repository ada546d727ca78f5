namespace PrivaNex.EvdeTix.Styles.GlobalEditing {
    partial class ComponentDisplay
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

        #region Component Designer generated code

        /// <summary>

        /// Required method for Designer support - do not modify

        /// the contents of this method with the code editor.

        /// </summary>

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gvComponentDisplay = new System.Windows.Forms.DataGridView();
            this.ComponentType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbVisible = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Layer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Color = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Linetype = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LTScale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Lineweight = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PlotStyle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblComponentDisplay = new System.Windows.Forms.Label();
            this.lblViewDirection = new System.Windows.Forms.Label();
            this.cmbViewDirection = new System.Windows.Forms.ComboBox();
            this.gvContextMenuEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.gvContextMenuTextBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.gvTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.gvContextMenuVisible = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.visibleChecked = new System.Windows.Forms.ToolStripMenuItem();
            this.visibleUnchecked = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.gvComponentDisplay)).BeginInit();
            this.gvContextMenuEdit.SuspendLayout();
            this.gvContextMenuTextBox.SuspendLayout();
            this.gvContextMenuVisible.SuspendLayout();
            this.SuspendLayout();
            // 
            // gvComponentDisplay
            // 
            this.gvComponentDisplay.AllowUserToAddRows = false;
            this.gvComponentDisplay.AllowUserToDeleteRows = false;
            this.gvComponentDisplay.AllowUserToResizeRows = false;
            this.gvComponentDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gvComponentDisplay.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gvComponentDisplay.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvComponentDisplay.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvComponentDisplay.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvComponentDisplay.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ComponentType,
            this.cbVisible,
            this.Layer,
            this.Color,
            this.Linetype,
            this.LTScale,
            this.Lineweight,
            this.PlotStyle});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvComponentDisplay.DefaultCellStyle = dataGridViewCellStyle2;
            this.gvComponentDisplay.Location = new System.Drawing.Point(3, 73);
            this.gvComponentDisplay.Name = "gvComponentDisplay";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvComponentDisplay.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gvComponentDisplay.RowHeadersVisible = false;
            this.gvComponentDisplay.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvComponentDisplay.Size = new System.Drawing.Size(669, 284);
            this.gvComponentDisplay.TabIndex = 15;
            this.gvComponentDisplay.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gvComponentDisplay_MouseDown);
            this.gvComponentDisplay.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvComponentDisplay_CellEndEdit);
            this.gvComponentDisplay.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvComponentDisplay_CellClick);
            // 
            // ComponentType
            // 
            this.ComponentType.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ComponentType.DataPropertyName = "ComponentType";
            this.ComponentType.HeaderText = "Component Type";
            this.ComponentType.MinimumWidth = 115;
            this.ComponentType.Name = "ComponentType";
            this.ComponentType.ReadOnly = true;
            this.ComponentType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ComponentType.Width = 115;
            // 
            // cbVisible
            // 
            this.cbVisible.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.cbVisible.DataPropertyName = "Visible";
            this.cbVisible.HeaderText = "Visible";
            this.cbVisible.MinimumWidth = 40;
            this.cbVisible.Name = "cbVisible";
            this.cbVisible.Width = 43;
            // 
            // Layer
            // 
            this.Layer.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Layer.DataPropertyName = "Layer";
            this.Layer.HeaderText = "Layer";
            this.Layer.MinimumWidth = 150;
            this.Layer.Name = "Layer";
            this.Layer.ReadOnly = true;
            this.Layer.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Color
            // 
            this.Color.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Color.DataPropertyName = "Color";
            this.Color.FillWeight = 70F;
            this.Color.HeaderText = "Color";
            this.Color.MinimumWidth = 50;
            this.Color.Name = "Color";
            this.Color.ReadOnly = true;
            this.Color.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Linetype
            // 
            this.Linetype.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Linetype.DataPropertyName = "Linetype";
            this.Linetype.FillWeight = 70F;
            this.Linetype.HeaderText = "Linetype";
            this.Linetype.MinimumWidth = 60;
            this.Linetype.Name = "Linetype";
            this.Linetype.ReadOnly = true;
            this.Linetype.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // LTScale
            // 
            this.LTScale.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.LTScale.DataPropertyName = "LTScale";
            this.LTScale.HeaderText = "LT Scale";
            this.LTScale.MinimumWidth = 80;
            this.LTScale.Name = "LTScale";
            this.LTScale.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LTScale.Width = 80;
            // 
            // Lineweight
            // 
            this.Lineweight.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Lineweight.DataPropertyName = "Lineweight";
            this.Lineweight.FillWeight = 50F;
            this.Lineweight.HeaderText = "Lineweight";
            this.Lineweight.MinimumWidth = 80;
            this.Lineweight.Name = "Lineweight";
            this.Lineweight.ReadOnly = true;
            this.Lineweight.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // PlotStyle
            // 
            this.PlotStyle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.PlotStyle.DataPropertyName = "PlotStyle";
            this.PlotStyle.FillWeight = 80F;
            this.PlotStyle.HeaderText = "Plot Style";
            this.PlotStyle.MinimumWidth = 80;
            this.PlotStyle.Name = "PlotStyle";
            this.PlotStyle.ReadOnly = true;
            this.PlotStyle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lblComponentDisplay
            // 
            this.lblComponentDisplay.AutoSize = true;
            this.lblComponentDisplay.Location = new System.Drawing.Point(3, 53);
            this.lblComponentDisplay.Name = "lblComponentDisplay";
            this.lblComponentDisplay.Size = new System.Drawing.Size(101, 13);
            this.lblComponentDisplay.TabIndex = 16;
            this.lblComponentDisplay.Text = "Component Display:";
            // 
            // lblViewDirection
            // 
            this.lblViewDirection.AutoSize = true;
            this.lblViewDirection.Location = new System.Drawing.Point(3, 0);
            this.lblViewDirection.Name = "lblViewDirection";
            this.lblViewDirection.Size = new System.Drawing.Size(78, 13);
            this.lblViewDirection.TabIndex = 18;
            this.lblViewDirection.Text = "View Direction:";
            // 
            // cmbViewDirection
            // 
            this.cmbViewDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbViewDirection.FormattingEnabled = true;
            this.cmbViewDirection.Location = new System.Drawing.Point(3, 20);
            this.cmbViewDirection.Name = "cmbViewDirection";
            this.cmbViewDirection.Size = new System.Drawing.Size(246, 21);
            this.cmbViewDirection.TabIndex = 17;
            this.cmbViewDirection.SelectionChangeCommitted += new System.EventHandler(this.cmbViewDirection_SelectionChangeCommitted);
            // 
            // gvContextMenuEdit
            // 
            this.gvContextMenuEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Edit});
            this.gvContextMenuEdit.Name = "gvContextMenuStrip";
            this.gvContextMenuEdit.ShowImageMargin = false;
            this.gvContextMenuEdit.Size = new System.Drawing.Size(91, 26);
            this.gvContextMenuEdit.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.gvContextMenuEdit_ItemClicked);
            // 
            // Edit
            // 
            this.Edit.Name = "Edit";
            this.Edit.Size = new System.Drawing.Size(90, 22);
            this.Edit.Text = "Edit...";
            // 
            // gvContextMenuTextBox
            // 
            this.gvContextMenuTextBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gvTextBox});
            this.gvContextMenuTextBox.Name = "gvContextMenuTextBox";
            this.gvContextMenuTextBox.ShowImageMargin = false;
            this.gvContextMenuTextBox.Size = new System.Drawing.Size(136, 27);
            this.gvContextMenuTextBox.Opened += new System.EventHandler(this.gvContextMenuTextBox_Opened);
            this.gvContextMenuTextBox.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.gvContextMenuTextBox_Closed);
            // 
            // gvTextBox
            // 
            this.gvTextBox.AcceptsReturn = true;
            this.gvTextBox.MaxLength = 7;
            this.gvTextBox.Name = "gvTextBox";
            this.gvTextBox.Size = new System.Drawing.Size(100, 21);
            this.gvTextBox.Text = "1.000";
            this.gvTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gvTextBox_KeyPress);
            // 
            // gvContextMenuVisible
            // 
            this.gvContextMenuVisible.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.visibleChecked,
            this.visibleUnchecked});
            this.gvContextMenuVisible.Name = "gvContextMenuVisible";
            this.gvContextMenuVisible.ShowImageMargin = false;
            this.gvContextMenuVisible.Size = new System.Drawing.Size(113, 48);
            this.gvContextMenuVisible.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.gvContextMenuVisible_ItemClicked);
            // 
            // visibleChecked
            // 
            this.visibleChecked.Name = "visibleChecked";
            this.visibleChecked.Size = new System.Drawing.Size(112, 22);
            this.visibleChecked.Text = "Checked";
            // 
            // visibleUnchecked
            // 
            this.visibleUnchecked.Name = "visibleUnchecked";
            this.visibleUnchecked.Size = new System.Drawing.Size(112, 22);
            this.visibleUnchecked.Text = "Unchecked";
            // 
            // ComponentDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblViewDirection);
            this.Controls.Add(this.cmbViewDirection);
            this.Controls.Add(this.lblComponentDisplay);
            this.Controls.Add(this.gvComponentDisplay);
            this.MinimumSize = new System.Drawing.Size(675, 360);
            this.Name = "ComponentDisplay";
            this.Size = new System.Drawing.Size(675, 360);
            this.Load += new System.EventHandler(this.ComponentDisplay_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gvComponentDisplay)).EndInit();
            this.gvContextMenuEdit.ResumeLayout(false);
            this.gvContextMenuTextBox.ResumeLayout(false);
            this.gvContextMenuTextBox.PerformLayout();
            this.gvContextMenuVisible.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView gvComponentDisplay;
        private System.Windows.Forms.DataGridViewTextBoxColumn ComponentType;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cbVisible;
        private System.Windows.Forms.DataGridViewTextBoxColumn Layer;
        private System.Windows.Forms.DataGridViewTextBoxColumn Color;
        private System.Windows.Forms.DataGridViewTextBoxColumn Linetype;
        private System.Windows.Forms.DataGridViewTextBoxColumn LTScale;
        private System.Windows.Forms.DataGridViewTextBoxColumn Lineweight;
        private System.Windows.Forms.DataGridViewTextBoxColumn PlotStyle;
        private System.Windows.Forms.Label lblComponentDisplay;
        private System.Windows.Forms.Label lblViewDirection;
        private System.Windows.Forms.ComboBox cmbViewDirection;
        private System.Windows.Forms.ContextMenuStrip gvContextMenuEdit;
        private System.Windows.Forms.ToolStripMenuItem Edit;
        private System.Windows.Forms.ContextMenuStrip gvContextMenuTextBox;
        private System.Windows.Forms.ToolStripTextBox gvTextBox;
        private System.Windows.Forms.ContextMenuStrip gvContextMenuVisible;
        private System.Windows.Forms.ToolStripMenuItem visibleChecked;
        private System.Windows.Forms.ToolStripMenuItem visibleUnchecked;
    }
}
