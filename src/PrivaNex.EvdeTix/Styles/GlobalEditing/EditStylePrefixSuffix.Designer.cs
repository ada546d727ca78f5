namespace PrivaNex.EvdeTix.Styles.GlobalEditing
{
    partial class EditStylePrefixSuffix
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
            this.cbPrefixSuffix = new System.Windows.Forms.CheckBox();
            this.gbPrefixSuffix = new System.Windows.Forms.GroupBox();
            this.pnlPrefixSuffix = new System.Windows.Forms.TableLayoutPanel();
            this.tbPrefix = new System.Windows.Forms.TextBox();
            this.rbRemovePrefixSuffix = new System.Windows.Forms.RadioButton();
            this.label10 = new System.Windows.Forms.Label();
            this.tbSuffix = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.rbAddPrefixSuffix = new System.Windows.Forms.RadioButton();
            this.gbPrefixSuffix.SuspendLayout();
            this.pnlPrefixSuffix.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbPrefixSuffix
            // 
            this.cbPrefixSuffix.AutoSize = true;
            this.cbPrefixSuffix.BackColor = System.Drawing.Color.Transparent;
            this.cbPrefixSuffix.Checked = true;
            this.cbPrefixSuffix.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPrefixSuffix.Location = new System.Drawing.Point(6, 0);
            this.cbPrefixSuffix.Name = "cbPrefixSuffix";
            this.cbPrefixSuffix.Size = new System.Drawing.Size(15, 14);
            this.cbPrefixSuffix.TabIndex = 45;
            this.cbPrefixSuffix.UseVisualStyleBackColor = false;
            this.cbPrefixSuffix.CheckedChanged += new System.EventHandler(this.cbPrefixSuffix_CheckedChanged);
            // 
            // gbPrefixSuffix
            // 
            this.gbPrefixSuffix.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbPrefixSuffix.Controls.Add(this.cbPrefixSuffix);
            this.gbPrefixSuffix.Controls.Add(this.pnlPrefixSuffix);
            this.gbPrefixSuffix.Location = new System.Drawing.Point(3, 3);
            this.gbPrefixSuffix.Name = "gbPrefixSuffix";
            this.gbPrefixSuffix.Size = new System.Drawing.Size(394, 94);
            this.gbPrefixSuffix.TabIndex = 43;
            this.gbPrefixSuffix.TabStop = false;
            this.gbPrefixSuffix.Text = "     Add or Remove Prefix or Suffix to Style Name";
            this.gbPrefixSuffix.Click += new System.EventHandler(this.gbPrefixSuffix_Click);
            // 
            // pnlPrefixSuffix
            // 
            this.pnlPrefixSuffix.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlPrefixSuffix.ColumnCount = 3;
            this.pnlPrefixSuffix.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.pnlPrefixSuffix.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.pnlPrefixSuffix.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.pnlPrefixSuffix.Controls.Add(this.tbPrefix, 2, 0);
            this.pnlPrefixSuffix.Controls.Add(this.rbRemovePrefixSuffix, 0, 1);
            this.pnlPrefixSuffix.Controls.Add(this.label10, 1, 1);
            this.pnlPrefixSuffix.Controls.Add(this.tbSuffix, 2, 1);
            this.pnlPrefixSuffix.Controls.Add(this.label11, 1, 0);
            this.pnlPrefixSuffix.Controls.Add(this.rbAddPrefixSuffix, 0, 0);
            this.pnlPrefixSuffix.Location = new System.Drawing.Point(6, 19);
            this.pnlPrefixSuffix.Name = "pnlPrefixSuffix";
            this.pnlPrefixSuffix.RowCount = 2;
            this.pnlPrefixSuffix.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlPrefixSuffix.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlPrefixSuffix.Size = new System.Drawing.Size(382, 72);
            this.pnlPrefixSuffix.TabIndex = 44;
            // 
            // tbPrefix
            // 
            this.tbPrefix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPrefix.Location = new System.Drawing.Point(250, 8);
            this.tbPrefix.Name = "tbPrefix";
            this.tbPrefix.Size = new System.Drawing.Size(129, 20);
            this.tbPrefix.TabIndex = 41;
            // 
            // rbRemovePrefixSuffix
            // 
            this.rbRemovePrefixSuffix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.rbRemovePrefixSuffix.AutoSize = true;
            this.rbRemovePrefixSuffix.Location = new System.Drawing.Point(3, 45);
            this.rbRemovePrefixSuffix.Name = "rbRemovePrefixSuffix";
            this.rbRemovePrefixSuffix.Size = new System.Drawing.Size(131, 17);
            this.rbRemovePrefixSuffix.TabIndex = 40;
            this.rbRemovePrefixSuffix.Text = "Remove Prefix / Suffix";
            this.rbRemovePrefixSuffix.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(208, 47);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(36, 13);
            this.label10.TabIndex = 44;
            this.label10.Text = "Suffix:";
            // 
            // tbSuffix
            // 
            this.tbSuffix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSuffix.Location = new System.Drawing.Point(250, 44);
            this.tbSuffix.Name = "tbSuffix";
            this.tbSuffix.Size = new System.Drawing.Size(129, 20);
            this.tbSuffix.TabIndex = 43;
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(208, 11);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(36, 13);
            this.label11.TabIndex = 42;
            this.label11.Text = "Prefix:";
            // 
            // rbAddPrefixSuffix
            // 
            this.rbAddPrefixSuffix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
            this.rbAddPrefixSuffix.AutoSize = true;
            this.rbAddPrefixSuffix.Checked = true;
            this.rbAddPrefixSuffix.Location = new System.Drawing.Point(3, 9);
            this.rbAddPrefixSuffix.Name = "rbAddPrefixSuffix";
            this.rbAddPrefixSuffix.Size = new System.Drawing.Size(110, 17);
            this.rbAddPrefixSuffix.TabIndex = 39;
            this.rbAddPrefixSuffix.TabStop = true;
            this.rbAddPrefixSuffix.Text = "Add Prefix / Suffix";
            this.rbAddPrefixSuffix.UseVisualStyleBackColor = true;
            // 
            // EditStylePrefixSuffix
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbPrefixSuffix);
            this.Name = "EditStylePrefixSuffix";
            this.Size = new System.Drawing.Size(400, 100);
            this.Load += new System.EventHandler(this.EditStylePrefixSuffix_Load);
            this.gbPrefixSuffix.ResumeLayout(false);
            this.gbPrefixSuffix.PerformLayout();
            this.pnlPrefixSuffix.ResumeLayout(false);
            this.pnlPrefixSuffix.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox cbPrefixSuffix;
        private System.Windows.Forms.GroupBox gbPrefixSuffix;
        private System.Windows.Forms.TableLayoutPanel pnlPrefixSuffix;
        private System.Windows.Forms.TextBox tbPrefix;
        private System.Windows.Forms.RadioButton rbRemovePrefixSuffix;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbSuffix;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton rbAddPrefixSuffix;


    }
}
