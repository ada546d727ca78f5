namespace PrivaNex.EvdeTix.Styles.GlobalEditing
{
    partial class EditStyleCreatedBy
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
            this.cbCreatedBy = new System.Windows.Forms.CheckBox();
            this.gbCreatedBy = new System.Windows.Forms.GroupBox();
            this.pnlCreatedBy = new System.Windows.Forms.TableLayoutPanel();
            this.label9 = new System.Windows.Forms.Label();
            this.tbCreatedBy = new System.Windows.Forms.TextBox();
            this.gbCreatedBy.SuspendLayout();
            this.pnlCreatedBy.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbCreatedBy
            // 
            this.cbCreatedBy.AutoSize = true;
            this.cbCreatedBy.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cbCreatedBy.Checked = true;
            this.cbCreatedBy.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbCreatedBy.Location = new System.Drawing.Point(6, 0);
            this.cbCreatedBy.Name = "cbCreatedBy";
            this.cbCreatedBy.Size = new System.Drawing.Size(15, 14);
            this.cbCreatedBy.TabIndex = 43;
            this.cbCreatedBy.UseVisualStyleBackColor = false;
            this.cbCreatedBy.CheckedChanged += new System.EventHandler(this.cbCreatedBy_CheckedChanged);
            // 
            // gbCreatedBy
            // 
            this.gbCreatedBy.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCreatedBy.Controls.Add(this.cbCreatedBy);
            this.gbCreatedBy.Controls.Add(this.pnlCreatedBy);
            this.gbCreatedBy.Location = new System.Drawing.Point(3, 3);
            this.gbCreatedBy.Name = "gbCreatedBy";
            this.gbCreatedBy.Size = new System.Drawing.Size(244, 104);
            this.gbCreatedBy.TabIndex = 44;
            this.gbCreatedBy.TabStop = false;
            this.gbCreatedBy.Text = "     Change Created By Property";
            this.gbCreatedBy.Click += new System.EventHandler(this.gbCreatedBy_Click);
            // 
            // pnlCreatedBy
            // 
            this.pnlCreatedBy.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlCreatedBy.ColumnCount = 1;
            this.pnlCreatedBy.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlCreatedBy.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.pnlCreatedBy.Controls.Add(this.label9, 0, 0);
            this.pnlCreatedBy.Controls.Add(this.tbCreatedBy, 0, 1);
            this.pnlCreatedBy.Location = new System.Drawing.Point(6, 19);
            this.pnlCreatedBy.Name = "pnlCreatedBy";
            this.pnlCreatedBy.RowCount = 2;
            this.pnlCreatedBy.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlCreatedBy.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.pnlCreatedBy.Size = new System.Drawing.Size(232, 82);
            this.pnlCreatedBy.TabIndex = 45;
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 28);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(62, 13);
            this.label9.TabIndex = 44;
            this.label9.Text = "Created By:";
            // 
            // tbCreatedBy
            // 
            this.tbCreatedBy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCreatedBy.Location = new System.Drawing.Point(3, 51);
            this.tbCreatedBy.Name = "tbCreatedBy";
            this.tbCreatedBy.Size = new System.Drawing.Size(226, 20);
            this.tbCreatedBy.TabIndex = 41;
            this.tbCreatedBy.Leave += new System.EventHandler(this.tbCreatedBy_Leave);
            // 
            // EditStyleCreatedBy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbCreatedBy);
            this.Name = "EditStyleCreatedBy";
            this.Size = new System.Drawing.Size(250, 110);
            this.gbCreatedBy.ResumeLayout(false);
            this.gbCreatedBy.PerformLayout();
            this.pnlCreatedBy.ResumeLayout(false);
            this.pnlCreatedBy.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox cbCreatedBy;
        private System.Windows.Forms.GroupBox gbCreatedBy;
        private System.Windows.Forms.TableLayoutPanel pnlCreatedBy;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbCreatedBy;

    }
}
