namespace PrivaNex.EvdeTix.ProfileUtilities.Markers
{
	partial class ProfileMarkers
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.MessageLabel = new System.Windows.Forms.Label();
			this.GroupBox4 = new System.Windows.Forms.GroupBox();
			this.ElevationImage = new System.Windows.Forms.PictureBox();
			this.GroupBox5 = new System.Windows.Forms.GroupBox();
			this.GutterDiff = new System.Windows.Forms.TextBox();
			this.GutterGrade2 = new System.Windows.Forms.TextBox();
			this.GutterGrade1 = new System.Windows.Forms.TextBox();
			this.GutterOffset = new System.Windows.Forms.TextBox();
			this.Difference = new System.Windows.Forms.TextBox();
			this.Distance = new System.Windows.Forms.TextBox();
			this.Grade = new System.Windows.Forms.TextBox();
			this.GutterDiffLabel = new System.Windows.Forms.Label();
			this.GutterGrade2Label = new System.Windows.Forms.Label();
			this.GutterGrade1Label = new System.Windows.Forms.Label();
			this.GutterOffsetLabel = new System.Windows.Forms.Label();
			this.DifferenceLabel = new System.Windows.Forms.Label();
			this.DistanceLabel = new System.Windows.Forms.Label();
			this.GradeLabel = new System.Windows.Forms.Label();
			this.GutterCheck = new System.Windows.Forms.RadioButton();
			this.DiffCheck = new System.Windows.Forms.RadioButton();
			this.GradeCheck = new System.Windows.Forms.RadioButton();
			this.EnterManually = new System.Windows.Forms.RadioButton();
			this.FromProfile = new System.Windows.Forms.RadioButton();
			this.GroupBox3 = new System.Windows.Forms.GroupBox();
			this.GradeLayer = new System.Windows.Forms.ComboBox();
			this.MarkerLayer = new System.Windows.Forms.ComboBox();
			this.Label4 = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.GradeLineLengthLabel = new System.Windows.Forms.Label();
			this.GradeLineLength = new System.Windows.Forms.TextBox();
			this.InstantGrade = new System.Windows.Forms.CheckBox();
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.CircleDiaText = new System.Windows.Forms.Label();
			this.CircleDia = new System.Windows.Forms.TextBox();
			this.UseBlock = new System.Windows.Forms.RadioButton();
			this.UseCircle = new System.Windows.Forms.RadioButton();
			this.UsePoint = new System.Windows.Forms.RadioButton();
			this.CALTANORWebPlug = new System.Windows.Forms.LinkLabel();
			this.CALTANOREmailPlug = new System.Windows.Forms.LinkLabel();
			this.Cancel = new System.Windows.Forms.Button();
			this.OkayButton = new System.Windows.Forms.Button();
			this.GroupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ElevationImage)).BeginInit();
			this.GroupBox5.SuspendLayout();
			this.GroupBox3.SuspendLayout();
			this.GroupBox2.SuspendLayout();
			this.GroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// MessageLabel
			// 
			this.MessageLabel.Location = new System.Drawing.Point(4, 331);
			this.MessageLabel.Name = "MessageLabel";
			this.MessageLabel.Size = new System.Drawing.Size(569, 16);
			this.MessageLabel.TabIndex = 22;
			// 
			// GroupBox4
			// 
			this.GroupBox4.Controls.Add(this.ElevationImage);
			this.GroupBox4.Controls.Add(this.GroupBox5);
			this.GroupBox4.Controls.Add(this.EnterManually);
			this.GroupBox4.Controls.Add(this.FromProfile);
			this.GroupBox4.Location = new System.Drawing.Point(309, 12);
			this.GroupBox4.Name = "GroupBox4";
			this.GroupBox4.Size = new System.Drawing.Size(264, 287);
			this.GroupBox4.TabIndex = 21;
			this.GroupBox4.TabStop = false;
			this.GroupBox4.Text = "Elevation Calculation";
			// 
			// ElevationImage
			// 
			this.ElevationImage.ErrorImage = null;
			this.ElevationImage.Image = Properties.Resources.el1;
			this.ElevationImage.InitialImage = null;
			this.ElevationImage.Location = new System.Drawing.Point(16, 181);
			this.ElevationImage.Name = "ElevationImage";
			this.ElevationImage.Size = new System.Drawing.Size(239, 100);
			this.ElevationImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.ElevationImage.TabIndex = 3;
			this.ElevationImage.TabStop = false;
			// 
			// GroupBox5
			// 
			this.GroupBox5.Controls.Add(this.GutterDiff);
			this.GroupBox5.Controls.Add(this.GutterGrade2);
			this.GroupBox5.Controls.Add(this.GutterGrade1);
			this.GroupBox5.Controls.Add(this.GutterOffset);
			this.GroupBox5.Controls.Add(this.Difference);
			this.GroupBox5.Controls.Add(this.Distance);
			this.GroupBox5.Controls.Add(this.Grade);
			this.GroupBox5.Controls.Add(this.GutterDiffLabel);
			this.GroupBox5.Controls.Add(this.GutterGrade2Label);
			this.GroupBox5.Controls.Add(this.GutterGrade1Label);
			this.GroupBox5.Controls.Add(this.GutterOffsetLabel);
			this.GroupBox5.Controls.Add(this.DifferenceLabel);
			this.GroupBox5.Controls.Add(this.DistanceLabel);
			this.GroupBox5.Controls.Add(this.GradeLabel);
			this.GroupBox5.Controls.Add(this.GutterCheck);
			this.GroupBox5.Controls.Add(this.DiffCheck);
			this.GroupBox5.Controls.Add(this.GradeCheck);
			this.GroupBox5.Location = new System.Drawing.Point(16, 46);
			this.GroupBox5.Name = "GroupBox5";
			this.GroupBox5.Size = new System.Drawing.Size(239, 129);
			this.GroupBox5.TabIndex = 2;
			this.GroupBox5.TabStop = false;
			this.GroupBox5.Text = "Edit Elevation By...";
			// 
			// GutterDiff
			// 
			this.GutterDiff.Location = new System.Drawing.Point(159, 95);
			this.GutterDiff.Name = "GutterDiff";
			this.GutterDiff.Size = new System.Drawing.Size(60, 20);
			this.GutterDiff.TabIndex = 16;
			this.GutterDiff.Text = "0";
			// 
			// GutterGrade2
			// 
			this.GutterGrade2.Location = new System.Drawing.Point(59, 94);
			this.GutterGrade2.Name = "GutterGrade2";
			this.GutterGrade2.Size = new System.Drawing.Size(60, 20);
			this.GutterGrade2.TabIndex = 15;
			this.GutterGrade2.Text = "0";
			// 
			// GutterGrade1
			// 
			this.GutterGrade1.Location = new System.Drawing.Point(159, 69);
			this.GutterGrade1.Name = "GutterGrade1";
			this.GutterGrade1.Size = new System.Drawing.Size(60, 20);
			this.GutterGrade1.TabIndex = 14;
			this.GutterGrade1.Text = "0";
			// 
			// GutterOffset
			// 
			this.GutterOffset.Location = new System.Drawing.Point(59, 68);
			this.GutterOffset.Name = "GutterOffset";
			this.GutterOffset.Size = new System.Drawing.Size(60, 20);
			this.GutterOffset.TabIndex = 13;
			this.GutterOffset.Text = "0";
			// 
			// Difference
			// 
			this.Difference.Location = new System.Drawing.Point(59, 42);
			this.Difference.Name = "Difference";
			this.Difference.Size = new System.Drawing.Size(60, 20);
			this.Difference.TabIndex = 12;
			this.Difference.Text = "0";
			// 
			// Distance
			// 
			this.Distance.Location = new System.Drawing.Point(159, 17);
			this.Distance.Name = "Distance";
			this.Distance.Size = new System.Drawing.Size(60, 20);
			this.Distance.TabIndex = 11;
			this.Distance.Text = "0";
			// 
			// Grade
			// 
			this.Grade.Location = new System.Drawing.Point(59, 16);
			this.Grade.Name = "Grade";
			this.Grade.Size = new System.Drawing.Size(60, 20);
			this.Grade.TabIndex = 10;
			this.Grade.Text = "0";
			// 
			// GutterDiffLabel
			// 
			this.GutterDiffLabel.AutoSize = true;
			this.GutterDiffLabel.Location = new System.Drawing.Point(136, 98);
			this.GutterDiffLabel.Name = "GutterDiffLabel";
			this.GutterDiffLabel.Size = new System.Drawing.Size(17, 13);
			this.GutterDiffLabel.TabIndex = 9;
			this.GutterDiffLabel.Text = "Y:";
			this.GutterDiffLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// GutterGrade2Label
			// 
			this.GutterGrade2Label.AutoSize = true;
			this.GutterGrade2Label.Location = new System.Drawing.Point(21, 98);
			this.GutterGrade2Label.Name = "GutterGrade2Label";
			this.GutterGrade2Label.Size = new System.Drawing.Size(32, 13);
			this.GutterGrade2Label.TabIndex = 8;
			this.GutterGrade2Label.Text = "G2%:";
			this.GutterGrade2Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// GutterGrade1Label
			// 
			this.GutterGrade1Label.AutoSize = true;
			this.GutterGrade1Label.Location = new System.Drawing.Point(125, 72);
			this.GutterGrade1Label.Name = "GutterGrade1Label";
			this.GutterGrade1Label.Size = new System.Drawing.Size(32, 13);
			this.GutterGrade1Label.TabIndex = 7;
			this.GutterGrade1Label.Text = "G1%:";
			this.GutterGrade1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// GutterOffsetLabel
			// 
			this.GutterOffsetLabel.AutoSize = true;
			this.GutterOffsetLabel.Location = new System.Drawing.Point(36, 72);
			this.GutterOffsetLabel.Name = "GutterOffsetLabel";
			this.GutterOffsetLabel.Size = new System.Drawing.Size(17, 13);
			this.GutterOffsetLabel.TabIndex = 6;
			this.GutterOffsetLabel.Text = "X:";
			this.GutterOffsetLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DifferenceLabel
			// 
			this.DifferenceLabel.AutoSize = true;
			this.DifferenceLabel.Location = new System.Drawing.Point(36, 45);
			this.DifferenceLabel.Name = "DifferenceLabel";
			this.DifferenceLabel.Size = new System.Drawing.Size(17, 13);
			this.DifferenceLabel.TabIndex = 5;
			this.DifferenceLabel.Text = "Y:";
			this.DifferenceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DistanceLabel
			// 
			this.DistanceLabel.AutoSize = true;
			this.DistanceLabel.Location = new System.Drawing.Point(136, 20);
			this.DistanceLabel.Name = "DistanceLabel";
			this.DistanceLabel.Size = new System.Drawing.Size(17, 13);
			this.DistanceLabel.TabIndex = 4;
			this.DistanceLabel.Text = "Y:";
			this.DistanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// GradeLabel
			// 
			this.GradeLabel.AutoSize = true;
			this.GradeLabel.Location = new System.Drawing.Point(27, 19);
			this.GradeLabel.Name = "GradeLabel";
			this.GradeLabel.Size = new System.Drawing.Size(26, 13);
			this.GradeLabel.TabIndex = 3;
			this.GradeLabel.Text = "G%:";
			this.GradeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// GutterCheck
			// 
			this.GutterCheck.AutoSize = true;
			this.GutterCheck.Location = new System.Drawing.Point(7, 72);
			this.GutterCheck.Name = "GutterCheck";
			this.GutterCheck.Size = new System.Drawing.Size(14, 13);
			this.GutterCheck.TabIndex = 2;
			this.GutterCheck.UseVisualStyleBackColor = true;
			this.GutterCheck.CheckedChanged += new System.EventHandler(this.GutterCheck_CheckedChanged);
			// 
			// DiffCheck
			// 
			this.DiffCheck.AutoSize = true;
			this.DiffCheck.Location = new System.Drawing.Point(7, 45);
			this.DiffCheck.Name = "DiffCheck";
			this.DiffCheck.Size = new System.Drawing.Size(14, 13);
			this.DiffCheck.TabIndex = 1;
			this.DiffCheck.UseVisualStyleBackColor = true;
			this.DiffCheck.CheckedChanged += new System.EventHandler(this.DiffCheck_CheckedChanged);
			// 
			// GradeCheck
			// 
			this.GradeCheck.AutoSize = true;
			this.GradeCheck.Checked = true;
			this.GradeCheck.Location = new System.Drawing.Point(7, 20);
			this.GradeCheck.Name = "GradeCheck";
			this.GradeCheck.Size = new System.Drawing.Size(14, 13);
			this.GradeCheck.TabIndex = 0;
			this.GradeCheck.TabStop = true;
			this.GradeCheck.UseVisualStyleBackColor = true;
			this.GradeCheck.CheckedChanged += new System.EventHandler(this.GradeCheck_CheckedChanged);
			// 
			// EnterManually
			// 
			this.EnterManually.AutoSize = true;
			this.EnterManually.Location = new System.Drawing.Point(160, 20);
			this.EnterManually.Name = "EnterManually";
			this.EnterManually.Size = new System.Drawing.Size(95, 17);
			this.EnterManually.TabIndex = 1;
			this.EnterManually.Text = "Enter Manually";
			this.EnterManually.UseVisualStyleBackColor = true;
			// 
			// FromProfile
			// 
			this.FromProfile.AutoSize = true;
			this.FromProfile.Checked = true;
			this.FromProfile.Location = new System.Drawing.Point(16, 20);
			this.FromProfile.Name = "FromProfile";
			this.FromProfile.Size = new System.Drawing.Size(138, 17);
			this.FromProfile.TabIndex = 0;
			this.FromProfile.TabStop = true;
			this.FromProfile.Text = "Based on Neighbor Prof";
			this.FromProfile.UseVisualStyleBackColor = true;
			// 
			// GroupBox3
			// 
			this.GroupBox3.Controls.Add(this.GradeLayer);
			this.GroupBox3.Controls.Add(this.MarkerLayer);
			this.GroupBox3.Controls.Add(this.Label4);
			this.GroupBox3.Controls.Add(this.Label3);
			this.GroupBox3.Location = new System.Drawing.Point(7, 206);
			this.GroupBox3.Name = "GroupBox3";
			this.GroupBox3.Size = new System.Drawing.Size(296, 93);
			this.GroupBox3.TabIndex = 20;
			this.GroupBox3.TabStop = false;
			this.GroupBox3.Text = "Layer Settings";
			// 
			// GradeLayer
			// 
			this.GradeLayer.FormattingEnabled = true;
			this.GradeLayer.Location = new System.Drawing.Point(48, 55);
			this.GradeLayer.Name = "GradeLayer";
			this.GradeLayer.Size = new System.Drawing.Size(241, 21);
			this.GradeLayer.Sorted = true;
			this.GradeLayer.TabIndex = 3;
			// 
			// MarkerLayer
			// 
			this.MarkerLayer.FormattingEnabled = true;
			this.MarkerLayer.Location = new System.Drawing.Point(48, 28);
			this.MarkerLayer.Name = "MarkerLayer";
			this.MarkerLayer.Size = new System.Drawing.Size(241, 21);
			this.MarkerLayer.Sorted = true;
			this.MarkerLayer.TabIndex = 2;
			// 
			// Label4
			// 
			this.Label4.AutoSize = true;
			this.Label4.Location = new System.Drawing.Point(5, 58);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(39, 13);
			this.Label4.TabIndex = 1;
			this.Label4.Text = "Grade:";
			// 
			// Label3
			// 
			this.Label3.AutoSize = true;
			this.Label3.Location = new System.Drawing.Point(5, 31);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(43, 13);
			this.Label3.TabIndex = 0;
			this.Label3.Text = "Marker:";
			this.Label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// GroupBox2
			// 
			this.GroupBox2.Controls.Add(this.GradeLineLengthLabel);
			this.GroupBox2.Controls.Add(this.GradeLineLength);
			this.GroupBox2.Controls.Add(this.InstantGrade);
			this.GroupBox2.Location = new System.Drawing.Point(7, 109);
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.Size = new System.Drawing.Size(295, 78);
			this.GroupBox2.TabIndex = 19;
			this.GroupBox2.TabStop = false;
			this.GroupBox2.Text = "Grade Settings";
			// 
			// GradeLineLengthLabel
			// 
			this.GradeLineLengthLabel.AutoSize = true;
			this.GradeLineLengthLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.GradeLineLengthLabel.Location = new System.Drawing.Point(45, 49);
			this.GradeLineLengthLabel.Name = "GradeLineLengthLabel";
			this.GradeLineLengthLabel.Size = new System.Drawing.Size(66, 13);
			this.GradeLineLengthLabel.TabIndex = 6;
			this.GradeLineLengthLabel.Text = "Line Length:";
			// 
			// GradeLineLength
			// 
			this.GradeLineLength.Location = new System.Drawing.Point(123, 46);
			this.GradeLineLength.Name = "GradeLineLength";
			this.GradeLineLength.Size = new System.Drawing.Size(65, 20);
			this.GradeLineLength.TabIndex = 5;
			// 
			// InstantGrade
			// 
			this.InstantGrade.AutoSize = true;
			this.InstantGrade.Location = new System.Drawing.Point(15, 19);
			this.InstantGrade.Name = "InstantGrade";
			this.InstantGrade.Size = new System.Drawing.Size(191, 17);
			this.InstantGrade.TabIndex = 0;
			this.InstantGrade.Text = "Draw Line for Instantaneous Grade";
			this.InstantGrade.UseVisualStyleBackColor = true;
			this.InstantGrade.CheckedChanged += new System.EventHandler(this.InstantGrade_CheckedChanged);
			// 
			// GroupBox1
			// 
			this.GroupBox1.Controls.Add(this.CircleDiaText);
			this.GroupBox1.Controls.Add(this.CircleDia);
			this.GroupBox1.Controls.Add(this.UseBlock);
			this.GroupBox1.Controls.Add(this.UseCircle);
			this.GroupBox1.Controls.Add(this.UsePoint);
			this.GroupBox1.Location = new System.Drawing.Point(12, 12);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(291, 77);
			this.GroupBox1.TabIndex = 18;
			this.GroupBox1.TabStop = false;
			this.GroupBox1.Text = "Marker Type";
			// 
			// CircleDiaText
			// 
			this.CircleDiaText.AutoSize = true;
			this.CircleDiaText.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.CircleDiaText.Location = new System.Drawing.Point(31, 51);
			this.CircleDiaText.Name = "CircleDiaText";
			this.CircleDiaText.Size = new System.Drawing.Size(81, 13);
			this.CircleDiaText.TabIndex = 4;
			this.CircleDiaText.Text = "Circle Diameter:";
			// 
			// CircleDia
			// 
			this.CircleDia.Location = new System.Drawing.Point(118, 47);
			this.CircleDia.Name = "CircleDia";
			this.CircleDia.Size = new System.Drawing.Size(65, 20);
			this.CircleDia.TabIndex = 3;
			// 
			// UseBlock
			// 
			this.UseBlock.AutoSize = true;
			this.UseBlock.Location = new System.Drawing.Point(175, 20);
			this.UseBlock.Name = "UseBlock";
			this.UseBlock.Size = new System.Drawing.Size(52, 17);
			this.UseBlock.TabIndex = 2;
			this.UseBlock.Text = "Block";
			this.UseBlock.UseVisualStyleBackColor = true;
			this.UseBlock.CheckedChanged += new System.EventHandler(this.UseBlock_CheckedChanged);
			// 
			// UseCircle
			// 
			this.UseCircle.AutoSize = true;
			this.UseCircle.Location = new System.Drawing.Point(118, 20);
			this.UseCircle.Name = "UseCircle";
			this.UseCircle.Size = new System.Drawing.Size(51, 17);
			this.UseCircle.TabIndex = 1;
			this.UseCircle.Text = "Circle";
			this.UseCircle.UseVisualStyleBackColor = true;
			this.UseCircle.CheckedChanged += new System.EventHandler(this.UseCircle_CheckedChanged);
			// 
			// UsePoint
			// 
			this.UsePoint.AutoSize = true;
			this.UsePoint.Checked = true;
			this.UsePoint.Location = new System.Drawing.Point(16, 20);
			this.UsePoint.Name = "UsePoint";
			this.UsePoint.Size = new System.Drawing.Size(96, 17);
			this.UsePoint.TabIndex = 0;
			this.UsePoint.TabStop = true;
			this.UsePoint.Text = "AutoCAD Point";
			this.UsePoint.UseVisualStyleBackColor = true;
			this.UsePoint.CheckedChanged += new System.EventHandler(this.UsePoint_CheckedChanged);
			// 
			// CALTANORWebPlug
			// 
			this.CALTANORWebPlug.AutoSize = true;
			this.CALTANORWebPlug.Location = new System.Drawing.Point(380, 310);
			this.CALTANORWebPlug.Name = "CALTANORWebPlug";
			this.CALTANORWebPlug.Size = new System.Drawing.Size(111, 13);
			this.CALTANORWebPlug.TabIndex = 17;
			this.CALTANORWebPlug.TabStop = true;
			this.CALTANORWebPlug.Text = "www.toolvendor.example";
			this.CALTANORWebPlug.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.CALTANORWebPlug_LinkClicked);
			// 
			// CALTANOREmailPlug
			// 
			this.CALTANOREmailPlug.AutoSize = true;
			this.CALTANOREmailPlug.Location = new System.Drawing.Point(63, 310);
			this.CALTANOREmailPlug.Name = "CALTANOREmailPlug";
			this.CALTANOREmailPlug.Size = new System.Drawing.Size(112, 13);
			this.CALTANOREmailPlug.TabIndex = 16;
			this.CALTANOREmailPlug.TabStop = true;
			this.CALTANOREmailPlug.Text = "info@toolvendor.example";
			this.CALTANOREmailPlug.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.CALTANOREmailPlug_LinkClicked);
			// 
			// Cancel
			// 
			this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel.Location = new System.Drawing.Point(271, 305);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(75, 23);
			this.Cancel.TabIndex = 15;
			this.Cancel.Tag = "yes";
			this.Cancel.Text = "Cancel";
			this.Cancel.UseVisualStyleBackColor = true;
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// OkayButton
			// 
			this.OkayButton.Location = new System.Drawing.Point(212, 305);
			this.OkayButton.Name = "OkayButton";
			this.OkayButton.Size = new System.Drawing.Size(53, 23);
			this.OkayButton.TabIndex = 14;
			this.OkayButton.Text = "OK";
			this.OkayButton.UseVisualStyleBackColor = true;
			this.OkayButton.Click += new System.EventHandler(this.OkayButton_Click);
			// 
			// ProfileMarkers
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(584, 352);
			this.Controls.Add(this.MessageLabel);
			this.Controls.Add(this.GroupBox4);
			this.Controls.Add(this.GroupBox3);
			this.Controls.Add(this.GroupBox2);
			this.Controls.Add(this.GroupBox1);
			this.Controls.Add(this.CALTANORWebPlug);
			this.Controls.Add(this.CALTANOREmailPlug);
			this.Controls.Add(this.Cancel);
			this.Controls.Add(this.OkayButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "ProfileMarkers";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CALTANOR Tools Profile Markers Settings";
			this.GroupBox4.ResumeLayout(false);
			this.GroupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ElevationImage)).EndInit();
			this.GroupBox5.ResumeLayout(false);
			this.GroupBox5.PerformLayout();
			this.GroupBox3.ResumeLayout(false);
			this.GroupBox3.PerformLayout();
			this.GroupBox2.ResumeLayout(false);
			this.GroupBox2.PerformLayout();
			this.GroupBox1.ResumeLayout(false);
			this.GroupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		internal System.Windows.Forms.Label MessageLabel;
		internal System.Windows.Forms.GroupBox GroupBox4;
		internal System.Windows.Forms.PictureBox ElevationImage;
		internal System.Windows.Forms.GroupBox GroupBox5;
		internal System.Windows.Forms.TextBox GutterDiff;
		internal System.Windows.Forms.TextBox GutterGrade2;
		internal System.Windows.Forms.TextBox GutterGrade1;
		internal System.Windows.Forms.TextBox GutterOffset;
		internal System.Windows.Forms.TextBox Difference;
		internal System.Windows.Forms.TextBox Distance;
		internal System.Windows.Forms.TextBox Grade;
		internal System.Windows.Forms.Label GutterDiffLabel;
		internal System.Windows.Forms.Label GutterGrade2Label;
		internal System.Windows.Forms.Label GutterGrade1Label;
		internal System.Windows.Forms.Label GutterOffsetLabel;
		internal System.Windows.Forms.Label DifferenceLabel;
		internal System.Windows.Forms.Label DistanceLabel;
		internal System.Windows.Forms.Label GradeLabel;
		internal System.Windows.Forms.RadioButton GutterCheck;
		internal System.Windows.Forms.RadioButton DiffCheck;
		internal System.Windows.Forms.RadioButton GradeCheck;
		internal System.Windows.Forms.RadioButton EnterManually;
		internal System.Windows.Forms.RadioButton FromProfile;
		internal System.Windows.Forms.GroupBox GroupBox3;
		internal System.Windows.Forms.ComboBox GradeLayer;
		internal System.Windows.Forms.ComboBox MarkerLayer;
		internal System.Windows.Forms.Label Label4;
		internal System.Windows.Forms.Label Label3;
		internal System.Windows.Forms.GroupBox GroupBox2;
		internal System.Windows.Forms.Label GradeLineLengthLabel;
		internal System.Windows.Forms.TextBox GradeLineLength;
		internal System.Windows.Forms.CheckBox InstantGrade;
		internal System.Windows.Forms.GroupBox GroupBox1;
		internal System.Windows.Forms.Label CircleDiaText;
		internal System.Windows.Forms.TextBox CircleDia;
		internal System.Windows.Forms.RadioButton UseBlock;
		internal System.Windows.Forms.RadioButton UseCircle;
		internal System.Windows.Forms.RadioButton UsePoint;
		internal System.Windows.Forms.LinkLabel CALTANORWebPlug;
		internal System.Windows.Forms.LinkLabel CALTANOREmailPlug;
		internal System.Windows.Forms.Button Cancel;
		internal System.Windows.Forms.Button OkayButton;
	}
}
