namespace PrivaNex.EvdeTix.Styles.GlobalEditing
{
    partial class DrawingStyleSelection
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
            this.gbMain = new System.Windows.Forms.GroupBox();
            this.gvDrawingStyleSelection = new System.Windows.Forms.DataGridView();
            this.Include = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DrawingName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Styles = new System.Windows.Forms.DataGridViewButtonColumn();
            this.gbMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvDrawingStyleSelection)).BeginInit();
            this.SuspendLayout();
            // 
            // gbMain
            // 
            this.gbMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbMain.Controls.Add(this.gvDrawingStyleSelection);
            this.gbMain.Location = new System.Drawing.Point(3, 3);
            this.gbMain.Name = "gbMain";
            this.gbMain.Size = new System.Drawing.Size(314, 144);
            this.gbMain.TabIndex = 1;
            this.gbMain.TabStop = false;
            this.gbMain.Text = "Drawing and Style Selection";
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
            this.DrawingName,
            this.Styles});
            this.gvDrawingStyleSelection.Location = new System.Drawing.Point(6, 19);
            this.gvDrawingStyleSelection.Name = "gvDrawingStyleSelection";
            this.gvDrawingStyleSelection.RowHeadersVisible = false;
            this.gvDrawingStyleSelection.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvDrawingStyleSelection.Size = new System.Drawing.Size(302, 119);
            this.gvDrawingStyleSelection.TabIndex = 0;
            this.gvDrawingStyleSelection.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvDrawingStyleSelection_CellValueChanged);
            this.gvDrawingStyleSelection.CurrentCellDirtyStateChanged += new System.EventHandler(this.gvDrawingStyleSelection_CurrentCellDirtyStateChanged);
            this.gvDrawingStyleSelection.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvDrawingStyleSelection_CellContentClick);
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
            // Styles
            // 
            this.Styles.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Styles.HeaderText = "Pick Styles";
            this.Styles.MinimumWidth = 75;
            this.Styles.Name = "Styles";
            this.Styles.Text = "";
            this.Styles.Width = 75;
            // 
            // DrawingStyleSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbMain);
            this.Name = "DrawingStyleSelection";
            this.Size = new System.Drawing.Size(320, 150);
            this.Load += new System.EventHandler(this.DrawingStyleSelection_Load);
            this.gbMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvDrawingStyleSelection)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbMain;
        private System.Windows.Forms.DataGridView gvDrawingStyleSelection;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Include;
        private System.Windows.Forms.DataGridViewTextBoxColumn DrawingName;
        private System.Windows.Forms.DataGridViewButtonColumn Styles;


    }
}
