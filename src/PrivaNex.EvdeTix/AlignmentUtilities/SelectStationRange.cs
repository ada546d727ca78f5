/*
 * Shows a modal dialog that asks for a beginning and an ending station on an alignment. The dialog
 * opens filled with the alignment's full range. GetStationRange is the entry point. It stores the
 * unrounded alignment limits in static fields, fills the two text boxes with those limits rounded
 * to the drawing's station precision, and blocks on ShowDialog. OkayButton_Click checks the typed
 * text against the same static limits and writes accepted values into the static StationRange
 * array. GetStationRange returns that array only when the dialog result is OK. The profile
 * argument is accepted but never read.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace PrivaNex.EvdeTix.AlignmentUtilities {
    public partial class SelectStationRange : Form {
        /// <summary>
        /// Only GetStationRange sets the static limits and result array, so an instance shown any
        /// other way validates against whatever those fields last held.
        /// </summary>
        public SelectStationRange( ) {
            InitializeComponent( );
        }

        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode( )]
        protected override void Dispose( bool disposing ) {
            if( disposing && components != null ) {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        private IContainer components = null;

        internal Button OkayButton;
        internal Button Cancel;
        internal TextBox EndingStation;
        internal TextBox BeginningStation;
        internal Label Label3;
        internal Label Label2;
        internal Label SelectedAlignment;
        internal Label Label1;
        internal LinkLabel CALTANOREmailPlug;
        internal LinkLabel CALTANORWebPlug;
        /// <summary>
        /// These fields are static so GetStationRange can set them before ShowDialog and the click
        /// handler can read them without a reference back to the caller.
        /// </summary>
        private static double InitStartStation;
        private static double InitEndStation;
        private static double[] StationRange;

        /// <summary>
        /// Shows the form modally and returns the chosen start and end station, or null if the user
        /// cancels or closes the form.
        /// </summary>
        public static double[] GetStationRange( PrivaNex.Civil3D.Objects.AlignmentBase al,
                                                PrivaNex.Civil3D.Objects.ProfileBase  pr ) {
            SelectStationRange form = new SelectStationRange( );

            // A fresh array on each call, because the static field outlives the form and would
            // otherwise keep the previous result.
            StationRange = new Double[2];

            // Station precision from the drawing's ambient settings; the fields are prefilled
            // rounded to it, so an alignment starting at 0.0004 with precision 2 shows "0".
            int       stationPrecision = (int)Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument.Settings.DrawingSettings.AmbientSettings.Station.Precision.Value;
            form.SelectedAlignment.Text = al.Name;

            // The unrounded limits are kept; the OK check rounds them and the typed values to the
            // same precision, so the prefilled text passes.
            InitStartStation = al.Alignment.StartingStation;
            form.BeginningStation.Text = Math.Round( al.Alignment.StartingStation, stationPrecision ).ToString( );

            InitEndStation = al.Alignment.EndingStation;
            form.EndingStation.Text = Math.Round( al.Alignment.EndingStation, stationPrecision ).ToString( );

            // Closing with the title-bar button skips both handlers; only OK sets the OK result.
            DialogResult result = form.ShowDialog( );
            // The result is read before Dispose, and StationRange is static, so both outlive the
            // disposed form.
            form.Dispose( );

            return result == DialogResult.OK ? StationRange : null;
        }

        /// <summary>
        /// Nothing is checked while typing; all validation waits for the OK click.
        /// </summary>
        private void BeginningStation_TextChanged( object sender, EventArgs e ) {

        }

        private void EndingStation_TextChanged( object sender, EventArgs e ) {

        }

        /// <summary>
        /// The designer gives this button DialogResult.Cancel, so ShowDialog returns Cancel after
        /// this handler runs.
        /// </summary>
        private void Cancel_Click( object sender, EventArgs e ) {
            // Null tells the caller the dialog was cancelled.
            StationRange = null;
            Close( );
        }

        private void OkayButton_Click( object sender, EventArgs e ) {
            // The precision is read again here, so the check rounds with the setting that is
            // current when OK is pressed.
            int stationPrecision = (int)Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument.Settings.DrawingSettings.AmbientSettings.Station.Precision.Value;

            // Both sides are rounded before comparing. At precision 2 with a start of 0.0004, the
            // limit is 0, so a typed -0.001 rounds to 0 and passes. The unrounded -0.001 is what
            // gets stored. A space anywhere in the text is rejected, including a leading or
            // trailing space.
            if( BeginningStation.Text.Contains( " " )
             || !double.TryParse( BeginningStation.Text, out _ )
             || Math.Round( Convert.ToDouble( BeginningStation.Text ),
                            stationPrecision ) < Math.Round( InitStartStation,
                                                             stationPrecision )
             || EndingStation.Text.Contains( " " )
             || !double.TryParse( EndingStation.Text, out _ )
             || Math.Round( Convert.ToDouble( EndingStation.Text ),
                            stationPrecision ) > Math.Round( InitEndStation,
                                                             stationPrecision ) ) {
                MessageBox.Show( "Please enter a station between "
                               + Math.Round( InitStartStation, stationPrecision )
                               + " and "
                               + Math.Round( InitEndStation,   stationPrecision ) );
                // On bad input both fields go back to the full alignment range and the dialog
                // stays open.
                BeginningStation.Text = Math.Round( InitStartStation, stationPrecision ).ToString( );
                EndingStation.Text = Math.Round( InitEndStation,   stationPrecision ).ToString( );
            } else {
                // No check that the start is below the end, so a reversed range is passed back as
                // typed.
                StationRange[ 0 ] = Convert.ToDouble( BeginningStation.Text );
                StationRange[ 1 ] = Convert.ToDouble( EndingStation.Text );
                // GetStationRange tests for this exact result before it returns StationRange.
                DialogResult = DialogResult.OK;
                Close( );
            }
        }

        /// <summary>
        /// The web and e-mail link labels each start a process for a fixed address. No other part
        /// of the form reads them.
        /// </summary>
        private void CALTANORWebPlug_LinkClicked( object                     sender,
                                             LinkLabelLinkClickedEventArgs e ) {
            ProcessStartInfo sInfo = new ProcessStartInfo( "http://www.vendor.example/" );
            Process.Start( sInfo );
        }

        private void CALTANOREmailPlug_LinkClicked( object                     sender,
                                               LinkLabelLinkClickedEventArgs e ) {
            ProcessStartInfo sInfo = new ProcessStartInfo( "mailto:tools@vendor.example" );
            Process.Start( sInfo );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent() {
            OkayButton                                           = new System.Windows.Forms.Button();
            Cancel                                               = new System.Windows.Forms.Button();
            EndingStation                                        = new System.Windows.Forms.TextBox();
            BeginningStation                                     = new System.Windows.Forms.TextBox();
            Label3                                               = new System.Windows.Forms.Label();
            Label2                                               = new System.Windows.Forms.Label();
            SelectedAlignment                                    = new System.Windows.Forms.Label();
            Label1                                               = new System.Windows.Forms.Label();
            CALTANOREmailPlug                                         = new System.Windows.Forms.LinkLabel();
            CALTANORWebPlug                                           = new System.Windows.Forms.LinkLabel();
            SuspendLayout();
            // 
            // OkayButton
            // 
            OkayButton.Location                              = new System.Drawing.Point(263, 115);
            OkayButton.Name                                  = "OkayButton";
            OkayButton.Size                                  = new System.Drawing.Size(78, 23);
            OkayButton.TabIndex                              = 33;
            OkayButton.Text                                  = "OK";
            OkayButton.UseVisualStyleBackColor               = true;
            OkayButton.Click                                += new System.EventHandler(OkayButton_Click);
            // 
            // Cancel
            // 
            Cancel.DialogResult                              = System.Windows.Forms.DialogResult.Cancel;
            Cancel.Location                                  = new System.Drawing.Point(347, 115);
            Cancel.Name                                      = "Cancel";
            Cancel.Size                                      = new System.Drawing.Size(75, 23);
            Cancel.TabIndex                                  = 32;
            Cancel.Tag                                       = "yes";
            Cancel.Text                                      = "Cancel";
            Cancel.UseVisualStyleBackColor                   = true;
            Cancel.Click                                    += new System.EventHandler(Cancel_Click);
            // 
            // EndingStation
            // 
            EndingStation.Font                               = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            EndingStation.Location                           = new System.Drawing.Point(312, 47);
            EndingStation.Name                               = "EndingStation";
            EndingStation.Size                               = new System.Drawing.Size(110, 24);
            EndingStation.TabIndex                           = 31;
            EndingStation.TextChanged                       += new System.EventHandler(EndingStation_TextChanged);
            // 
            // BeginningStation
            // 
            BeginningStation.Font                            = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            BeginningStation.Location                        = new System.Drawing.Point(106, 47);
            BeginningStation.Name                            = "BeginningStation";
            BeginningStation.Size                            = new System.Drawing.Size(110, 24);
            BeginningStation.TabIndex                        = 30;
            BeginningStation.TextChanged                    += new System.EventHandler(BeginningStation_TextChanged);
            // 
            // Label3
            // 
            Label3.AutoSize                                  = true;
            Label3.Location                                  = new System.Drawing.Point(227, 54);
            Label3.Name                                      = "Label3";
            Label3.Size                                      = new System.Drawing.Size(79, 13);
            Label3.TabIndex                                  = 29;
            Label3.Text                                      = "Ending Station:";
            // 
            // Label2
            // 
            Label2.AutoSize                                  = true;
            Label2.Location                                  = new System.Drawing.Point(7, 54);
            Label2.Name                                      = "Label2";
            Label2.Size                                      = new System.Drawing.Size(93, 13);
            Label2.TabIndex                                  = 28;
            Label2.Text                                      = "Beginning Station:";
            // 
            // SelectedAlignment
            // 
            SelectedAlignment.Font                           = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            SelectedAlignment.Location                       = new System.Drawing.Point(69, 14);
            SelectedAlignment.Name                           = "SelectedAlignment";
            SelectedAlignment.Size                           = new System.Drawing.Size(274, 23);
            SelectedAlignment.TabIndex                       = 27;
            SelectedAlignment.Text                           = "SELECTEDALIGNMENT";
            // 
            // Label1
            // 
            Label1.AutoSize                                  = true;
            Label1.Location                                  = new System.Drawing.Point(7, 18);
            Label1.Name                                      = "Label1";
            Label1.Size                                      = new System.Drawing.Size(56, 13);
            Label1.TabIndex                                  = 26;
            Label1.Text                                      = "Alignment:";
            // 
            // CALTANOREmailPlug
            // 
            CALTANOREmailPlug.AutoSize                            = true;
            CALTANOREmailPlug.Location                            = new System.Drawing.Point(6, 123);
            CALTANOREmailPlug.Name                                = "CALTANOREmailPlug";
            CALTANOREmailPlug.Size                                = new System.Drawing.Size(112, 13);
            CALTANOREmailPlug.TabIndex                            = 25;
            CALTANOREmailPlug.TabStop                             = true;
            CALTANOREmailPlug.Text                                = "info@vendor.example";
            CALTANOREmailPlug.LinkClicked                        += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(CALTANOREmailPlug_LinkClicked);
            // 
            // CALTANORWebPlug
            // 
            CALTANORWebPlug.AutoSize                              = true;
            CALTANORWebPlug.Location                              = new System.Drawing.Point(7, 101);
            CALTANORWebPlug.Name                                  = "CALTANORWebPlug";
            CALTANORWebPlug.Size                                  = new System.Drawing.Size(111, 13);
            CALTANORWebPlug.TabIndex                              = 24;
            CALTANORWebPlug.TabStop                               = true;
            CALTANORWebPlug.Text                                  = "www.vendor.example";
            CALTANORWebPlug.LinkClicked                          += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(CALTANORWebPlug_LinkClicked);
            // 
            // SelectStationRange
            // 
            AutoScaleDimensions                              = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode                                    = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize                                       = new System.Drawing.Size(429, 150);
            Controls.Add(OkayButton);
            Controls.Add(Cancel);
            Controls.Add(EndingStation);
            Controls.Add(BeginningStation);
            Controls.Add(Label3);
            Controls.Add(Label2);
            Controls.Add(SelectedAlignment);
            Controls.Add(Label1);
            Controls.Add(CALTANOREmailPlug);
            Controls.Add(CALTANORWebPlug);
            FormBorderStyle                                  = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Name                                             = "SelectStationRange";
            ShowIcon                                         = false;
            ShowInTaskbar                                    = false;
            StartPosition                                    = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text                                             = "Select Station Range";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
