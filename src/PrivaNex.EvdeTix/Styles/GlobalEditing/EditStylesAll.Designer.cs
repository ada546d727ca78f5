namespace PrivaNex.EvdeTix.Styles.GlobalEditing
{
    partial class EditStylesAll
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOkay = new System.Windows.Forms.Button();
            this.drawingStyleSelection = new PrivaNex.EvdeTix.Styles.GlobalEditing.DrawingStyleSelection();
            this.editStylePrefixSuffix = new PrivaNex.EvdeTix.Styles.GlobalEditing.EditStylePrefixSuffix();
            this.editStyleCreatedBy = new PrivaNex.EvdeTix.Styles.GlobalEditing.EditStyleCreatedBy();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(625, 441);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOkay
            // 
            this.btnOkay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOkay.Location = new System.Drawing.Point(544, 441);
            this.btnOkay.Name = "btnOkay";
            this.btnOkay.Size = new System.Drawing.Size(75, 23);
            this.btnOkay.TabIndex = 3;
            this.btnOkay.Text = "OK";
            this.btnOkay.UseVisualStyleBackColor = true;
            this.btnOkay.Click += new System.EventHandler(this.btnOkay_Click);
            // 
            // drawingStyleSelection
            // 
            this.drawingStyleSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.drawingStyleSelection.Location = new System.Drawing.Point(12, 12);
            this.drawingStyleSelection.Name = "drawingStyleSelection";
            this.drawingStyleSelection.Size = new System.Drawing.Size(688, 315);
            this.drawingStyleSelection.TabIndex = 0;
            // 
            // editStylePrefixSuffix
            // 
            this.editStylePrefixSuffix.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.editStylePrefixSuffix.Location = new System.Drawing.Point(12, 333);
            this.editStylePrefixSuffix.Name = "editStylePrefixSuffix";
            this.editStylePrefixSuffix.Size = new System.Drawing.Size(400, 100);
            this.editStylePrefixSuffix.TabIndex = 1;
            // 
            // editStyleCreatedBy
            // 
            this.editStyleCreatedBy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editStyleCreatedBy.Location = new System.Drawing.Point(418, 333);
            this.editStyleCreatedBy.Name = "editStyleCreatedBy";
            this.editStyleCreatedBy.Size = new System.Drawing.Size(282, 100);
            this.editStyleCreatedBy.TabIndex = 2;
            // 
            // EditStylesAll
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(712, 476);
            this.Controls.Add(this.drawingStyleSelection);
            this.Controls.Add(this.editStylePrefixSuffix);
            this.Controls.Add(this.editStyleCreatedBy);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOkay);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(720, 510);
            this.Name = "EditStylesAll";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Styles";
            this.Load += new System.EventHandler(this.EditStylesAll_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        internal System.Windows.Forms.Button btnOkay;
        private DrawingStyleSelection drawingStyleSelection;
        private EditStylePrefixSuffix editStylePrefixSuffix;
        private EditStyleCreatedBy editStyleCreatedBy;
    }
}
