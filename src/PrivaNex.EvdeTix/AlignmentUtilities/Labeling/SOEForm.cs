/*
 * Lets the user set up station/offset/elevation labels in the active drawing, with the last
 * choices kept in the drawing and optionally in a text file. SOEForm_Load fills the layer and
 * style lists from the drawing's tables and restores 25 positional values, using defaults for any
 * that an older record lacks. It then applies the same enable rules the radio and check handlers
 * apply later. OkayButton_Click validates the inputs and calls AddXRecData, while Save and Load
 * write and read a title line plus the same 25 values. The value order is shared by AddXRecData,
 * PopulateSOESettingsList, SOEForm_Load and LoadSettingsButton_Click, so all four must change
 * together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.Civil.ApplicationServices;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Image = System.Drawing.Image;

using PrivaNex.AutoCAD.Objects;
using PrivaNex.EvdeTix;

namespace PrivaNex.EvdeTix.AlignmentUtilities.Labeling
{

    /// <summary>
    /// Settings dialog for station/offset/elevation labels. It reads its last state from the
    /// "STATION_LABEL_SETTINGS" xrecord and writes that xrecord back on OK. The same values can
    /// also be saved to or loaded from a text file.
    /// </summary>
    public class SOEForm : Form
    {

        internal Button LoadSettingsButton;
        internal Button SaveSettingsButton;
        internal GroupBox GroupBox1;
        internal PictureBox LeaderTypePicBox;
        internal Label OffsetDistText;
        /// <summary>
        /// Y offset box, labelled "Y Offset:" in the designer and stored as setting 14. It is
        /// enabled only when the leader type is None.
        /// </summary>
        internal TextBox OffsetDist;
        internal Label OffsetDistText2;
        /// <summary>
        /// X offset box, labelled "X Offset:" and stored as setting 18. It is enabled for the
        /// Polyline and None leader types and disabled for the AutoCAD leader.
        /// </summary>
        internal TextBox OffsetDist2;
        internal CheckBox UseArrow;
        internal CheckBox Offset;
        internal CheckBox DraftLine;
        internal Label ArrowSizeText;
        internal TextBox ArrowSize;
        /// <summary>
        /// The None leader option is stored as leader code 2. Readers also map any code other than
        /// 0 or 1 to this option.
        /// </summary>
        internal RadioButton None;
        internal RadioButton Polyline;
        internal RadioButton AcadLeader;
        internal GroupBox LabelContentsFrame;
        internal TextBox Below;
        internal Label Label5;
        internal Button TextBelow;
        internal TextBox Above;
        internal Label Label11;
        /// <summary>
        /// Field picker for the label templates. Its Tag holds "0" until the first selection and
        /// "1" after that, and TextAbove_Click and TextBelow_Click test that flag.
        /// </summary>
        internal ListBox DataBox;
        internal Button TextAbove;
        internal GroupBox TextDimStyleFrame;
        /// <summary>
        /// The style combos use DropDownList, so their Text can only be the text of a listed item.
        /// DimStyleCombo is setting 24 and TextStyleCombo is setting 23.
        /// </summary>
        internal ComboBox DimStyleCombo;
        internal ComboBox TextStyleCombo;
        internal Label Label6;
        internal Label Label7;
        internal GroupBox LayerFrame;
        /// <summary>
        /// The three layer combos are editable, so they accept a typed name that is not in the
        /// list. OkayButton_Click checks each name with Layer.NameIsValid before anything is
        /// stored.
        /// </summary>
        internal ComboBox BelowLayer;
        internal Label BelowLayerText;
        internal ComboBox AboveLayer;
        internal ComboBox PointsLayer;
        internal Label AboveLayerText;
        internal Label Label3;
        internal GroupBox GroupBox4;
        internal PictureBox EditElevPicBox;
        internal GroupBox GroupBox5;
        /// <summary>
        /// The gutter inputs are stored as settings 19 to 22 in the order GutterOffset,
        /// GutterGrade1, GutterGrade2, GutterDiff, which is not the order they are declared here.
        /// </summary>
        internal TextBox GutterDiff;
        internal TextBox GutterGrade2;
        internal TextBox GutterGrade1;
        internal TextBox GutterOffset;
        internal TextBox Difference;
        internal TextBox Distance;
        internal TextBox Grade;
        internal Label GutterDiffLabel;
        internal Label GutterGrade2Label;
        internal Label GutterGrade1Label;
        internal Label GutterOffsetLabel;
        internal Label DifferenceText;
        internal Label DistanceText;
        internal Label GradeText;
        /// <summary>
        /// The three edit-by options are stored as setting 9, with GradeCheck as 0, DiffCheck as 1
        /// and GutterCheck as 2. Any other stored value selects GutterCheck on read.
        /// </summary>
        internal RadioButton GutterCheck;
        internal RadioButton DiffCheck;
        internal RadioButton GradeCheck;
        internal RadioButton EnterManually;
        /// <summary>
        /// Setting 8 holds 0 for FromProfile and 1 for EnterManually. Readers treat any nonzero
        /// value as EnterManually.
        /// </summary>
        internal RadioButton FromProfile;
        internal Label Label1;
        internal TextBox CorridorWidth;
        internal CheckBox SetPoints;
        internal CheckBox CreateLabels;
        /// <summary>
        /// The form's only channel for validation and load errors; no message boxes are shown.
        /// DataBox_SelectedIndexChanged clears it.
        /// </summary>
        internal Label MessageLabel;
        internal LinkLabel CALTANORWebPlug;
        internal LinkLabel CALTANOREmailPlug;
        internal Button Cancel;
        internal Button OkayButton;
        /// <summary>
        /// Holds one string per setting, in the same order as the xrecord entries, so the file and
        /// drawing layouts stay aligned. PopulateSOESettingsList rebuilds it before every save.
        /// </summary>
        private readonly List<string> SOESettingsList = new List<string>();
        private IContainer components = null;

        /// <summary>
        /// The constructor only builds the controls. The drawing is first read in SOEForm_Load,
        /// when the Load event fires.
        /// </summary>
        public SOEForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the style and layer lists first, then restores stored values, then sets which
        /// controls are enabled. The restore has to come after the lists are filled, because the
        /// style combos only accept text that matches an item already in the list.
        /// </summary>
        private void SOEForm_Load(object sender, EventArgs e)
        {
            // Add Dummy Layers
            PointsLayer.Items.Add("*Current*");
            AboveLayer.Items.Add("*Current*");
            BelowLayer.Items.Add("*Current*");
            TextStyleCombo.Items.Add("*Current*");
            DimStyleCombo.Items.Add("*Current*");

            // Add Layers to Comboboxes
            foreach (Layer layer in new Layers(AcAp.DocumentManager.MdiActiveDocument))
            {
                // The same Layer object goes into all three lists. With no DisplayMember set, each
                // combo shows the object's ToString text, and that text is what PointsLayer.Text
                // and the others hold after a pick.
                PointsLayer.Items.Add(layer);
                AboveLayer.Items.Add(layer);
                BelowLayer.Items.Add(layer);
            }

            // Add Text Styles to combobox
            foreach (TextStyle style in new TextStyles(AcAp.DocumentManager.MdiActiveDocument))
            {
                // TextStyleCombo and DimStyleCombo are Sorted, so insertion order does not matter.
                // Restoring later finds items by their text with FindString.
                TextStyleCombo.Items.Add(style);
            }

            // Add Dim Styles to combobox
            foreach (DimStyle style in new DimStyles(AcAp.DocumentManager.MdiActiveDocument))
            {
                DimStyleCombo.Items.Add(style);
            }

            // Check if settings exist
            if (EvdeTixUtil.CheckforXrecord("STATION_LABEL_SETTINGS"))
            {
                //Get the last used settings
                Database acCurDb = AcAp.DocumentManager.MdiActiveDocument.Database;

                // Start a transaction
                TransactionManager myTM = acCurDb.TransactionManager;
                // The document is locked because the form can be shown outside a command context,
                // where reading the database needs a lock.
                using (AcAp.DocumentManager.MdiActiveDocument.LockDocument())
                {
                    // The transaction is opened inside the document lock and disposed by its using
                    // block, so it ends before the lock is released.
                    using (Transaction myT = myTM.StartTransaction())
                    {
                        // Open the Dictionary
                        DBDictionary dbNamedDict = (DBDictionary)myT.GetObject(acCurDb.NamedObjectsDictionaryId, OpenMode.ForRead);
                        // GetAt throws for a key that is absent, so this line needs both the
                        // EVDETIX_SETTINGS dictionary and its STATION_LABEL_SETTINGS entry to
                        // exist. The check before the lock is what this path relies on.
                        DBDictionary dbSettingsDict = (DBDictionary)myT.GetObject(dbNamedDict.GetAt("EVDETIX_SETTINGS"), OpenMode.ForRead);

                        // Get the data
                        Xrecord xRec = (Xrecord)myT.GetObject(dbSettingsDict.GetAt("STATION_LABEL_SETTINGS"), OpenMode.ForRead);
                        // The values are copied out into an array so they can still be read after
                        // the transaction is committed.
                        TypedValue[] Data = xRec.Data.AsArray();
                        // Close the transaction
                        myT.Commit();

                        if (EvdeTixUtil.CheckforXrecord("STATION_LABEL_SETTINGS"))
                        {
                            // Entries are read by position, not by type code. Index n here must
                            // mean the same setting as data[n] in AddXRecData.
                            if (Convert.ToInt32(Data[0].Value) == 1) { CreateLabels.Checked = true; } else { CreateLabels.Checked = false; }
                            // Each assignment fires the CreateLabels and SetPoints handlers, which
                            // keep at least one box checked. Trace a stored pair of 0 and 0:
                            // CreateLabels goes false and SetPoints is forced true. SetPoints then
                            // goes false and CreateLabels is forced back true, so the form ends
                            // with labels on and points off.
                            if (Convert.ToInt32(Data[1].Value) == 1) { SetPoints.Checked = true; } else { SetPoints.Checked = false; }

                            // The leader type is stored as 0 for an AutoCAD leader, 1 for a
                            // polyline and anything else for None. Any value that isn't 0 or 1
                            // falls through to None.
                            if (Convert.ToInt32(Data[2].Value) == 0)
                            {
                                AcadLeader.Checked = true;
                            }
                            else if (Convert.ToInt32(Data[2].Value) == 1)
                            {
                                Polyline.Checked = true;
                            }
                            else
                            {
                                None.Checked = true;
                            }

                            // The line option is stored as 0 for neither, 1 for draw line and
                            // anything else for offset. Draw line and offset are never stored as
                            // both set.
                            if (Convert.ToInt32(Data[3].Value) == 0) { DraftLine.Checked = false; Offset.Checked = false; }
                            else if (Convert.ToInt32(Data[3].Value) == 1) { DraftLine.Checked = true; } else { Offset.Checked = true; }

                            // Setting DraftLine true above fires DraftLine_CheckedChanged, which
                            // unchecks and disables Offset, so the stored code 1 never leaves both
                            // boxes checked. Setting UseArrow fires its own handler, which enables
                            // or disables ArrowSize to match.
                            if (Convert.ToInt32(Data[4].Value) == 1) { UseArrow.Checked = true; } else { UseArrow.Checked = false; }
                            // Stored text goes back unchanged, with no numeric check.
                            // OkayButton_Click checks these fields again before the next write.
                            ArrowSize.Text = Data[5].Value.ToString();
                            Above.Text = Data[6].Value.ToString();
                            Below.Text = Data[7].Value.ToString();

                            // Checking EnterManually takes the check from FromProfile, which fires
                            // FromProfile_CheckedChanged. Checking FromProfile when the designer
                            // already has it checked fires nothing.
                            if (Convert.ToInt32(Data[8].Value) == 0) { FromProfile.Checked = true; } else { EnterManually.Checked = true; }
                            // For example, a stored 2, or any value other than 0 or 1, selects
                            // GutterCheck. Its CheckedChanged handler then enables the four gutter
                            // inputs and shows the third picture.
                            if (Convert.ToInt32(Data[9].Value) == 0) { GradeCheck.Checked = true; } else
                                if (Convert.ToInt32(Data[9].Value) == 1) { DiffCheck.Checked = true; } else { GutterCheck.Checked = true; }
                            Grade.Text = Data[10].Value.ToString();
                            Distance.Text = Data[11].Value.ToString();
                            Difference.Text = Data[12].Value.ToString();

                            // PointsLayer is editable, so a layer name missing from this drawing
                            // is still shown as stored. It is only checked by Layer.NameIsValid on
                            // OK.
                            PointsLayer.Text = Data[13].Value.ToString();
                            // Older xrecords can be shorter, so each block of later entries is
                            // guarded by the array's upper bound. When an entry is missing, a
                            // default takes its place. For example, with a text height of 2.5 the
                            // fallback Y offset is 0.9 × 2.5 = 2.25.
                            if (Data.GetUpperBound(0) >= 14) OffsetDist.Text = Data[14].Value.ToString();
                            else OffsetDist.Text = (0.9 * TextStyle.GetHeight()).ToString();

                            // Entries 15–17 were added as a group, so an upper bound of at least
                            // 17 means all three are present.
                            if (Data.GetUpperBound(0) >= 17)
                            {
                                CorridorWidth.Text = Data[15].Value.ToString();
                                AboveLayer.Text = Data[16].Value.ToString();
                                BelowLayer.Text = Data[17].Value.ToString();
                            }
                            else
                            {
                                // Records without entries 15 to 17 keep the designer's
                                // CorridorWidth of "100" and reset both label layers to the
                                // current layer.
                                AboveLayer.Text = "*Current*";
                                BelowLayer.Text = "*Current*";
                            }

                            // Entries 18–24 form the newest group. The X offset fallback is half
                            // the text height, so a height of 2.5 gives 1.25.
                            if (Data.GetUpperBound(0) >= 24)
                            {
                                OffsetDist2.Text = Data[18].Value.ToString();
                                GutterOffset.Text = Data[19].Value.ToString();
                                GutterGrade1.Text = Data[20].Value.ToString();
                                GutterGrade2.Text = Data[21].Value.ToString();
                                GutterDiff.Text = Data[22].Value.ToString();
                                // The text and dim style combos are DropDownList, so Text only
                                // takes a value that matches an item. FindString does a prefix
                                // match, and when it finds nothing the combo falls back to
                                // "*Current*".
                                if (TextStyleCombo.FindString(Data[23].Value.ToString()) != -1) TextStyleCombo.Text = Data[23].Value.ToString();
                                else TextStyleCombo.Text = "*Current*";
                                if (DimStyleCombo.FindString(Data[24].Value.ToString()) != -1) DimStyleCombo.Text = Data[24].Value.ToString();
                                else DimStyleCombo.Text = "*Current*";
                            }
                            else
                            {
                                OffsetDist2.Text = (0.5 * TextStyle.GetHeight()).ToString();
                                TextStyleCombo.Text = "*Current*";
                                DimStyleCombo.Text = "*Current*";
                            }
                        }
                    }
                }
            }
            else
            {
                // Default values for new users
                OffsetDist.Text = (0.9 * TextStyle.GetHeight()).ToString();
                OffsetDist2.Text = (0.5 * TextStyle.GetHeight()).ToString();
                // Only metric drawings change the default arrow size, to 3. Every other unit
                // setting keeps the designer value of 5.
                if (CivilApplication.ActiveDocument.Settings.DrawingSettings.UnitZoneSettings.DrawingUnits == Autodesk.Civil.Settings.DrawingUnitType.Meters)
                {
                    ArrowSize.Text = "3";
                }
                PointsLayer.Text = "*Current*"; AboveLayer.Text = "*Current*"; BelowLayer.Text = "*Current*";
                TextStyleCombo.Text = "*Current*"; DimStyleCombo.Text = "*Current*";
            }

            // The enabled state and picture are set again here even though the radio handlers also
            // set them. Setting Checked to a value it already has, such as the designer default
            // GradeCheck, raises no CheckedChanged event, so the handlers would not run.
            if (GradeCheck.Checked)
            {
                // The resource name must match the embedded name exactly or
                // GetManifestResourceStream returns null and the image load fails. The stream is
                // left open because an image made by Image.FromStream needs its stream for as long
                // as it lives.
                Assembly Asm = Assembly.GetExecutingAssembly();
                Stream TmpStream = Asm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.el1.PNG");
                EditElevPicBox.Image = Image.FromStream(TmpStream);
                // Grade mode leaves only Grade and Distance enabled, because the designer creates
                // every input enabled and this block turns off the rest.
                Difference.Enabled = false;
                DifferenceText.Enabled = false;
                GutterOffset.Enabled = false;
                GutterOffsetLabel.Enabled = false;
                GutterGrade1.Enabled = false;
                GutterGrade1Label.Enabled = false;
                GutterGrade2.Enabled = false;
                GutterGrade2Label.Enabled = false;
                GutterDiff.Enabled = false;
                GutterDiffLabel.Enabled = false;
            }
            else if (DiffCheck.Checked)
            {
                Assembly Asm = Assembly.GetExecutingAssembly();
                Stream TmpStream = Asm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.el2.PNG");
                EditElevPicBox.Image = Image.FromStream(TmpStream);
                // Difference mode leaves only the Difference input and its label enabled.
                Grade.Enabled = false;
                GradeText.Enabled = false;
                Distance.Enabled = false;
                DistanceText.Enabled = false;
                GutterOffset.Enabled = false;
                GutterOffsetLabel.Enabled = false;
                GutterGrade1.Enabled = false;
                GutterGrade1Label.Enabled = false;
                GutterGrade2.Enabled = false;
                GutterGrade2Label.Enabled = false;
                GutterDiff.Enabled = false;
                GutterDiffLabel.Enabled = false;
            }
            else
            {
                Assembly Asm = Assembly.GetExecutingAssembly();
                Stream TmpStream = Asm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.el3.PNG");
                EditElevPicBox.Image = Image.FromStream(TmpStream);
                // Gutter mode leaves the four gutter inputs enabled and turns off the grade and
                // difference inputs.
                Difference.Enabled = false;
                DifferenceText.Enabled = false;
                Grade.Enabled = false;
                GradeText.Enabled = false;
                Distance.Enabled = false;
                DistanceText.Enabled = false;
            }

            // The same applies to the leader type: AcadLeader is checked in the designer, so
            // restoring 0 does not fire its handler.
            if (AcadLeader.Checked)
            {
                Assembly Asm = Assembly.GetExecutingAssembly();
                Stream TmpStream = Asm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.acadldr.PNG");
                LeaderTypePicBox.Image = Image.FromStream(TmpStream);
                // With the AutoCAD leader, every line, arrow and offset option is disabled. Only
                // one label layer applies, so the upper-layer caption becomes "Label:" and the
                // lower-layer controls are disabled.
                DraftLine.Enabled = false;
                UseArrow.Enabled = false;
                ArrowSize.Enabled = false;
                ArrowSizeText.Enabled = false;
                Offset.Enabled = false;
                OffsetDist.Enabled = false;
                OffsetDistText.Enabled = false;
                OffsetDist2.Enabled = false;
                OffsetDistText2.Enabled = false;
                AboveLayerText.Text = "Label:";
                BelowLayerText.Enabled = false;
                BelowLayer.Enabled = false;
            }
            else if (Polyline.Checked)
            {
                Assembly Asm = Assembly.GetExecutingAssembly();
                Stream TmpStream = Asm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.plineldr.PNG");
                LeaderTypePicBox.Image = Image.FromStream(TmpStream);
                // In polyline mode the Y offset is disabled and the X offset enabled. The arrow
                // size is first enabled and then set to match UseArrow in the block below.
                DraftLine.Enabled = true;
                ArrowSize.Enabled = true;
                ArrowSizeText.Enabled = true;
                UseArrow.Enabled = true;
                OffsetDist.Enabled = false;
                OffsetDistText.Enabled = false;
                OffsetDist2.Enabled = true;
                OffsetDistText2.Enabled = true;
                // Drawing a line between the labels and offsetting the labels exclude each other.
                // Offset is cleared and locked while DraftLine is checked.
                if (DraftLine.Checked == true)
                {
                    Offset.Enabled = false; Offset.Checked = false;
                }
                else
                {
                    Offset.Enabled = true;
                }
                if (UseArrow.Checked == false)
                {
                    ArrowSizeText.Enabled = false;
                    ArrowSize.Enabled = false;
                }
                else
                {
                    ArrowSizeText.Enabled = true;
                    ArrowSize.Enabled = true;
                }
                AboveLayerText.Text = "Upper Label:";
                BelowLayerText.Enabled = true;
                BelowLayer.Enabled = true;
            }
            else
            {
                Assembly Asm = Assembly.GetExecutingAssembly();
                Stream TmpStream = Asm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.noneldr.PNG");
                LeaderTypePicBox.Image = Image.FromStream(TmpStream);
                // With no leader, arrows do not apply, so UseArrow and ArrowSize are disabled, and
                // both offset boxes are enabled.
                DraftLine.Enabled = true;
                ArrowSize.Enabled = false;
                ArrowSizeText.Enabled = false;
                UseArrow.Enabled = false;
                OffsetDist.Enabled = true;
                OffsetDistText.Enabled = true;
                OffsetDist2.Enabled = true;
                OffsetDistText2.Enabled = true;
                if (DraftLine.Checked == true)
                {
                    Offset.Enabled = false; Offset.Checked = false;
                }
                else
                {
                    Offset.Enabled = true;
                }
                AboveLayerText.Text = "Upper Label:";
                BelowLayerText.Enabled = true;
                BelowLayer.Enabled = true;
            }
        }

        /// <summary>
        /// Passes the mailto target to Process.Start, which relies on the system's registered
        /// handler. No result comes back to the form.
        /// </summary>
        private void CALTANOREmailPlug_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessStartInfo sInfo = new ProcessStartInfo("mailto:tools@vendor.example");
            Process.Start(sInfo);
        }

        /// <summary>
        /// Passes the web link target to Process.Start, which relies on the system's default
        /// handler.
        /// </summary>
        private void CALTANORWebPlug_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessStartInfo sInfo = new ProcessStartInfo("http://www.vendor.example/");
            Process.Start(sInfo);
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, which is shown in MessageLabel. The
        /// form stays open until every check passes; only then are the settings written and the
        /// form closed.
        /// </summary>
        private void OkayButton_Click(object sender, EventArgs e)
        {
            if (!EvdeTixUtil.IsNumeric(ArrowSize.Text))
            { MessageLabel.Text = "Arrow Size MUST be a numeric value"; }
            else if (Convert.ToDouble(ArrowSize.Text) < 0)
            { MessageLabel.Text = "Arrow Size MUST be a positive value greater than 0"; }
            else if (!EvdeTixUtil.IsNumeric(OffsetDist.Text) | !EvdeTixUtil.IsNumeric(OffsetDist2.Text))
            { MessageLabel.Text = "Offset Distance MUST be a numeric value"; }
            else if (Convert.ToDouble(OffsetDist.Text) < 0 | Convert.ToDouble(OffsetDist2.Text) < 0)
            { MessageLabel.Text = "Offset Distance MUST be a positive value greater than 0"; }
            else if (!EvdeTixUtil.IsNumeric(CorridorWidth.Text))
            { MessageLabel.Text = "Corridor Width MUST be a numeric value"; }
            else if (Convert.ToDouble(CorridorWidth.Text) < 0)
            { MessageLabel.Text = "Corridor Width MUST be a positive value greater than 0"; }
            else if (!EvdeTixUtil.IsNumeric(Grade.Text))
            { MessageLabel.Text = "Grade MUST be a numeric value"; }
            else if (!EvdeTixUtil.IsNumeric(Distance.Text) | !EvdeTixUtil.IsNumeric(Difference.Text))
            { MessageLabel.Text = "Elevational Difference MUST be a numeric value"; }
            else if (!EvdeTixUtil.IsNumeric(GutterDiff.Text) | !EvdeTixUtil.IsNumeric(GutterOffset.Text))
            { MessageLabel.Text = "Gutter X and Y values MUST be a numeric value"; }
            else if (!EvdeTixUtil.IsNumeric(GutterGrade1.Text) | !EvdeTixUtil.IsNumeric(GutterGrade2.Text))
            { MessageLabel.Text = "Gutter Grade values MUST be a numeric value"; }
            else if (!Layer.NameIsValid(PointsLayer.Text))
            { MessageLabel.Text = "Invalid Layer Name"; }
            else if (!Layer.NameIsValid(AboveLayer.Text))
            { MessageLabel.Text = "Invalid Layer Name"; }
            else if (!Layer.NameIsValid(BelowLayer.Text))
            { MessageLabel.Text = "Invalid Layer Name"; }
            else
            {
                // The settings are written before Close, so an exception from AddXRecData leaves
                // the form open with the user's entries intact.
                AddXRecData();
                Close();
            }
        }

        /// <summary>
        /// Builds the 25-entry xrecord. Each idx value is the DXF type code for its entry, and the
        /// entry's position is what SOEForm_Load relies on. Inserting or reordering entries shifts
        /// every later index on read, so new settings go at the end, with an upper-bound guard in
        /// SOEForm_Load.
        /// </summary>
        private void AddXRecData()
        {
            // idx and data are parallel arrays, and the loop below runs to idx's upper bound. A
            // new setting at position 25 needs both arrays lengthened to 26 and a reader guard of
            // GetUpperBound(0) >= 25.
            int[] idx = new int[25];
            object[] data = new object[25];

            // Leader settings
            idx[0] = 60;
            // Boolean settings are stored as 1 or 0, and readers compare with == 1, so only 1
            // reads back as checked.
            if (CreateLabels.Checked) data[0] = 1; else data[0] = 0;

            idx[1] = 61;
            if (SetPoints.Checked) data[1] = 1; else data[1] = 0;

            idx[2] = 63;
            if (AcadLeader.Checked)
            {
                // The leader codes are 0 for AcadLeader, 1 for Polyline and 2 for None. Readers
                // send any code other than 0 or 1 to None, so 2 round-trips.
                data[2] = 0;
            }
            else if (Polyline.Checked)
            {
                data[2] = 1;
            }
            else
            {
                data[2] = 2;
            }

            idx[3] = 64;
            // The encoding must match the decoding in SOEForm_Load and LoadSettingsButton_Click: 0
            // for neither, 1 for draw line, 2 for offset.
            if (DraftLine.Checked == false & Offset.Checked == false)
            {
                data[3] = 0;
            }
            else if (DraftLine.Checked)
            {
                data[3] = 1;
            }
            else
            {
                data[3] = 2;
            }

            idx[4] = 65;
            if (UseArrow.Checked) data[4] = 1; else data[4] = 0;

            idx[5] = 140;
            // Numeric settings are stored as the text the user typed, already checked by
            // OkayButton_Click, under the codes in idx. SOEForm_Load reads them back with
            // ToString, never as numbers.
            data[5] = ArrowSize.Text;

            // Label Contents
            idx[6] = 1;
            // The label templates are stored verbatim, braces included. For example, the designer
            // default "{Station} {+/-}{Offset}" is written as that exact string.
            data[6] = Above.Text;

            idx[7] = 2;
            data[7] = Below.Text;

            // Elevation Calculation / Edit Elevation By
            idx[8] = 66;
            // Any state other than FromProfile is stored as 1. The two radio buttons share a
            // group, so that state means EnterManually.
            if (FromProfile.Checked) data[8] = 0; else data[8] = 1;

            idx[9] = 67;
            if (GradeCheck.Checked)
            {
                data[9] = 0;
            }
            else if (DiffCheck.Checked)
            {
                data[9] = 1;
            }
            else
            {
                data[9] = 2;
            }

            idx[10] = 141;
            data[10] = Grade.Text;

            idx[11] = 142;
            data[11] = Distance.Text;

            idx[12] = 143;
            data[12] = Difference.Text;

            // Layers Settings
            idx[13] = 3;
            // The layer names are the combo text as shown, so the placeholder "*Current*" is
            // stored literally. Readers put it back into Text unchanged.
            data[13] = PointsLayer.Text;

            idx[14] = 144;
            data[14] = OffsetDist.Text;

            idx[15] = 145;
            data[15] = CorridorWidth.Text;

            idx[16] = 4;
            data[16] = AboveLayer.Text;

            idx[17] = 5;
            data[17] = BelowLayer.Text;

            idx[18] = 146;
            data[18] = OffsetDist2.Text;

            idx[19] = 147;
            data[19] = GutterOffset.Text;
            // The gutter grades use codes 40 to 42, outside the run of codes used for the other
            // numeric settings. Readers go by position, not by code, so this does not affect
            // reading.
            idx[20] = 40;
            data[20] = GutterGrade1.Text;
            idx[21] = 41;
            data[21] = GutterGrade2.Text;
            idx[22] = 42;
            data[22] = GutterDiff.Text;

            idx[23] = 6;
            // Both style combos are DropDownList, so the text written here comes from a listed
            // item, which may be the "*Current*" placeholder.
            data[23] = TextStyleCombo.Text;

            idx[24] = 7;
            data[24] = DimStyleCombo.Text;


            // Entries are added in index order 0–24, which gives the positional layout that
            // readers depend on.
            ResultBuffer rb = new ResultBuffer();
            for (int i = 0; i <= idx.GetUpperBound(0); i++)
            {
                rb.Add(new TypedValue(idx[i], data[i]));
            }

            // The buffer is passed to EvdeTixUtil.CreateXRecord under the same key that
            // SOEForm_Load checks for and reads.
            EvdeTixUtil.CreateXRecord("STATION_LABEL_SETTINGS", rb);
        }

        /// <summary>
        /// Produces the file form of the settings: the same 25 values, in the same order and
        /// encoding as AddXRecData, but all as strings. The trailing "' n" comments give each
        /// value's index.
        /// </summary>
        private void PopulateSOESettingsList()
        {
            // Clearing first stops a second save from appending another 25 entries. One title line
            // plus these 25 values gives the 26 lines that LoadSettingsButton_Click requires.
            SOESettingsList.Clear();

            // The file holds "1" or "0", and the loader compares with == "1", so any other text in
            // the file reads as unchecked.
            SOESettingsList.Add(CreateLabels.Checked ? "1" : "0"); // ' 0
            SOESettingsList.Add(SetPoints.Checked ? "1" : "0"); // ' 1

            if (AcadLeader.Checked)
            {
                SOESettingsList.Add("0"); // ' 2
            }
            else if (Polyline.Checked)
            {
                SOESettingsList.Add("1"); // ' 2
            }
            else
            {
                SOESettingsList.Add("2"); // ' 2
            }

            if (DraftLine.Checked == false & Offset.Checked == false)
            {
                SOESettingsList.Add("0"); // ' 3
            }
            else if (DraftLine.Checked)
            {
                SOESettingsList.Add("1"); // ' 3
            }
            else
            {
                SOESettingsList.Add("2"); // ' 3
            }

            SOESettingsList.Add(UseArrow.Checked ? "1" : "0"); // ' 4
            SOESettingsList.Add(ArrowSize.Text); // ' 5
            SOESettingsList.Add(Above.Text); // ' 6
            SOESettingsList.Add(Below.Text); // ' 7

            // Elevation Calculation / Edit Elevation By
            SOESettingsList.Add(FromProfile.Checked ? "0" : "1"); // ' 8

            if (GradeCheck.Checked)
            {
                SOESettingsList.Add("0"); // ' 9
            }
            else if (DiffCheck.Checked)
            {
                SOESettingsList.Add("1"); // ' 9
            }
            else
            {
                SOESettingsList.Add("2"); // ' 9
            }

            // Values are written exactly as typed, and saving does not validate them. A file can
            // therefore hold values that OkayButton_Click would reject; after loading, they fail
            // there and are not stored.
            SOESettingsList.Add(Grade.Text); // ' 10
            SOESettingsList.Add(Distance.Text); // ' 11
            SOESettingsList.Add(Difference.Text); // ' 12

            // Layers Settings
            SOESettingsList.Add(PointsLayer.Text); // ' 13
            SOESettingsList.Add(OffsetDist.Text); // ' 14
            SOESettingsList.Add(CorridorWidth.Text); // ' 15
            SOESettingsList.Add(AboveLayer.Text); // ' 16
            SOESettingsList.Add(BelowLayer.Text); // ' 17

            SOESettingsList.Add(OffsetDist2.Text); // ' 18
            SOESettingsList.Add(GutterOffset.Text); // ' 19
            // These are indices 20–24, matching idx[20]–idx[24] in AddXRecData.
            SOESettingsList.Add(GutterGrade1.Text);
            SOESettingsList.Add(GutterGrade2.Text);
            SOESettingsList.Add(GutterDiff.Text);

            SOESettingsList.Add(TextStyleCombo.Text);
            SOESettingsList.Add(DimStyleCombo.Text);

            // TrimExcess only reduces the list's spare capacity; the count and contents stay the
            // same.
            SOESettingsList.TrimExcess();
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            // Closing here writes nothing, so the stored xrecord stays as it was. The designer
            // also gives this button DialogResult.Cancel.
            Close();
        }

        private void AcadLeader_CheckedChanged(object sender, EventArgs e)
        {
            // The handler does not read AcadLeader.Checked, so the changes below are applied both
            // when this option gains the check and when it loses it.
            Assembly Asm = Assembly.GetExecutingAssembly();
            Stream TmpStream = Asm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.acadldr.PNG");
            LeaderTypePicBox.Image = Image.FromStream(TmpStream);
            DraftLine.Enabled = false;
            UseArrow.Enabled = false;
            ArrowSize.Enabled = false;
            ArrowSizeText.Enabled = false;
            Offset.Enabled = false;
            OffsetDist.Enabled = false;
            OffsetDistText.Enabled = false;
            OffsetDist2.Enabled = false;
            OffsetDistText2.Enabled = false;
            AboveLayerText.Text = "Label:";
            BelowLayerText.Enabled = false;
            BelowLayer.Enabled = false;
        }

        private void Polyline_CheckedChanged(object sender, EventArgs e)
        {
            Assembly Asm = Assembly.GetExecutingAssembly();
            Stream TmpStream = Asm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.plineldr.PNG");
            LeaderTypePicBox.Image = Image.FromStream(TmpStream);
            DraftLine.Enabled = true;
            ArrowSize.Enabled = true;
            ArrowSizeText.Enabled = true;
            UseArrow.Enabled = true;
            OffsetDist.Enabled = false;
            OffsetDistText.Enabled = false;
            OffsetDist2.Enabled = true;
            OffsetDistText2.Enabled = true;
            // This repeats the DraftLine_CheckedChanged rule, because switching to polyline mode
            // re-enables Offset above in code paths where that handler does not fire.
            if (DraftLine.Checked == true)
            {
                Offset.Enabled = false; Offset.Checked = false;
            }
            else
            {
                Offset.Enabled = true;
            }
            // The arrow size is usable only while an arrow is drawn, so its enabled state follows
            // UseArrow here as in UseArrow_CheckedChanged.
            if (UseArrow.Checked == false)
            {
                ArrowSizeText.Enabled = false;
                ArrowSize.Enabled = false;
            }
            else
            {
                ArrowSizeText.Enabled = true;
                ArrowSize.Enabled = true;
            }
            AboveLayerText.Text = "Upper Label:";
            BelowLayerText.Enabled = true;
            BelowLayer.Enabled = true;
        }

        private void None_CheckedChanged(object sender, EventArgs e)
        {
            // No-leader mode has the same Offset and DraftLine rule as polyline mode, but it
            // enables both offset boxes and disables every arrow control.
            Assembly Asm = Assembly.GetExecutingAssembly();
            Stream TmpStream = Asm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.noneldr.PNG");
            LeaderTypePicBox.Image = Image.FromStream(TmpStream);
            DraftLine.Enabled = true;
            ArrowSize.Enabled = false;
            ArrowSizeText.Enabled = false;
            UseArrow.Enabled = false;
            OffsetDist.Enabled = true;
            OffsetDistText.Enabled = true;
            OffsetDist2.Enabled = true;
            OffsetDistText2.Enabled = true;
            if (DraftLine.Checked == true)
            {
                Offset.Enabled = false; Offset.Checked = false;
            }
            else
            {
                Offset.Enabled = true;
            }
            AboveLayerText.Text = "Upper Label:";
            BelowLayerText.Enabled = true;
            BelowLayer.Enabled = true;
        }

        private void FromProfile_CheckedChanged(object sender, EventArgs e)
        {
            // This runs on both gain and loss of the FromProfile check, and it only ever enables
            // controls. It re-enables just the inputs of the selected edit mode; for example, with
            // GutterCheck selected, only the four gutter inputs and their labels.
            if (GradeCheck.Checked)
            {
                Grade.Enabled = true;
                GradeText.Enabled = true;
                Distance.Enabled = true;
                DistanceText.Enabled = true;
            }
            else if (DiffCheck.Checked)
            {
                Difference.Enabled = true;
                DifferenceText.Enabled = true;
            }
            else
            {
                GutterDiff.Enabled = true;
                GutterDiffLabel.Enabled = true;
                GutterGrade1.Enabled = true;
                GutterGrade1Label.Enabled = true;
                GutterGrade2.Enabled = true;
                GutterGrade2Label.Enabled = true;
                GutterOffset.Enabled = true;
                GutterOffsetLabel.Enabled = true;
            }
        }

        private void DraftLine_CheckedChanged(object sender, EventArgs e)
        {
            // Trace: with Offset checked, turning DraftLine on clears and disables Offset. Turning
            // DraftLine off again re-enables Offset but leaves it unchecked, so the user must tick
            // it again.
            if (DraftLine.Checked == true)
            {
                Offset.Enabled = false; Offset.Checked = false;
            }
            else
            {
                Offset.Enabled = true;
            }
        }

        private void UseArrow_CheckedChanged(object sender, EventArgs e)
        {
            // The arrow size box and its label are usable only while an arrow is drawn.
            if (UseArrow.Checked == false)
            {
                ArrowSizeText.Enabled = false;
                ArrowSize.Enabled = false;
            }
            else
            {
                ArrowSizeText.Enabled = true;
                ArrowSize.Enabled = true;
            }
        }

        private void GradeCheck_CheckedChanged(object sender, EventArgs e)
        {
            // The picture is reloaded whether the button is gaining or losing the check. The
            // enable changes happen only when GradeCheck ends up checked.
            Assembly Asm = Assembly.GetExecutingAssembly();
            Stream TmpStream = Asm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.el1.PNG");
            EditElevPicBox.Image = Image.FromStream(TmpStream);
            if (GradeCheck.Checked)
            {
                Difference.Enabled = false;
                DifferenceText.Enabled = false;
                Grade.Enabled = true;
                GradeText.Enabled = true;
                Distance.Enabled = true;
                DistanceText.Enabled = true;
                GutterOffset.Enabled = false;
                GutterOffsetLabel.Enabled = false;
                GutterGrade1.Enabled = false;
                GutterGrade1Label.Enabled = false;
                GutterGrade2.Enabled = false;
                GutterGrade2Label.Enabled = false;
                GutterDiff.Enabled = false;
                GutterDiffLabel.Enabled = false;
            }
        }

        private void DiffCheck_CheckedChanged(object sender, EventArgs e)
        {
            // The picture is reloaded on both transitions. The enable changes apply only when
            // DiffCheck ends up checked, leaving the Difference input as the only one enabled.
            Assembly Asm = Assembly.GetExecutingAssembly();
            Stream TmpStream = Asm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.el2.PNG");
            EditElevPicBox.Image = Image.FromStream(TmpStream);
            if (DiffCheck.Checked)
            {
                Difference.Enabled = true;
                DifferenceText.Enabled = true;
                Grade.Enabled = false;
                GradeText.Enabled = false;
                Distance.Enabled = false;
                DistanceText.Enabled = false;
                GutterOffset.Enabled = false;
                GutterOffsetLabel.Enabled = false;
                GutterGrade1.Enabled = false;
                GutterGrade1Label.Enabled = false;
                GutterGrade2.Enabled = false;
                GutterGrade2Label.Enabled = false;
                GutterDiff.Enabled = false;
                GutterDiffLabel.Enabled = false;
            }
        }

        private void GutterCheck_CheckedChanged(object sender, EventArgs e)
        {
            // The picture is reloaded on both transitions. When GutterCheck ends up checked, the
            // four gutter inputs are enabled and the grade and difference inputs disabled.
            Assembly Asm = Assembly.GetExecutingAssembly();
            Stream TmpStream = Asm.GetManifestResourceStream("PrivaNex.EvdeTix.ImageResources.el3.PNG");
            EditElevPicBox.Image = Image.FromStream(TmpStream);
            if (GutterCheck.Checked)
            {
                Difference.Enabled = false;
                DifferenceText.Enabled = false;
                Grade.Enabled = false;
                GradeText.Enabled = false;
                Distance.Enabled = false;
                DistanceText.Enabled = false;
                GutterOffset.Enabled = true;
                GutterOffsetLabel.Enabled = true;
                GutterGrade1.Enabled = true;
                GutterGrade1Label.Enabled = true;
                GutterGrade2.Enabled = true;
                GutterGrade2Label.Enabled = true;
                GutterDiff.Enabled = true;
                GutterDiffLabel.Enabled = true;
            }
        }

        /// <summary>
        /// Creating labels and setting points can't both be off. Clearing one forces the other on,
        /// and the two handlers don't loop because the second one sees its own box checked.
        /// </summary>
        private void CreateLabels_CheckedChanged(object sender, EventArgs e)
        {
            if (!CreateLabels.Checked) SetPoints.Checked = true;
        }

        private void SetPoints_CheckedChanged(object sender, EventArgs e)
        {
            if (!SetPoints.Checked) CreateLabels.Checked = true;
        }

        /// <summary>
        /// Appends the selected field name in braces to the end of the Above template, with no
        /// separator. Choosing "Elevation" turns "{Station} {+/-}{Offset}" into "{Station}
        /// {+/-}{Offset}{Elevation}".
        /// </summary>
        private void TextAbove_Click(object sender, EventArgs e)
        {
            // DataBox.Tag starts as "0" in the designer and becomes "1" on the first selection.
            // This stops an empty "{}" field from being appended before any item has been chosen.
            if (DataBox.Tag.ToString() == "0")
            {
                MessageLabel.Text = "Choose a data label first";
            }
            else
                Above.Text += "{" + DataBox.Text + "}";
        }

        /// <summary>
        /// Works like TextAbove_Click for the lower template. Choosing "Station" turns "TC
        /// {Elevation}" into "TC {Elevation}{Station}".
        /// </summary>
        private void TextBelow_Click(object sender, EventArgs e)
        {
            if (DataBox.Tag.ToString() == "0")
            {
                MessageLabel.Text = "Choose a data label first";
            }
            else
                Below.Text += "{" + DataBox.Text + "}";
        }

        private void DataBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears any earlier message, including a validation error from OK, as soon as a field
            // is picked. Tag is never set back to "0", so the warning cannot appear again while
            // the form is open.
            MessageLabel.Text = "";
            DataBox.Tag = "1";
        }

        /// <summary>
        /// Writes SettingsTitle as the first line, then one setting per line.
        /// LoadSettingsButton_Click recognises the file by that title line.
        /// </summary>
        private void ExportLabelSettings(IEnumerable<string> Settings, string SettingsTitle)
        {
            // The editor is used only to report a write failure on the command line.
            Editor objEd = AcAp.DocumentManager.MdiActiveDocument.Editor;
            SaveFileDialog SaveFileDialogue = new SaveFileDialog();


            // With a single pattern in the filter, every save uses that one extension.
            SaveFileDialogue.Filter = "caltanor files (*.caltanor)|*.caltanor";
            SaveFileDialogue.FilterIndex = 2;
            SaveFileDialogue.RestoreDirectory = true;

            // If the dialog is cancelled, nothing is written and the method returns silently.
            if (SaveFileDialogue.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Stream myStream;

                    // OpenFile creates or overwrites the chosen file. Disposing the StreamWriter
                    // also closes myStream.
                    if ((myStream = SaveFileDialogue.OpenFile()) != null)
                    {
                        // Code to write the stream goes here.
                        using (StreamWriter wr = new StreamWriter(myStream))
                        {
                            wr.WriteLine(SettingsTitle);
                            foreach (string tmpstring in Settings)
                            {
                                wr.WriteLine(tmpstring);
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // A failure is shown on the command line, not in MessageLabel, and any lines
                    // already written stay in the file.
                    objEd.WriteMessage("\nProblem occured because " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Reads every line of the chosen file into Settings, including the title line. The dialog
        /// result is returned so the caller can tell a cancel apart from a file that loaded.
        /// </summary>
        private DialogResult ImportLabelSettings(ref List<string> Settings)
        {
            // The editor is used only to report a read failure on the command line.
            Editor objEd = AcAp.DocumentManager.MdiActiveDocument.Editor;

            Stream myStream;
            OpenFileDialog Dlg = new OpenFileDialog();
            Dlg.Filter = "caltanor files (*.caltanor)|*.caltanor";
            Dlg.FilterIndex = 2;
            Dlg.RestoreDirectory = true;
            // The result is kept so it can be returned whatever happens while reading.
            DialogResult result = Dlg.ShowDialog();

            if (result == DialogResult.OK)
            {
                try
                {
                    // Peek returns -1 at end of stream, so the loop reads every line, including a
                    // blank last line. A file with a title and 25 values gives 26 entries.
                    myStream = Dlg.OpenFile();
                    if (myStream != null)
                    {
                        using (StreamReader strtemp = new StreamReader(myStream))
                        {
                            while (strtemp.Peek() >= 0)
                            {
                                Settings.Add(strtemp.ReadLine());
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // If reading fails partway, the lines already read stay in Settings and the
                    // result is still OK. The caller's count check then rejects the short list.
                    objEd.WriteMessage("Problem occured because " + ex.Message);
                }
            }

            Settings.TrimExcess();
            return result;
        }

        private void SaveSettingsButton_Click(object sender, EventArgs e)
        {
            // The list is rebuilt from the controls as they are now, not from the drawing's
            // xrecord, so unsaved edits go into the file.
            PopulateSOESettingsList();
            ExportLabelSettings(SOESettingsList, "*CALTANOR Tools/Station/Offset/Elevation Label Settings*");
        }

        private void LoadSettingsButton_Click(object sender, EventArgs e)
        {
            // A new list on each click keeps lines from an earlier load out of this one.
            List<string> tList = new List<string>();

            // Nothing is done when the user cancels the open dialog.
            if (ImportLabelSettings(ref tList) != DialogResult.OK)
            { }
            else if (tList.Count < 26 || !tList[0].Contains("*CALTANOR Tools/Station/Offset/Elevation Label Settings*"))
            {
                // The file is rejected when it has fewer than 26 lines or the title is not in its
                // first line. For example, a file of 20 lines fails here. Lines after the 26th are
                // ignored.
                MessageLabel.Text = "Error Loading File";
            }
            else
            {

                // File lines are offset by one from the xrecord indices because of the title line,
                // so tList[n + 1] holds setting n.
                CreateLabels.Checked = tList[1] == "1";
                // The comparisons are exact, so "1 " with a trailing space reads as unchecked.
                // Each assignment fires the CreateLabels and SetPoints handlers, which keep at
                // least one of the two checked.
                SetPoints.Checked = tList[2] == "1";

                // Unknown leader codes fall back to None, the same rule SOEForm_Load uses.
                switch (tList[3])
                {
                    case "0":
                        AcadLeader.Checked = true;
                        break;
                    case "1":
                        Polyline.Checked = true;
                        break;
                    default:
                        None.Checked = true;
                        break;
                }

                switch (tList[4])
                {
                    case "0":
                        DraftLine.Checked = false;
                        Offset.Checked = false;
                        break;
                    case "1":
                        DraftLine.Checked = true;
                        break;
                    default:
                        Offset.Checked = true;
                        break;
                }

                UseArrow.Checked = tList[5] == "1";
                // Numeric fields are restored as text without any check. OkayButton_Click
                // validates them before they can be stored in the drawing.
                ArrowSize.Text = tList[6];
                Above.Text = tList[7];
                Below.Text = tList[8];

                if (tList[9] == "0") { FromProfile.Checked = true; } else { EnterManually.Checked = true; }
                if (tList[10] == "0") { GradeCheck.Checked = true; }
                else if (tList[10] == "1") { DiffCheck.Checked = true; }
                else { GutterCheck.Checked = true; }

                Grade.Text = tList[11];
                Distance.Text = tList[12];
                Difference.Text = tList[13];

                // The three layer combos are editable, so these names are shown even when the
                // layer does not exist in this drawing.
                PointsLayer.Text = tList[14];
                OffsetDist.Text = tList[15];
                CorridorWidth.Text = tList[16];
                AboveLayer.Text = tList[17];
                BelowLayer.Text = tList[18];

                OffsetDist2.Text = tList[19];
                GutterOffset.Text = tList[20];
                GutterGrade1.Text = tList[21];
                GutterGrade2.Text = tList[22];
                GutterDiff.Text = tList[23];

                // The style combos are DropDownList, so a style name missing from this drawing
                // leaves the current choice unchanged.
                if (TextStyleCombo.FindString(tList[24]) != -1) TextStyleCombo.Text = tList[24];
                if (DimStyleCombo.FindString(tList[25]) != -1) DimStyleCombo.Text = tList[25];
            }
        }

        /// <summary>
        /// Disposes the container only when it exists, then lets the base Form release the controls
        /// it holds.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout whose defaults shape the rest of the form. AcadLeader, GradeCheck,
        /// FromProfile and CreateLabels start checked, and DataBox.Tag starts as "0". The style
        /// combos are DropDownList and the layer combos editable, and Cancel carries
        /// DialogResult.Cancel. The first pictures come from Properties.Resources, while the
        /// handlers later load pictures from embedded manifest resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.LoadSettingsButton = new Button();
            this.SaveSettingsButton = new Button();
            this.GroupBox1 = new GroupBox();
            this.LeaderTypePicBox = new PictureBox();
            this.OffsetDistText = new Label();
            this.OffsetDist = new TextBox();
            this.OffsetDistText2 = new Label();
            this.OffsetDist2 = new TextBox();
            this.UseArrow = new CheckBox();
            this.Offset = new CheckBox();
            this.DraftLine = new CheckBox();
            this.ArrowSizeText = new Label();
            this.ArrowSize = new TextBox();
            this.None = new RadioButton();
            this.Polyline = new RadioButton();
            this.AcadLeader = new RadioButton();
            this.LabelContentsFrame = new GroupBox();
            this.Below = new TextBox();
            this.Label5 = new Label();
            this.TextBelow = new Button();
            this.Above = new TextBox();
            this.Label11 = new Label();
            this.DataBox = new ListBox();
            this.TextAbove = new Button();
            this.TextDimStyleFrame = new GroupBox();
            this.DimStyleCombo = new ComboBox();
            this.TextStyleCombo = new ComboBox();
            this.Label6 = new Label();
            this.Label7 = new Label();
            this.LayerFrame = new GroupBox();
            this.BelowLayer = new ComboBox();
            this.BelowLayerText = new Label();
            this.AboveLayer = new ComboBox();
            this.PointsLayer = new ComboBox();
            this.AboveLayerText = new Label();
            this.Label3 = new Label();
            this.GroupBox4 = new GroupBox();
            this.EditElevPicBox = new PictureBox();
            this.GroupBox5 = new GroupBox();
            this.GutterDiff = new TextBox();
            this.GutterGrade2 = new TextBox();
            this.GutterGrade1 = new TextBox();
            this.GutterOffset = new TextBox();
            this.Difference = new TextBox();
            this.Distance = new TextBox();
            this.Grade = new TextBox();
            this.GutterDiffLabel = new Label();
            this.GutterGrade2Label = new Label();
            this.GutterGrade1Label = new Label();
            this.GutterOffsetLabel = new Label();
            this.DifferenceText = new Label();
            this.DistanceText = new Label();
            this.GradeText = new Label();
            this.GutterCheck = new RadioButton();
            this.DiffCheck = new RadioButton();
            this.GradeCheck = new RadioButton();
            this.EnterManually = new RadioButton();
            this.FromProfile = new RadioButton();
            this.Label1 = new Label();
            this.CorridorWidth = new TextBox();
            this.SetPoints = new CheckBox();
            this.CreateLabels = new CheckBox();
            this.MessageLabel = new Label();
            this.CALTANORWebPlug = new LinkLabel();
            this.CALTANOREmailPlug = new LinkLabel();
            this.Cancel = new Button();
            this.OkayButton = new Button();
            this.GroupBox1.SuspendLayout();
            ((ISupportInitialize)(this.LeaderTypePicBox)).BeginInit();
            this.LabelContentsFrame.SuspendLayout();
            this.TextDimStyleFrame.SuspendLayout();
            this.LayerFrame.SuspendLayout();
            this.GroupBox4.SuspendLayout();
            ((ISupportInitialize)(this.EditElevPicBox)).BeginInit();
            this.GroupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // LoadSettingsButton
            // 
            this.LoadSettingsButton.Location = new Point(410, 515);
            this.LoadSettingsButton.Name = "LoadSettingsButton";
            this.LoadSettingsButton.Size = new Size(95, 41);
            this.LoadSettingsButton.TabIndex = 41;
            this.LoadSettingsButton.Text = "Load Settings...";
            this.LoadSettingsButton.UseVisualStyleBackColor = true;
            this.LoadSettingsButton.Click += new EventHandler(this.LoadSettingsButton_Click);
            // 
            // SaveSettingsButton
            // 
            this.SaveSettingsButton.Location = new Point(310, 515);
            this.SaveSettingsButton.Name = "SaveSettingsButton";
            this.SaveSettingsButton.Size = new Size(95, 41);
            this.SaveSettingsButton.TabIndex = 40;
            this.SaveSettingsButton.Text = "Save Settings...";
            this.SaveSettingsButton.UseVisualStyleBackColor = true;
            this.SaveSettingsButton.Click += new EventHandler(this.SaveSettingsButton_Click);
            // 
            // GroupBox1
            // 
            this.GroupBox1.Controls.Add(this.LeaderTypePicBox);
            this.GroupBox1.Controls.Add(this.OffsetDistText);
            this.GroupBox1.Controls.Add(this.OffsetDist);
            this.GroupBox1.Controls.Add(this.OffsetDistText2);
            this.GroupBox1.Controls.Add(this.OffsetDist2);
            this.GroupBox1.Controls.Add(this.UseArrow);
            this.GroupBox1.Controls.Add(this.Offset);
            this.GroupBox1.Controls.Add(this.DraftLine);
            this.GroupBox1.Controls.Add(this.ArrowSizeText);
            this.GroupBox1.Controls.Add(this.ArrowSize);
            this.GroupBox1.Controls.Add(this.None);
            this.GroupBox1.Controls.Add(this.Polyline);
            this.GroupBox1.Controls.Add(this.AcadLeader);
            this.GroupBox1.Location = new Point(8, 67);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new Size(263, 328);
            this.GroupBox1.TabIndex = 39;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "Leader Type";
            // 
            // LeaderTypePicBox
            // 
            this.LeaderTypePicBox.Image = global::PrivaNex.EvdeTix.Properties.Resources.acadldr;
            this.LeaderTypePicBox.Location = new Point(16, 139);
            this.LeaderTypePicBox.Name = "LeaderTypePicBox";
            this.LeaderTypePicBox.Size = new Size(239, 181);
            this.LeaderTypePicBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.LeaderTypePicBox.TabIndex = 12;
            this.LeaderTypePicBox.TabStop = false;
            // 
            // OffsetDistText
            // 
            this.OffsetDistText.AutoSize = true;
            this.OffsetDistText.ImageAlign = ContentAlignment.MiddleRight;
            this.OffsetDistText.Location = new Point(137, 116);
            this.OffsetDistText.Name = "OffsetDistText";
            this.OffsetDistText.Size = new Size(48, 13);
            this.OffsetDistText.TabIndex = 11;
            this.OffsetDistText.Text = "Y Offset:";
            // 
            // OffsetDist
            // 
            this.OffsetDist.Location = new Point(191, 113);
            this.OffsetDist.Name = "OffsetDist";
            this.OffsetDist.Size = new Size(65, 20);
            this.OffsetDist.TabIndex = 10;
            this.OffsetDist.Text = "0.125";
            // 
            // OffsetDistText2
            // 
            this.OffsetDistText2.AutoSize = true;
            this.OffsetDistText2.ImageAlign = ContentAlignment.MiddleRight;
            this.OffsetDistText2.Location = new Point(13, 116);
            this.OffsetDistText2.Name = "OffsetDistText2";
            this.OffsetDistText2.Size = new Size(48, 13);
            this.OffsetDistText2.TabIndex = 9;
            this.OffsetDistText2.Text = "X Offset:";
            // 
            // OffsetDist2
            // 
            this.OffsetDist2.Location = new Point(66, 113);
            this.OffsetDist2.Name = "OffsetDist2";
            this.OffsetDist2.Size = new Size(65, 20);
            this.OffsetDist2.TabIndex = 8;
            this.OffsetDist2.Text = "0.125";
            // 
            // UseArrow
            // 
            this.UseArrow.AutoSize = true;
            this.UseArrow.Location = new Point(16, 89);
            this.UseArrow.Name = "UseArrow";
            this.UseArrow.Size = new Size(81, 17);
            this.UseArrow.TabIndex = 7;
            this.UseArrow.Text = "Draw Arrow";
            this.UseArrow.UseVisualStyleBackColor = true;
            this.UseArrow.CheckedChanged += new EventHandler(this.UseArrow_CheckedChanged);
            // 
            // Offset
            // 
            this.Offset.AutoSize = true;
            this.Offset.Location = new Point(16, 66);
            this.Offset.Name = "Offset";
            this.Offset.Size = new Size(208, 17);
            this.Offset.TabIndex = 6;
            this.Offset.Text = "Offset Labels when NOT Drawing Line";
            this.Offset.UseVisualStyleBackColor = true;
            // 
            // DraftLine
            // 
            this.DraftLine.AutoSize = true;
            this.DraftLine.Location = new Point(16, 43);
            this.DraftLine.Name = "DraftLine";
            this.DraftLine.Size = new Size(226, 17);
            this.DraftLine.TabIndex = 5;
            this.DraftLine.Text = "Draw Line between Top and Bottom Label";
            this.DraftLine.UseVisualStyleBackColor = true;
            this.DraftLine.CheckedChanged += new EventHandler(this.DraftLine_CheckedChanged);
            // 
            // ArrowSizeText
            // 
            this.ArrowSizeText.AutoSize = true;
            this.ArrowSizeText.ImageAlign = ContentAlignment.MiddleRight;
            this.ArrowSizeText.Location = new Point(125, 90);
            this.ArrowSizeText.Name = "ArrowSizeText";
            this.ArrowSizeText.Size = new Size(60, 13);
            this.ArrowSizeText.TabIndex = 4;
            this.ArrowSizeText.Text = "Arrow Size:";
            // 
            // ArrowSize
            // 
            this.ArrowSize.Location = new Point(191, 87);
            this.ArrowSize.Name = "ArrowSize";
            this.ArrowSize.Size = new Size(65, 20);
            this.ArrowSize.TabIndex = 3;
            this.ArrowSize.Text = "5";
            // 
            // None
            // 
            this.None.AutoSize = true;
            this.None.Location = new Point(206, 19);
            this.None.Name = "None";
            this.None.Size = new Size(51, 17);
            this.None.TabIndex = 2;
            this.None.Text = "None";
            this.None.UseVisualStyleBackColor = true;
            this.None.CheckedChanged += new EventHandler(this.None_CheckedChanged);
            // 
            // Polyline
            // 
            this.Polyline.AutoSize = true;
            this.Polyline.Location = new Point(109, 19);
            this.Polyline.Name = "Polyline";
            this.Polyline.Size = new Size(61, 17);
            this.Polyline.TabIndex = 1;
            this.Polyline.Text = "Polyline";
            this.Polyline.UseVisualStyleBackColor = true;
            this.Polyline.CheckedChanged += new EventHandler(this.Polyline_CheckedChanged);
            // 
            // AcadLeader
            // 
            this.AcadLeader.AutoSize = true;
            this.AcadLeader.Checked = true;
            this.AcadLeader.Location = new Point(16, 20);
            this.AcadLeader.Name = "AcadLeader";
            this.AcadLeader.Size = new Size(69, 17);
            this.AcadLeader.TabIndex = 0;
            this.AcadLeader.TabStop = true;
            this.AcadLeader.Text = "AutoCAD";
            this.AcadLeader.UseVisualStyleBackColor = true;
            this.AcadLeader.CheckedChanged += new EventHandler(this.AcadLeader_CheckedChanged);
            // 
            // LabelContentsFrame
            // 
            this.LabelContentsFrame.Controls.Add(this.Below);
            this.LabelContentsFrame.Controls.Add(this.Label5);
            this.LabelContentsFrame.Controls.Add(this.TextBelow);
            this.LabelContentsFrame.Controls.Add(this.Above);
            this.LabelContentsFrame.Controls.Add(this.Label11);
            this.LabelContentsFrame.Controls.Add(this.DataBox);
            this.LabelContentsFrame.Controls.Add(this.TextAbove);
            this.LabelContentsFrame.Location = new Point(8, 401);
            this.LabelContentsFrame.Name = "LabelContentsFrame";
            this.LabelContentsFrame.Size = new Size(263, 155);
            this.LabelContentsFrame.TabIndex = 38;
            this.LabelContentsFrame.TabStop = false;
            this.LabelContentsFrame.Text = "Label Contents";
            // 
            // Below
            // 
            this.Below.Location = new Point(51, 125);
            this.Below.Name = "Below";
            this.Below.Size = new Size(206, 20);
            this.Below.TabIndex = 28;
            this.Below.Text = "TC {Elevation}";
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new Point(7, 128);
            this.Label5.Name = "Label5";
            this.Label5.Size = new Size(36, 13);
            this.Label5.TabIndex = 27;
            this.Label5.Text = "Below";
            // 
            // TextBelow
            // 
            this.TextBelow.Location = new Point(168, 57);
            this.TextBelow.Name = "TextBelow";
            this.TextBelow.Size = new Size(89, 33);
            this.TextBelow.TabIndex = 26;
            this.TextBelow.Text = ">> Text Below";
            this.TextBelow.UseVisualStyleBackColor = true;
            this.TextBelow.Click += new EventHandler(this.TextBelow_Click);
            // 
            // Above
            // 
            this.Above.Location = new Point(51, 99);
            this.Above.Name = "Above";
            this.Above.Size = new Size(206, 20);
            this.Above.TabIndex = 25;
            this.Above.Text = "{Station} {+/-}{Offset}";
            // 
            // Label11
            // 
            this.Label11.AutoSize = true;
            this.Label11.Location = new Point(7, 102);
            this.Label11.Name = "Label11";
            this.Label11.Size = new Size(38, 13);
            this.Label11.TabIndex = 24;
            this.Label11.Text = "Above";
            // 
            // DataBox
            // 
            this.DataBox.FormattingEnabled = true;
            this.DataBox.Items.AddRange(new object[] {
            "Station",
            "Offset",
            "Elevation",
            "Alignment",
            "RIGHT/LEFT",
            "RT/LT",
            "R/L",
            "+/-"});
            this.DataBox.Location = new Point(10, 19);
            this.DataBox.Name = "DataBox";
            this.DataBox.Size = new Size(152, 69);
            this.DataBox.TabIndex = 1;
            this.DataBox.Tag = "0";
            this.DataBox.SelectedIndexChanged += new EventHandler(this.DataBox_SelectedIndexChanged);
            // 
            // TextAbove
            // 
            this.TextAbove.Location = new Point(168, 20);
            this.TextAbove.Name = "TextAbove";
            this.TextAbove.Size = new Size(89, 31);
            this.TextAbove.TabIndex = 0;
            this.TextAbove.Text = ">> Text Above";
            this.TextAbove.UseVisualStyleBackColor = true;
            this.TextAbove.Click += new EventHandler(this.TextAbove_Click);
            // 
            // TextDimStyleFrame
            // 
            this.TextDimStyleFrame.Controls.Add(this.DimStyleCombo);
            this.TextDimStyleFrame.Controls.Add(this.TextStyleCombo);
            this.TextDimStyleFrame.Controls.Add(this.Label6);
            this.TextDimStyleFrame.Controls.Add(this.Label7);
            this.TextDimStyleFrame.Location = new Point(277, 422);
            this.TextDimStyleFrame.Name = "TextDimStyleFrame";
            this.TextDimStyleFrame.Size = new Size(260, 87);
            this.TextDimStyleFrame.TabIndex = 37;
            this.TextDimStyleFrame.TabStop = false;
            this.TextDimStyleFrame.Text = "Text and Dim Styles";
            // 
            // DimStyleCombo
            // 
            this.DimStyleCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.DimStyleCombo.DropDownWidth = 250;
            this.DimStyleCombo.FormattingEnabled = true;
            this.DimStyleCombo.Location = new Point(68, 55);
            this.DimStyleCombo.Name = "DimStyleCombo";
            this.DimStyleCombo.Size = new Size(180, 21);
            this.DimStyleCombo.Sorted = true;
            this.DimStyleCombo.TabIndex = 3;
            // 
            // TextStyleCombo
            // 
            this.TextStyleCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.TextStyleCombo.DropDownWidth = 250;
            this.TextStyleCombo.FormattingEnabled = true;
            this.TextStyleCombo.Location = new Point(68, 28);
            this.TextStyleCombo.Name = "TextStyleCombo";
            this.TextStyleCombo.Size = new Size(180, 21);
            this.TextStyleCombo.Sorted = true;
            this.TextStyleCombo.TabIndex = 2;
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Location = new Point(9, 58);
            this.Label6.Name = "Label6";
            this.Label6.Size = new Size(54, 13);
            this.Label6.TabIndex = 1;
            this.Label6.Text = "Dim Style:";
            this.Label6.TextAlign = ContentAlignment.MiddleRight;
            // 
            // Label7
            // 
            this.Label7.AutoSize = true;
            this.Label7.Location = new Point(6, 31);
            this.Label7.Name = "Label7";
            this.Label7.Size = new Size(57, 13);
            this.Label7.TabIndex = 0;
            this.Label7.Text = "Text Style:";
            this.Label7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // LayerFrame
            // 
            this.LayerFrame.Controls.Add(this.BelowLayer);
            this.LayerFrame.Controls.Add(this.BelowLayerText);
            this.LayerFrame.Controls.Add(this.AboveLayer);
            this.LayerFrame.Controls.Add(this.PointsLayer);
            this.LayerFrame.Controls.Add(this.AboveLayerText);
            this.LayerFrame.Controls.Add(this.Label3);
            this.LayerFrame.Location = new Point(277, 302);
            this.LayerFrame.Name = "LayerFrame";
            this.LayerFrame.Size = new Size(260, 114);
            this.LayerFrame.TabIndex = 36;
            this.LayerFrame.TabStop = false;
            this.LayerFrame.Text = "Layer Settings";
            // 
            // BelowLayer
            // 
            this.BelowLayer.DropDownWidth = 250;
            this.BelowLayer.FormattingEnabled = true;
            this.BelowLayer.Location = new Point(85, 82);
            this.BelowLayer.Name = "BelowLayer";
            this.BelowLayer.Size = new Size(163, 21);
            this.BelowLayer.Sorted = true;
            this.BelowLayer.TabIndex = 5;
            // 
            // BelowLayerText
            // 
            this.BelowLayerText.Location = new Point(7, 85);
            this.BelowLayerText.Name = "BelowLayerText";
            this.BelowLayerText.Size = new Size(72, 13);
            this.BelowLayerText.TabIndex = 4;
            this.BelowLayerText.Text = "Lower Label:";
            this.BelowLayerText.TextAlign = ContentAlignment.MiddleRight;
            // 
            // AboveLayer
            // 
            this.AboveLayer.DropDownWidth = 250;
            this.AboveLayer.FormattingEnabled = true;
            this.AboveLayer.Location = new Point(85, 55);
            this.AboveLayer.Name = "AboveLayer";
            this.AboveLayer.Size = new Size(163, 21);
            this.AboveLayer.Sorted = true;
            this.AboveLayer.TabIndex = 3;
            // 
            // PointsLayer
            // 
            this.PointsLayer.DropDownWidth = 250;
            this.PointsLayer.FormattingEnabled = true;
            this.PointsLayer.Location = new Point(85, 28);
            this.PointsLayer.Name = "PointsLayer";
            this.PointsLayer.Size = new Size(163, 21);
            this.PointsLayer.Sorted = true;
            this.PointsLayer.TabIndex = 2;
            // 
            // AboveLayerText
            // 
            this.AboveLayerText.Location = new Point(10, 58);
            this.AboveLayerText.Name = "AboveLayerText";
            this.AboveLayerText.Size = new Size(69, 13);
            this.AboveLayerText.TabIndex = 1;
            this.AboveLayerText.Text = "Upper Label:";
            this.AboveLayerText.TextAlign = ContentAlignment.MiddleRight;
            // 
            // Label3
            // 
            this.Label3.Location = new Point(19, 31);
            this.Label3.Name = "Label3";
            this.Label3.Size = new Size(60, 13);
            this.Label3.TabIndex = 0;
            this.Label3.Text = "Points:";
            this.Label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // GroupBox4
            // 
            this.GroupBox4.Controls.Add(this.EditElevPicBox);
            this.GroupBox4.Controls.Add(this.GroupBox5);
            this.GroupBox4.Controls.Add(this.EnterManually);
            this.GroupBox4.Controls.Add(this.FromProfile);
            this.GroupBox4.Location = new Point(277, 9);
            this.GroupBox4.Name = "GroupBox4";
            this.GroupBox4.Size = new Size(260, 287);
            this.GroupBox4.TabIndex = 35;
            this.GroupBox4.TabStop = false;
            this.GroupBox4.Text = "Elevation Calculation";
            // 
            // EditElevPicBox
            // 
            this.EditElevPicBox.Image = global::PrivaNex.EvdeTix.Properties.Resources.el1;
            this.EditElevPicBox.Location = new Point(9, 181);
            this.EditElevPicBox.Name = "EditElevPicBox";
            this.EditElevPicBox.Size = new Size(239, 100);
            this.EditElevPicBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.EditElevPicBox.TabIndex = 4;
            this.EditElevPicBox.TabStop = false;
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
            this.GroupBox5.Controls.Add(this.DifferenceText);
            this.GroupBox5.Controls.Add(this.DistanceText);
            this.GroupBox5.Controls.Add(this.GradeText);
            this.GroupBox5.Controls.Add(this.GutterCheck);
            this.GroupBox5.Controls.Add(this.DiffCheck);
            this.GroupBox5.Controls.Add(this.GradeCheck);
            this.GroupBox5.Location = new Point(9, 46);
            this.GroupBox5.Name = "GroupBox5";
            this.GroupBox5.Size = new Size(239, 129);
            this.GroupBox5.TabIndex = 2;
            this.GroupBox5.TabStop = false;
            this.GroupBox5.Text = "Edit Elevation By...";
            // 
            // GutterDiff
            // 
            this.GutterDiff.Location = new Point(159, 95);
            this.GutterDiff.Name = "GutterDiff";
            this.GutterDiff.Size = new Size(60, 20);
            this.GutterDiff.TabIndex = 16;
            this.GutterDiff.Text = "0";
            // 
            // GutterGrade2
            // 
            this.GutterGrade2.Location = new Point(59, 94);
            this.GutterGrade2.Name = "GutterGrade2";
            this.GutterGrade2.Size = new Size(60, 20);
            this.GutterGrade2.TabIndex = 15;
            this.GutterGrade2.Text = "0";
            // 
            // GutterGrade1
            // 
            this.GutterGrade1.Location = new Point(159, 69);
            this.GutterGrade1.Name = "GutterGrade1";
            this.GutterGrade1.Size = new Size(60, 20);
            this.GutterGrade1.TabIndex = 14;
            this.GutterGrade1.Text = "0";
            // 
            // GutterOffset
            // 
            this.GutterOffset.Location = new Point(59, 68);
            this.GutterOffset.Name = "GutterOffset";
            this.GutterOffset.Size = new Size(60, 20);
            this.GutterOffset.TabIndex = 13;
            this.GutterOffset.Text = "0";
            // 
            // Difference
            // 
            this.Difference.Location = new Point(59, 42);
            this.Difference.Name = "Difference";
            this.Difference.Size = new Size(60, 20);
            this.Difference.TabIndex = 12;
            this.Difference.Text = "0";
            // 
            // Distance
            // 
            this.Distance.Location = new Point(159, 17);
            this.Distance.Name = "Distance";
            this.Distance.Size = new Size(60, 20);
            this.Distance.TabIndex = 11;
            this.Distance.Text = "0";
            // 
            // Grade
            // 
            this.Grade.Location = new Point(59, 16);
            this.Grade.Name = "Grade";
            this.Grade.Size = new Size(60, 20);
            this.Grade.TabIndex = 10;
            this.Grade.Text = "0";
            // 
            // GutterDiffLabel
            // 
            this.GutterDiffLabel.AutoSize = true;
            this.GutterDiffLabel.Location = new Point(136, 98);
            this.GutterDiffLabel.Name = "GutterDiffLabel";
            this.GutterDiffLabel.Size = new Size(17, 13);
            this.GutterDiffLabel.TabIndex = 9;
            this.GutterDiffLabel.Text = "Y:";
            this.GutterDiffLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // GutterGrade2Label
            // 
            this.GutterGrade2Label.AutoSize = true;
            this.GutterGrade2Label.Location = new Point(21, 98);
            this.GutterGrade2Label.Name = "GutterGrade2Label";
            this.GutterGrade2Label.Size = new Size(32, 13);
            this.GutterGrade2Label.TabIndex = 8;
            this.GutterGrade2Label.Text = "G2%:";
            this.GutterGrade2Label.TextAlign = ContentAlignment.MiddleRight;
            // 
            // GutterGrade1Label
            // 
            this.GutterGrade1Label.AutoSize = true;
            this.GutterGrade1Label.Location = new Point(125, 72);
            this.GutterGrade1Label.Name = "GutterGrade1Label";
            this.GutterGrade1Label.Size = new Size(32, 13);
            this.GutterGrade1Label.TabIndex = 7;
            this.GutterGrade1Label.Text = "G1%:";
            this.GutterGrade1Label.TextAlign = ContentAlignment.MiddleRight;
            // 
            // GutterOffsetLabel
            // 
            this.GutterOffsetLabel.AutoSize = true;
            this.GutterOffsetLabel.Location = new Point(36, 72);
            this.GutterOffsetLabel.Name = "GutterOffsetLabel";
            this.GutterOffsetLabel.Size = new Size(17, 13);
            this.GutterOffsetLabel.TabIndex = 6;
            this.GutterOffsetLabel.Text = "X:";
            this.GutterOffsetLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // DifferenceText
            // 
            this.DifferenceText.AutoSize = true;
            this.DifferenceText.Location = new Point(36, 45);
            this.DifferenceText.Name = "DifferenceText";
            this.DifferenceText.Size = new Size(17, 13);
            this.DifferenceText.TabIndex = 5;
            this.DifferenceText.Text = "Y:";
            this.DifferenceText.TextAlign = ContentAlignment.MiddleRight;
            // 
            // DistanceText
            // 
            this.DistanceText.AutoSize = true;
            this.DistanceText.Location = new Point(136, 20);
            this.DistanceText.Name = "DistanceText";
            this.DistanceText.Size = new Size(17, 13);
            this.DistanceText.TabIndex = 4;
            this.DistanceText.Text = "Y:";
            this.DistanceText.TextAlign = ContentAlignment.MiddleRight;
            // 
            // GradeText
            // 
            this.GradeText.AutoSize = true;
            this.GradeText.Location = new Point(27, 19);
            this.GradeText.Name = "GradeText";
            this.GradeText.Size = new Size(26, 13);
            this.GradeText.TabIndex = 3;
            this.GradeText.Text = "G%:";
            this.GradeText.TextAlign = ContentAlignment.MiddleRight;
            // 
            // GutterCheck
            // 
            this.GutterCheck.AutoSize = true;
            this.GutterCheck.Location = new Point(7, 72);
            this.GutterCheck.Name = "GutterCheck";
            this.GutterCheck.Size = new Size(14, 13);
            this.GutterCheck.TabIndex = 2;
            this.GutterCheck.UseVisualStyleBackColor = true;
            this.GutterCheck.CheckedChanged += new EventHandler(this.GutterCheck_CheckedChanged);
            // 
            // DiffCheck
            // 
            this.DiffCheck.AutoSize = true;
            this.DiffCheck.Location = new Point(7, 45);
            this.DiffCheck.Name = "DiffCheck";
            this.DiffCheck.Size = new Size(14, 13);
            this.DiffCheck.TabIndex = 1;
            this.DiffCheck.UseVisualStyleBackColor = true;
            this.DiffCheck.CheckedChanged += new EventHandler(this.DiffCheck_CheckedChanged);
            // 
            // GradeCheck
            // 
            this.GradeCheck.AutoSize = true;
            this.GradeCheck.Checked = true;
            this.GradeCheck.Location = new Point(7, 20);
            this.GradeCheck.Name = "GradeCheck";
            this.GradeCheck.Size = new Size(14, 13);
            this.GradeCheck.TabIndex = 0;
            this.GradeCheck.TabStop = true;
            this.GradeCheck.UseVisualStyleBackColor = true;
            this.GradeCheck.CheckedChanged += new EventHandler(this.GradeCheck_CheckedChanged);
            // 
            // EnterManually
            // 
            this.EnterManually.AutoSize = true;
            this.EnterManually.Location = new Point(153, 20);
            this.EnterManually.Name = "EnterManually";
            this.EnterManually.Size = new Size(95, 17);
            this.EnterManually.TabIndex = 1;
            this.EnterManually.Text = "Enter Manually";
            this.EnterManually.UseVisualStyleBackColor = true;
            // 
            // FromProfile
            // 
            this.FromProfile.AutoSize = true;
            this.FromProfile.Checked = true;
            this.FromProfile.Location = new Point(9, 20);
            this.FromProfile.Name = "FromProfile";
            this.FromProfile.Size = new Size(102, 17);
            this.FromProfile.TabIndex = 0;
            this.FromProfile.TabStop = true;
            this.FromProfile.Text = "Based on Profile";
            this.FromProfile.UseVisualStyleBackColor = true;
            this.FromProfile.CheckedChanged += new EventHandler(this.FromProfile_CheckedChanged);
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Label1.Location = new Point(33, 37);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(109, 18);
            this.Label1.TabIndex = 34;
            this.Label1.Text = "Corridor Width:";
            // 
            // CorridorWidth
            // 
            this.CorridorWidth.Location = new Point(148, 38);
            this.CorridorWidth.Name = "CorridorWidth";
            this.CorridorWidth.Size = new Size(100, 20);
            this.CorridorWidth.TabIndex = 33;
            this.CorridorWidth.Text = "100";
            // 
            // SetPoints
            // 
            this.SetPoints.AutoSize = true;
            this.SetPoints.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.SetPoints.Location = new Point(175, 9);
            this.SetPoints.Name = "SetPoints";
            this.SetPoints.Size = new Size(95, 22);
            this.SetPoints.TabIndex = 32;
            this.SetPoints.Text = "Set Points";
            this.SetPoints.UseVisualStyleBackColor = true;
            this.SetPoints.CheckedChanged += new EventHandler(this.SetPoints_CheckedChanged);
            // 
            // CreateLabels
            // 
            this.CreateLabels.AutoSize = true;
            this.CreateLabels.Checked = true;
            this.CreateLabels.CheckState = CheckState.Checked;
            this.CreateLabels.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.CreateLabels.Location = new Point(11, 9);
            this.CreateLabels.Name = "CreateLabels";
            this.CreateLabels.Size = new Size(118, 22);
            this.CreateLabels.TabIndex = 31;
            this.CreateLabels.Text = "Create Labels";
            this.CreateLabels.UseVisualStyleBackColor = true;
            this.CreateLabels.CheckedChanged += new EventHandler(this.CreateLabels_CheckedChanged);
            // 
            // MessageLabel
            // 
            this.MessageLabel.Location = new Point(5, 588);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new Size(508, 16);
            this.MessageLabel.TabIndex = 30;
            // 
            // CALTANORWebPlug
            // 
            this.CALTANORWebPlug.AutoSize = true;
            this.CALTANORWebPlug.Location = new Point(374, 567);
            this.CALTANORWebPlug.Name = "CALTANORWebPlug";
            this.CALTANORWebPlug.Size = new Size(111, 13);
            this.CALTANORWebPlug.TabIndex = 29;
            this.CALTANORWebPlug.TabStop = true;
            this.CALTANORWebPlug.Text = "www.vendor.example";
            this.CALTANORWebPlug.LinkClicked += new LinkLabelLinkClickedEventHandler(this.CALTANORWebPlug_LinkClicked);
            // 
            // CALTANOREmailPlug
            // 
            this.CALTANOREmailPlug.AutoSize = true;
            this.CALTANOREmailPlug.Location = new Point(57, 567);
            this.CALTANOREmailPlug.Name = "CALTANOREmailPlug";
            this.CALTANOREmailPlug.Size = new Size(112, 13);
            this.CALTANOREmailPlug.TabIndex = 28;
            this.CALTANOREmailPlug.TabStop = true;
            this.CALTANOREmailPlug.Text = "info@vendor.example";
            this.CALTANOREmailPlug.LinkClicked += new LinkLabelLinkClickedEventHandler(this.CALTANOREmailPlug_LinkClicked);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = DialogResult.Cancel;
            this.Cancel.Location = new Point(269, 562);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new Size(75, 23);
            this.Cancel.TabIndex = 27;
            this.Cancel.Tag = "yes";
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new EventHandler(this.Cancel_Click);
            // 
            // OkayButton
            // 
            this.OkayButton.Location = new Point(210, 562);
            this.OkayButton.Name = "OkayButton";
            this.OkayButton.Size = new Size(53, 23);
            this.OkayButton.TabIndex = 26;
            this.OkayButton.Text = "OK";
            this.OkayButton.UseVisualStyleBackColor = true;
            this.OkayButton.Click += new EventHandler(this.OkayButton_Click);
            // 
            // SOEForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(543, 613);
            this.Controls.Add(this.LoadSettingsButton);
            this.Controls.Add(this.SaveSettingsButton);
            this.Controls.Add(this.GroupBox1);
            this.Controls.Add(this.LabelContentsFrame);
            this.Controls.Add(this.TextDimStyleFrame);
            this.Controls.Add(this.LayerFrame);
            this.Controls.Add(this.GroupBox4);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.CorridorWidth);
            this.Controls.Add(this.SetPoints);
            this.Controls.Add(this.CreateLabels);
            this.Controls.Add(this.MessageLabel);
            this.Controls.Add(this.CALTANORWebPlug);
            this.Controls.Add(this.CALTANOREmailPlug);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OkayButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SOEForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "CALTANOR Tools Station/Offset/Elevation Label Settings";
            this.Load += new EventHandler(this.SOEForm_Load);
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            ((ISupportInitialize)(this.LeaderTypePicBox)).EndInit();
            this.LabelContentsFrame.ResumeLayout(false);
            this.LabelContentsFrame.PerformLayout();
            this.TextDimStyleFrame.ResumeLayout(false);
            this.TextDimStyleFrame.PerformLayout();
            this.LayerFrame.ResumeLayout(false);
            this.GroupBox4.ResumeLayout(false);
            this.GroupBox4.PerformLayout();
            ((ISupportInitialize)(this.EditElevPicBox)).EndInit();
            this.GroupBox5.ResumeLayout(false);
            this.GroupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
