using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;
using PrivaNex.AutoCAD.Objects;
using PrivaNex.Civil3D.Styles;
using PrivaNex.Civil3D.Styles.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using TableStyle = Autodesk.Civil.DatabaseServices.Styles.TableStyle;

namespace PrivaNex.EvdeTix.Styles.GlobalEditing
{
    public class EditStylesTable : Form
    {
        private double dataStyleHeight;
        private double headerStyleHeight;
        private double titleStyleHeight;
        private Button btnCancel;
        internal Button btnOkay;
        private TabControl tcEditTableStyles;
        private TabPage DataProperties;
        private TabPage Display;
        private GroupBox gbEditTextSettings;
        private Label label6;
        private TextBox tbDataStyleHeight;
        private TextBox tbHeaderStyleHeight;
        private Label label5;
        private Label label4;
        private TextBox tbTitleStyleHeight;
        private Label label3;
        private Label label2;
        private ComboBox cmbHeaderStyle;
        private Label label1;
        private ComboBox cmbTitleStyle;
        private GroupBox gbEditTableSettings;
        private CheckBox cbWrapText;
        private CheckBox cbModifyDisplay;
        private CheckBox cbRepeatColumnHeaders;
        private CheckBox cbRepeatTitle;
        private CheckBox cbMaintainViewOrient;
        private CheckBox cbEditTextSettings;
        private CheckBox cbEditTableSettings;
        private GroupBox gbEditSortingSettings;
        private CheckBox cbSortData;
        private CheckBox cbEditSortingSettings;
        private TableLayoutPanel pnlEditTextSettings;
        private ComboBox cmbDataStyle;
        private TabPage DrawingandStyleSelection;
        private DrawingStyleSelection drawingStyleSelection;
        private ComboBox cmbSortOrder;
        private Label label13;
        private Label label12;
        private NumericUpDown nupSortingColumn;
        private TableLayoutPanel pnlTableSettings;
        private TableLayoutPanel pnlEditSortingSettings;
        private TableLayoutPanel tableLayoutPanel2;
        private ComponentDisplay componentDisplay;
        private EditStylePrefixSuffix editStylePrefixSuffix;
        private EditStyleCreatedBy editStyleCreatedBy;
        private IContainer components = null;

        public EditStylesTable()
        {
            InitializeComponent();
        }

        private void EditStylesTable_Load(object sender, EventArgs e)
        {
            TextStyles textStyles = new TextStyles(Application.DocumentManager.MdiActiveDocument);
            foreach (TextStyle item in textStyles)
            {
                cmbTitleStyle.Items.Add(item);
                cmbHeaderStyle.Items.Add(item);
                cmbDataStyle.Items.Add(item);
            }

            editStyleCreatedBy.Value = Environment.UserName;
            editStyleCreatedBy.Checked = false;
            cbEditSortingSettings.Checked = false;
            cbEditTableSettings.Checked = false;
            editStylePrefixSuffix.Checked = false;
            cbEditTextSettings.Checked = false;
            cbModifyDisplay.Checked = false;

            TableStyle defaultTableStyle = DefaultTableStyle();
            cmbDataStyle.SelectedItem = defaultTableStyle.DataTextStyle;
            cmbHeaderStyle.SelectedItem = defaultTableStyle.HeaderTextStyle;
            cmbTitleStyle.SelectedItem = defaultTableStyle.TitleTextStyle;

            dataStyleHeight = defaultTableStyle.DataTextHeight;
            headerStyleHeight = defaultTableStyle.HeaderTextHeight;
            titleStyleHeight = defaultTableStyle.TitleTextHeight;
            tbDataStyleHeight.Text = string.Format("{0:0.0000}", dataStyleHeight * 12) + "\"";
            tbHeaderStyleHeight.Text = string.Format("{0:0.0000}", headerStyleHeight * 12) + "\"";
            tbTitleStyleHeight.Text = string.Format("{0:0.0000}", titleStyleHeight * 12) + "\"";
            nupSortingColumn.Value = defaultTableStyle.SortingColumn;
            cmbSortOrder.SelectedItem = defaultTableStyle.SortingOrder.ToString();
            cbSortData.Checked = defaultTableStyle.SortData;
            cbWrapText.Checked = defaultTableStyle.EnableWordWrapping;
            cbRepeatTitle.Checked = defaultTableStyle.RepeatTitleInSplitTables;
            cbRepeatColumnHeaders.Checked = defaultTableStyle.RepeatHeaderInSplitTables;
            cbMaintainViewOrient.Checked = defaultTableStyle.MaintainViewOrientation;
            componentDisplay.ComponentDisplayTables = PopulateDataTables(defaultTableStyle);
            drawingStyleSelection.Initialize(StyleType.Table);
        }

        private void cbEditTextSettings_CheckedChanged(object sender, EventArgs e)
        {
            pnlEditTextSettings.Enabled = cbEditTextSettings.Checked;
        }

        private void gbEditTextSettings_Click(object sender, EventArgs e)
        {
            cbEditTextSettings.Checked = !cbEditTextSettings.Checked;
        }

        private void cbEditTableSettings_CheckedChanged(object sender, EventArgs e)
        {
            pnlTableSettings.Enabled = cbEditTableSettings.Checked;
        }

        private void gbEditTableSettings_Click(object sender, EventArgs e)
        {
            cbEditTableSettings.Checked = !cbEditTableSettings.Checked;
        }

        private void cbEditSortingSettings_CheckedChanged(object sender, EventArgs e)
        {
            pnlEditSortingSettings.Enabled = cbEditSortingSettings.Checked;
        }

        private void gbEditSortingSettings_Click(object sender, EventArgs e)
        {
            cbEditSortingSettings.Checked = !cbEditSortingSettings.Checked;
        }

        private void cbModifyDisplay_CheckedChanged(object sender, EventArgs e)
        {
            componentDisplay.Enabled = cbModifyDisplay.Checked;
        }

        private void tbTitleStyleHeight_Leave(object sender, EventArgs e)
        {
            if (!IsValidNumber(tbTitleStyleHeight.Text, out double result))
            {
                tbTitleStyleHeight.Text = string.Format("{0:0.0000}", titleStyleHeight * 12) + "\"";
                MessageBox.Show("Invalid Input", "Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbTitleStyleHeight.Focus();
            }
            else
            {
                titleStyleHeight = result / 12;
                tbTitleStyleHeight.Text = string.Format("{0:0.0000}", titleStyleHeight * 12) + "\"";
            }
        }

        private void tbHeaderStyleHeight_Leave(object sender, EventArgs e)
        {
            if (!IsValidNumber(tbHeaderStyleHeight.Text, out double result))
            {
                tbHeaderStyleHeight.Text = string.Format("{0:0.0000}", headerStyleHeight * 12) + "\"";
                MessageBox.Show("Invalid Input", "Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbHeaderStyleHeight.Focus();
            }
            else
            {
                headerStyleHeight = result / 12;
                tbHeaderStyleHeight.Text = string.Format("{0:0.0000}", headerStyleHeight * 12) + "\"";
            }
        }

        private void tbDataStyleHeight_Leave(object sender, EventArgs e)
        {
            if (!IsValidNumber(tbDataStyleHeight.Text, out double result))
            {
                tbDataStyleHeight.Text = string.Format("{0:0.0000}", dataStyleHeight * 12) + "\"";
                MessageBox.Show("Invalid Input", "Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                tbDataStyleHeight.Focus();
            }
            else
            {
                dataStyleHeight = result / 12;
                tbDataStyleHeight.Text = string.Format("{0:0.0000}", dataStyleHeight * 12) + "\"";
            }
        }

        private void btnOkay_Click(object sender, EventArgs e)
        {
            foreach (Drawing drawing in drawingStyleSelection.Drawings)
            {
                if (drawing.Include)
                {
                    drawingStyleSelection.SetActiveDrawing(drawing.Name);
                    foreach (Category category in drawing.Categories.Flattened)
                    {
                        foreach (Style style in category.StyleCollection)
                        {
                            EditTableStyle(style);
                        }
                    }
                }
            }

            Application.DocumentManager.MdiActiveDocument = drawingStyleSelection.Drawings.StartingDocument;
            DeleteTemporaryTableStyle();
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DeleteTemporaryTableStyle();
            Close();
        }

        private bool IsValidNumber(string numberAsString, out double result)
        {
            string numberAsStringWithoutUnits;
            if (numberAsString.EndsWith("\""))
                numberAsStringWithoutUnits = numberAsString.Substring(0, numberAsString.Length - 1);
            else
                numberAsStringWithoutUnits = numberAsString;

            if (double.TryParse(numberAsStringWithoutUnits, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.CurrentInfo, out result))
                return result > 0;
            else
                return false;
        }

        private ComponentDisplayTables PopulateDataTables(TableStyle tableStyle)
        {
            ComponentDisplayTables componentDisplayTables = new ComponentDisplayTables("Plan");
            PopulateDataTableRow(componentDisplayTables.Tables[0].DataTable, "Overall Border", tableStyle.GetDisplayStylePlan(TableDisplayStyleType.OverallBorder));
            PopulateDataTableRow(componentDisplayTables.Tables[0].DataTable, "Title Separator", tableStyle.GetDisplayStylePlan(TableDisplayStyleType.TitleSeparator));
            PopulateDataTableRow(componentDisplayTables.Tables[0].DataTable, "Header Separator", tableStyle.GetDisplayStylePlan(TableDisplayStyleType.HeaderSeparator));
            PopulateDataTableRow(componentDisplayTables.Tables[0].DataTable, "Data Separator", tableStyle.GetDisplayStylePlan(TableDisplayStyleType.DataSeparator));
            PopulateDataTableRow(componentDisplayTables.Tables[0].DataTable, "Data Divider", tableStyle.GetDisplayStylePlan(TableDisplayStyleType.DataDivider));
            PopulateDataTableRow(componentDisplayTables.Tables[0].DataTable, "Title Area Fill", tableStyle.GetDisplayStylePlan(TableDisplayStyleType.AreaTitle));
            PopulateDataTableRow(componentDisplayTables.Tables[0].DataTable, "Header Area Fill", tableStyle.GetDisplayStylePlan(TableDisplayStyleType.AreaHeader));
            PopulateDataTableRow(componentDisplayTables.Tables[0].DataTable, "Data Area Fill", tableStyle.GetDisplayStylePlan(TableDisplayStyleType.AreaData));
            PopulateDataTableRow(componentDisplayTables.Tables[0].DataTable, "Title Text", tableStyle.GetDisplayStylePlan(TableDisplayStyleType.TextTitle));
            PopulateDataTableRow(componentDisplayTables.Tables[0].DataTable, "Header Text", tableStyle.GetDisplayStylePlan(TableDisplayStyleType.TextHeader));
            PopulateDataTableRow(componentDisplayTables.Tables[0].DataTable, "Data Text", tableStyle.GetDisplayStylePlan(TableDisplayStyleType.TextData));

            ComponentDisplayTables.Table table = componentDisplayTables.AddTable("Model", false);
            PopulateDataTableRow(table.DataTable, "Overall Border", tableStyle.GetDisplayStyleModel(TableDisplayStyleType.OverallBorder));
            PopulateDataTableRow(table.DataTable, "Title Separator", tableStyle.GetDisplayStyleModel(TableDisplayStyleType.TitleSeparator));
            PopulateDataTableRow(table.DataTable, "Header Separator", tableStyle.GetDisplayStyleModel(TableDisplayStyleType.HeaderSeparator));
            PopulateDataTableRow(table.DataTable, "Data Separator", tableStyle.GetDisplayStyleModel(TableDisplayStyleType.DataSeparator));
            PopulateDataTableRow(table.DataTable, "Data Divider", tableStyle.GetDisplayStyleModel(TableDisplayStyleType.DataDivider));
            PopulateDataTableRow(table.DataTable, "Title Area Fill", tableStyle.GetDisplayStyleModel(TableDisplayStyleType.AreaTitle));
            PopulateDataTableRow(table.DataTable, "Header Area Fill", tableStyle.GetDisplayStyleModel(TableDisplayStyleType.AreaHeader));
            PopulateDataTableRow(table.DataTable, "Data Area Fill", tableStyle.GetDisplayStyleModel(TableDisplayStyleType.AreaData));
            PopulateDataTableRow(table.DataTable, "Title Text", tableStyle.GetDisplayStyleModel(TableDisplayStyleType.TextTitle));
            PopulateDataTableRow(table.DataTable, "Header Text", tableStyle.GetDisplayStyleModel(TableDisplayStyleType.TextHeader));
            PopulateDataTableRow(table.DataTable, "Data Text", tableStyle.GetDisplayStyleModel(TableDisplayStyleType.TextData));

            return componentDisplayTables;
        }

        private void PopulateDataTableRow(DataTable dataTable, string componentType, DisplayStyle displayStyle)
        {
            dataTable.Rows.Add(componentType,
                               displayStyle.Visible,
                               displayStyle.Layer,
                               displayStyle.Color,
                               displayStyle.Linetype,
                               string.Format("{0:0.0000}", displayStyle.LinetypeScale),
                               displayStyle.Lineweight,
                               displayStyle.PlotStyle);
        }

        private TableStyle DefaultTableStyle()
        {
            TableStyle tableStyle;

            TableStyleCollection pointTableStyles = CivilApplication.ActiveDocument.Styles.TableStyles.PointTableStyles;
            Document document = Application.DocumentManager.MdiActiveDocument;
            Database database = document.Database;

            using (DocumentLock documentLock = document.LockDocument())
            {
                using (Transaction transaction = database.TransactionManager.StartTransaction())
                {
                    /*
                     * Adding a temporary table style so that there is always at least one style available.
                     */
                    if (pointTableStyles.Count == 0)
                        pointTableStyles.Add("evdetix_temptablestyle");

                    tableStyle = transaction.GetObject(pointTableStyles[0], OpenMode.ForWrite) as TableStyle;
                    transaction.Commit();
                }
            }

            return tableStyle;
        }

        private void DeleteTemporaryTableStyle()
        {
            TableStyleCollection pointTableStyles = CivilApplication.ActiveDocument.Styles.TableStyles.PointTableStyles;
            Document document = Application.DocumentManager.MdiActiveDocument;
            Database database = document.Database;

            using (DocumentLock documentLock = document.LockDocument())
            {
                using (Transaction transaction = database.TransactionManager.StartTransaction())
                {
                    for (int i = 0; i < pointTableStyles.Count; i++)
                    {
                        StyleBase styleBase = transaction.GetObject(pointTableStyles[i], OpenMode.ForWrite) as StyleBase;
                        if (styleBase.Name == "evdetix_temptablestyle")
                        {
                            pointTableStyles.Remove(i);
                            break;
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        private void EditTableStyle(Style style)
        {
            Autodesk.AutoCAD.EditorInput.Editor editor = Application.DocumentManager.MdiActiveDocument.Editor;
            Database database = Application.DocumentManager.MdiActiveDocument.Database;

            using (Transaction transaction = database.TransactionManager.StartTransaction())
            {
                using (DocumentLock documentLock = Application.DocumentManager.MdiActiveDocument.LockDocument())
                {
                    if (style.Checked)
                    {
                        StyleBase styleBase = transaction.GetObject(style.ObjectId, OpenMode.ForWrite) as StyleBase;

                        if (styleBase is TableStyle)
                        {
                            TableStyle tableStyle = (TableStyle)styleBase;

                            if (editStyleCreatedBy.Checked)
                            {
                                try
                                {
                                    tableStyle.CreateBy = editStyleCreatedBy.Value;
                                }
                                catch (System.Exception exception)
                                {
                                    editor.WriteMessage("\n " + exception.Message);
                                    editor.WriteMessage("\nProblem setting CreatedBy for " + tableStyle.Name);
                                }
                            }

                            if (editStylePrefixSuffix.Checked)
                            {
                                try
                                {
                                    tableStyle.Name = editStylePrefixSuffix.AddRemovePrefixSuffix(tableStyle.Name);
                                }
                                catch (System.Exception exception)
                                {
                                    editor.WriteMessage("\n " + exception.Message);
                                    editor.WriteMessage("\nProblem renaming " + styleBase.Name);
                                }
                            }

                            if (cbEditTextSettings.Checked)
                            {
                                if (Application.DocumentManager.MdiActiveDocument != drawingStyleSelection.Drawings.StartingDocument)
                                {
                                    if (cmbDataStyle.SelectedItem != null)
                                        TextStyle.Clone(cmbDataStyle.SelectedItem.ToString(), drawingStyleSelection.Drawings.StartingDocument, Application.DocumentManager.MdiActiveDocument, DuplicateRecordCloning.Ignore);

                                    if (cmbHeaderStyle.SelectedItem != null)
                                        TextStyle.Clone(cmbHeaderStyle.SelectedItem.ToString(), drawingStyleSelection.Drawings.StartingDocument, Application.DocumentManager.MdiActiveDocument, DuplicateRecordCloning.Ignore);

                                    if (cmbTitleStyle.SelectedItem != null)
                                        TextStyle.Clone(cmbTitleStyle.SelectedItem.ToString(), drawingStyleSelection.Drawings.StartingDocument, Application.DocumentManager.MdiActiveDocument, DuplicateRecordCloning.Ignore);
                                }

                                if (cmbDataStyle.SelectedItem != null)
                                    tableStyle.DataTextStyle = cmbDataStyle.SelectedItem.ToString();

                                if (cmbHeaderStyle.SelectedItem != null)
                                    tableStyle.HeaderTextStyle = cmbHeaderStyle.SelectedItem.ToString();

                                if (cmbTitleStyle.SelectedItem != null)
                                    tableStyle.TitleTextStyle = cmbTitleStyle.SelectedItem.ToString();

                                tableStyle.DataTextHeight = dataStyleHeight;
                                tableStyle.HeaderTextHeight = headerStyleHeight;
                                tableStyle.TitleTextHeight = titleStyleHeight;
                            }

                            if (cbEditSortingSettings.Checked)
                            {
                                try
                                {
                                    tableStyle.SortingColumn = (int)nupSortingColumn.Value;
                                }
                                catch (System.Exception exception)
                                {
                                    editor.WriteMessage("\n " + exception.Message);
                                    editor.WriteMessage("\nProblem setting Sorting Column for " + tableStyle.Name);
                                }

                                tableStyle.SortingOrder = cmbSortOrder.SelectedItem.ToString() == "Ascending" ? TableSortingOrderType.Ascending : TableSortingOrderType.Descending;
                                tableStyle.SortData = cbSortData.Checked;
                            }

                            if (cbEditTableSettings.Checked)
                            {
                                tableStyle.EnableWordWrapping = cbWrapText.Checked;
                                tableStyle.MaintainViewOrientation = cbMaintainViewOrient.Checked;

                                try
                                {
                                    tableStyle.RepeatTitleInSplitTables = cbRepeatTitle.Checked;
                                    tableStyle.RepeatHeaderInSplitTables = cbRepeatColumnHeaders.Checked;
                                }
                                catch (System.Exception exception)
                                {
                                    editor.WriteMessage("\n " + exception.Message);
                                    editor.WriteMessage("\nUnable to set Repeat properties for " + tableStyle.Name);
                                }
                            }

                            if (cbModifyDisplay.Checked)
                            {
                                DataTable planDataTable = componentDisplay.ComponentDisplayTables.Tables.Find(foundTable => foundTable.ViewDirection == "Plan").DataTable;

                                EditTableStyleDisplayComponent(planDataTable.Rows[0], tableStyle.GetDisplayStylePlan(TableDisplayStyleType.OverallBorder));
                                EditTableStyleDisplayComponent(planDataTable.Rows[1], tableStyle.GetDisplayStylePlan(TableDisplayStyleType.TitleSeparator));
                                EditTableStyleDisplayComponent(planDataTable.Rows[2], tableStyle.GetDisplayStylePlan(TableDisplayStyleType.HeaderSeparator));
                                EditTableStyleDisplayComponent(planDataTable.Rows[3], tableStyle.GetDisplayStylePlan(TableDisplayStyleType.DataSeparator));
                                EditTableStyleDisplayComponent(planDataTable.Rows[4], tableStyle.GetDisplayStylePlan(TableDisplayStyleType.DataDivider));
                                EditTableStyleDisplayComponent(planDataTable.Rows[5], tableStyle.GetDisplayStylePlan(TableDisplayStyleType.AreaTitle));
                                EditTableStyleDisplayComponent(planDataTable.Rows[6], tableStyle.GetDisplayStylePlan(TableDisplayStyleType.AreaHeader));
                                EditTableStyleDisplayComponent(planDataTable.Rows[7], tableStyle.GetDisplayStylePlan(TableDisplayStyleType.AreaData));
                                EditTableStyleDisplayComponent(planDataTable.Rows[8], tableStyle.GetDisplayStylePlan(TableDisplayStyleType.TextTitle));
                                EditTableStyleDisplayComponent(planDataTable.Rows[9], tableStyle.GetDisplayStylePlan(TableDisplayStyleType.TextHeader));
                                EditTableStyleDisplayComponent(planDataTable.Rows[10], tableStyle.GetDisplayStylePlan(TableDisplayStyleType.TextData));

                                DataTable modelDataTable = componentDisplay.ComponentDisplayTables.Tables.Find(foundTable => foundTable.ViewDirection == "Model").DataTable;

                                try
                                {
                                    EditTableStyleDisplayComponent(modelDataTable.Rows[0], tableStyle.GetDisplayStyleModel(TableDisplayStyleType.OverallBorder));
                                    EditTableStyleDisplayComponent(modelDataTable.Rows[1], tableStyle.GetDisplayStyleModel(TableDisplayStyleType.TitleSeparator));
                                    EditTableStyleDisplayComponent(modelDataTable.Rows[2], tableStyle.GetDisplayStyleModel(TableDisplayStyleType.HeaderSeparator));
                                    EditTableStyleDisplayComponent(modelDataTable.Rows[3], tableStyle.GetDisplayStyleModel(TableDisplayStyleType.DataSeparator));
                                    EditTableStyleDisplayComponent(modelDataTable.Rows[4], tableStyle.GetDisplayStyleModel(TableDisplayStyleType.DataDivider));
                                    EditTableStyleDisplayComponent(modelDataTable.Rows[5], tableStyle.GetDisplayStyleModel(TableDisplayStyleType.AreaTitle));
                                    EditTableStyleDisplayComponent(modelDataTable.Rows[6], tableStyle.GetDisplayStyleModel(TableDisplayStyleType.AreaHeader));
                                    EditTableStyleDisplayComponent(modelDataTable.Rows[7], tableStyle.GetDisplayStyleModel(TableDisplayStyleType.AreaData));
                                    EditTableStyleDisplayComponent(modelDataTable.Rows[8], tableStyle.GetDisplayStyleModel(TableDisplayStyleType.TextTitle));
                                    EditTableStyleDisplayComponent(modelDataTable.Rows[9], tableStyle.GetDisplayStyleModel(TableDisplayStyleType.TextHeader));
                                    EditTableStyleDisplayComponent(modelDataTable.Rows[10], tableStyle.GetDisplayStyleModel(TableDisplayStyleType.TextData));
                                }
                                catch (System.Exception exception)
                                {
                                    editor.WriteMessage("\n " + exception.Message);
                                    editor.WriteMessage("\nUnable to set Model Display Settings for " + tableStyle.Name);
                                }
                            }
                        }
                    }
                    transaction.Commit();
                }
            }
        }

        private void EditTableStyleDisplayComponent(DataRow row, DisplayStyle displayStyle)
        {
            Autodesk.AutoCAD.EditorInput.Editor editor = Application.DocumentManager.MdiActiveDocument.Editor;

            if (Application.DocumentManager.MdiActiveDocument != drawingStyleSelection.Drawings.StartingDocument)
                Layer.Clone((string)row["Layer"], drawingStyleSelection.Drawings.StartingDocument, Application.DocumentManager.MdiActiveDocument, DuplicateRecordCloning.Ignore);

            if (Application.DocumentManager.MdiActiveDocument != drawingStyleSelection.Drawings.StartingDocument)
                Linetype.Clone((string)row["Linetype"], drawingStyleSelection.Drawings.StartingDocument, Application.DocumentManager.MdiActiveDocument, DuplicateRecordCloning.Ignore);

            displayStyle.Visible = (bool)row["Visible"];
            displayStyle.Layer = (string)row["Layer"];
            displayStyle.Color = (Autodesk.AutoCAD.Colors.Color)row["Color"];
            displayStyle.Linetype = (string)row["Linetype"];
            displayStyle.LinetypeScale = Convert.ToDouble((string)row["LTScale"]);
            displayStyle.Lineweight = (LineWeight)row["Lineweight"];

            try
            {
                displayStyle.PlotStyle = (string)row["PlotStyle"];
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                editor.WriteMessage("\nProblem setting plot style: " + ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOkay = new System.Windows.Forms.Button();
            this.tcEditTableStyles = new System.Windows.Forms.TabControl();
            this.DrawingandStyleSelection = new System.Windows.Forms.TabPage();
            this.drawingStyleSelection = new PrivaNex.EvdeTix.Styles.GlobalEditing.DrawingStyleSelection();
            this.DataProperties = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.editStylePrefixSuffix = new PrivaNex.EvdeTix.Styles.GlobalEditing.EditStylePrefixSuffix();
            this.editStyleCreatedBy = new PrivaNex.EvdeTix.Styles.GlobalEditing.EditStyleCreatedBy();
            this.gbEditSortingSettings = new System.Windows.Forms.GroupBox();
            this.pnlEditSortingSettings = new System.Windows.Forms.TableLayoutPanel();
            this.cmbSortOrder = new System.Windows.Forms.ComboBox();
            this.cbSortData = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.nupSortingColumn = new System.Windows.Forms.NumericUpDown();
            this.cbEditSortingSettings = new System.Windows.Forms.CheckBox();
            this.gbEditTableSettings = new System.Windows.Forms.GroupBox();
            this.pnlTableSettings = new System.Windows.Forms.TableLayoutPanel();
            this.cbRepeatColumnHeaders = new System.Windows.Forms.CheckBox();
            this.cbRepeatTitle = new System.Windows.Forms.CheckBox();
            this.cbWrapText = new System.Windows.Forms.CheckBox();
            this.cbMaintainViewOrient = new System.Windows.Forms.CheckBox();
            this.cbEditTableSettings = new System.Windows.Forms.CheckBox();
            this.gbEditTextSettings = new System.Windows.Forms.GroupBox();
            this.pnlEditTextSettings = new System.Windows.Forms.TableLayoutPanel();
            this.cmbDataStyle = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tbTitleStyleHeight = new System.Windows.Forms.TextBox();
            this.tbHeaderStyleHeight = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbHeaderStyle = new System.Windows.Forms.ComboBox();
            this.tbDataStyleHeight = new System.Windows.Forms.TextBox();
            this.cmbTitleStyle = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbEditTextSettings = new System.Windows.Forms.CheckBox();
            this.Display = new System.Windows.Forms.TabPage();
            this.componentDisplay = new PrivaNex.EvdeTix.Styles.GlobalEditing.ComponentDisplay();
            this.cbModifyDisplay = new System.Windows.Forms.CheckBox();
            this.tcEditTableStyles.SuspendLayout();
            this.DrawingandStyleSelection.SuspendLayout();
            this.DataProperties.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.gbEditSortingSettings.SuspendLayout();
            this.pnlEditSortingSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupSortingColumn)).BeginInit();
            this.gbEditTableSettings.SuspendLayout();
            this.pnlTableSettings.SuspendLayout();
            this.gbEditTextSettings.SuspendLayout();
            this.pnlEditTextSettings.SuspendLayout();
            this.Display.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(625, 441);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 44;
            this.btnCancel.Tag = "yes";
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
            this.btnOkay.TabIndex = 43;
            this.btnOkay.Text = "OK";
            this.btnOkay.UseVisualStyleBackColor = true;
            this.btnOkay.Click += new System.EventHandler(this.btnOkay_Click);
            // 
            // tcEditTableStyles
            // 
            this.tcEditTableStyles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcEditTableStyles.Controls.Add(this.DrawingandStyleSelection);
            this.tcEditTableStyles.Controls.Add(this.DataProperties);
            this.tcEditTableStyles.Controls.Add(this.Display);
            this.tcEditTableStyles.Location = new System.Drawing.Point(12, 9);
            this.tcEditTableStyles.Name = "tcEditTableStyles";
            this.tcEditTableStyles.SelectedIndex = 0;
            this.tcEditTableStyles.Size = new System.Drawing.Size(688, 426);
            this.tcEditTableStyles.TabIndex = 48;
            // 
            // DrawingandStyleSelection
            // 
            this.DrawingandStyleSelection.BackColor = System.Drawing.Color.Transparent;
            this.DrawingandStyleSelection.Controls.Add(this.drawingStyleSelection);
            this.DrawingandStyleSelection.Location = new System.Drawing.Point(4, 22);
            this.DrawingandStyleSelection.Name = "DrawingandStyleSelection";
            this.DrawingandStyleSelection.Padding = new System.Windows.Forms.Padding(3);
            this.DrawingandStyleSelection.Size = new System.Drawing.Size(680, 400);
            this.DrawingandStyleSelection.TabIndex = 3;
            this.DrawingandStyleSelection.Text = "Selection";
            this.DrawingandStyleSelection.UseVisualStyleBackColor = true;
            // 
            // drawingStyleSelection
            // 
            this.drawingStyleSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.drawingStyleSelection.Location = new System.Drawing.Point(6, 6);
            this.drawingStyleSelection.Name = "drawingStyleSelection";
            this.drawingStyleSelection.Size = new System.Drawing.Size(668, 388);
            this.drawingStyleSelection.TabIndex = 0;
            // 
            // DataProperties
            // 
            this.DataProperties.BackColor = System.Drawing.Color.Transparent;
            this.DataProperties.Controls.Add(this.tableLayoutPanel2);
            this.DataProperties.Controls.Add(this.gbEditSortingSettings);
            this.DataProperties.Controls.Add(this.gbEditTableSettings);
            this.DataProperties.Controls.Add(this.gbEditTextSettings);
            this.DataProperties.Location = new System.Drawing.Point(4, 22);
            this.DataProperties.Name = "DataProperties";
            this.DataProperties.Padding = new System.Windows.Forms.Padding(3);
            this.DataProperties.Size = new System.Drawing.Size(680, 400);
            this.DataProperties.TabIndex = 1;
            this.DataProperties.Text = "Properties";
            this.DataProperties.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel2.Controls.Add(this.editStylePrefixSuffix, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.editStyleCreatedBy, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(6, 6);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(668, 104);
            this.tableLayoutPanel2.TabIndex = 50;
            // 
            // editStylePrefixSuffix
            // 
            this.editStylePrefixSuffix.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editStylePrefixSuffix.Checked = true;
            this.editStylePrefixSuffix.Location = new System.Drawing.Point(3, 3);
            this.editStylePrefixSuffix.Name = "editStylePrefixSuffix";
            this.editStylePrefixSuffix.Prefix = "";
            this.editStylePrefixSuffix.Size = new System.Drawing.Size(394, 98);
            this.editStylePrefixSuffix.Suffix = "";
            this.editStylePrefixSuffix.TabIndex = 0;
            // 
            // editStyleCreatedBy
            // 
            this.editStyleCreatedBy.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editStyleCreatedBy.Checked = true;
            this.editStyleCreatedBy.Location = new System.Drawing.Point(403, 3);
            this.editStyleCreatedBy.Name = "editStyleCreatedBy";
            this.editStyleCreatedBy.Size = new System.Drawing.Size(262, 98);
            this.editStyleCreatedBy.TabIndex = 1;
            this.editStyleCreatedBy.Value = "";
            // 
            // gbEditSortingSettings
            // 
            this.gbEditSortingSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gbEditSortingSettings.Controls.Add(this.pnlEditSortingSettings);
            this.gbEditSortingSettings.Controls.Add(this.cbEditSortingSettings);
            this.gbEditSortingSettings.Location = new System.Drawing.Point(408, 267);
            this.gbEditSortingSettings.Name = "gbEditSortingSettings";
            this.gbEditSortingSettings.Size = new System.Drawing.Size(266, 108);
            this.gbEditSortingSettings.TabIndex = 49;
            this.gbEditSortingSettings.TabStop = false;
            this.gbEditSortingSettings.Text = "     Edit Sorting Settings";
            this.gbEditSortingSettings.Click += new System.EventHandler(this.gbEditSortingSettings_Click);
            // 
            // pnlEditSortingSettings
            // 
            this.pnlEditSortingSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlEditSortingSettings.ColumnCount = 2;
            this.pnlEditSortingSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.pnlEditSortingSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.pnlEditSortingSettings.Controls.Add(this.cmbSortOrder, 1, 2);
            this.pnlEditSortingSettings.Controls.Add(this.cbSortData, 0, 0);
            this.pnlEditSortingSettings.Controls.Add(this.label12, 0, 1);
            this.pnlEditSortingSettings.Controls.Add(this.label13, 1, 1);
            this.pnlEditSortingSettings.Controls.Add(this.nupSortingColumn, 0, 2);
            this.pnlEditSortingSettings.Location = new System.Drawing.Point(12, 23);
            this.pnlEditSortingSettings.Name = "pnlEditSortingSettings";
            this.pnlEditSortingSettings.RowCount = 3;
            this.pnlEditSortingSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.pnlEditSortingSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.pnlEditSortingSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.pnlEditSortingSettings.Size = new System.Drawing.Size(248, 79);
            this.pnlEditSortingSettings.TabIndex = 56;
            // 
            // cmbSortOrder
            // 
            this.cmbSortOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSortOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSortOrder.FormattingEnabled = true;
            this.cmbSortOrder.Items.AddRange(new object[] {
            "Ascending",
            "Descending"});
            this.cmbSortOrder.Location = new System.Drawing.Point(102, 55);
            this.cmbSortOrder.Name = "cmbSortOrder";
            this.cmbSortOrder.Size = new System.Drawing.Size(143, 21);
            this.cmbSortOrder.TabIndex = 55;
            // 
            // cbSortData
            // 
            this.cbSortData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbSortData.AutoSize = true;
            this.cbSortData.Checked = true;
            this.cbSortData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSortData.Location = new System.Drawing.Point(3, 6);
            this.cbSortData.Name = "cbSortData";
            this.cbSortData.Size = new System.Drawing.Size(69, 17);
            this.cbSortData.TabIndex = 51;
            this.cbSortData.Text = "Sort data";
            this.cbSortData.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(3, 39);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(81, 13);
            this.label12.TabIndex = 53;
            this.label12.Text = "Sorting Column:";
            // 
            // label13
            // 
            this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(102, 39);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(36, 13);
            this.label13.TabIndex = 54;
            this.label13.Text = "Order:";
            // 
            // nupSortingColumn
            // 
            this.nupSortingColumn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nupSortingColumn.Location = new System.Drawing.Point(3, 55);
            this.nupSortingColumn.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.nupSortingColumn.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nupSortingColumn.Name = "nupSortingColumn";
            this.nupSortingColumn.ReadOnly = true;
            this.nupSortingColumn.Size = new System.Drawing.Size(93, 20);
            this.nupSortingColumn.TabIndex = 52;
            this.nupSortingColumn.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbEditSortingSettings
            // 
            this.cbEditSortingSettings.AutoSize = true;
            this.cbEditSortingSettings.Checked = true;
            this.cbEditSortingSettings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEditSortingSettings.Location = new System.Drawing.Point(6, 0);
            this.cbEditSortingSettings.Name = "cbEditSortingSettings";
            this.cbEditSortingSettings.Size = new System.Drawing.Size(15, 14);
            this.cbEditSortingSettings.TabIndex = 50;
            this.cbEditSortingSettings.UseVisualStyleBackColor = true;
            this.cbEditSortingSettings.CheckedChanged += new System.EventHandler(this.cbEditSortingSettings_CheckedChanged);
            // 
            // gbEditTableSettings
            // 
            this.gbEditTableSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gbEditTableSettings.Controls.Add(this.pnlTableSettings);
            this.gbEditTableSettings.Controls.Add(this.cbEditTableSettings);
            this.gbEditTableSettings.Location = new System.Drawing.Point(408, 116);
            this.gbEditTableSettings.Name = "gbEditTableSettings";
            this.gbEditTableSettings.Size = new System.Drawing.Size(266, 144);
            this.gbEditTableSettings.TabIndex = 48;
            this.gbEditTableSettings.TabStop = false;
            this.gbEditTableSettings.Text = "     Edit Table Settings";
            this.gbEditTableSettings.Click += new System.EventHandler(this.gbEditTableSettings_Click);
            // 
            // pnlTableSettings
            // 
            this.pnlTableSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTableSettings.ColumnCount = 1;
            this.pnlTableSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlTableSettings.Controls.Add(this.cbRepeatColumnHeaders, 0, 3);
            this.pnlTableSettings.Controls.Add(this.cbRepeatTitle, 0, 2);
            this.pnlTableSettings.Controls.Add(this.cbWrapText, 0, 0);
            this.pnlTableSettings.Controls.Add(this.cbMaintainViewOrient, 0, 1);
            this.pnlTableSettings.Location = new System.Drawing.Point(12, 19);
            this.pnlTableSettings.Name = "pnlTableSettings";
            this.pnlTableSettings.RowCount = 4;
            this.pnlTableSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.pnlTableSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.pnlTableSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.pnlTableSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.pnlTableSettings.Size = new System.Drawing.Size(248, 119);
            this.pnlTableSettings.TabIndex = 51;
            // 
            // cbRepeatColumnHeaders
            // 
            this.cbRepeatColumnHeaders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.cbRepeatColumnHeaders.AutoSize = true;
            this.cbRepeatColumnHeaders.Checked = true;
            this.cbRepeatColumnHeaders.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRepeatColumnHeaders.Location = new System.Drawing.Point(3, 90);
            this.cbRepeatColumnHeaders.Name = "cbRepeatColumnHeaders";
            this.cbRepeatColumnHeaders.Size = new System.Drawing.Size(202, 26);
            this.cbRepeatColumnHeaders.TabIndex = 17;
            this.cbRepeatColumnHeaders.Text = "Repeat column headers in split tables";
            this.cbRepeatColumnHeaders.UseVisualStyleBackColor = true;
            // 
            // cbRepeatTitle
            // 
            this.cbRepeatTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.cbRepeatTitle.AutoSize = true;
            this.cbRepeatTitle.Checked = true;
            this.cbRepeatTitle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRepeatTitle.Location = new System.Drawing.Point(3, 61);
            this.cbRepeatTitle.Name = "cbRepeatTitle";
            this.cbRepeatTitle.Size = new System.Drawing.Size(143, 23);
            this.cbRepeatTitle.TabIndex = 16;
            this.cbRepeatTitle.Text = "Repeat title in split tables";
            this.cbRepeatTitle.UseVisualStyleBackColor = true;
            // 
            // cbWrapText
            // 
            this.cbWrapText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.cbWrapText.AutoSize = true;
            this.cbWrapText.Location = new System.Drawing.Point(3, 3);
            this.cbWrapText.Name = "cbWrapText";
            this.cbWrapText.Size = new System.Drawing.Size(72, 23);
            this.cbWrapText.TabIndex = 14;
            this.cbWrapText.Text = "Wrap text";
            this.cbWrapText.UseVisualStyleBackColor = true;
            // 
            // cbMaintainViewOrient
            // 
            this.cbMaintainViewOrient.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.cbMaintainViewOrient.AutoSize = true;
            this.cbMaintainViewOrient.Checked = true;
            this.cbMaintainViewOrient.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbMaintainViewOrient.Location = new System.Drawing.Point(3, 32);
            this.cbMaintainViewOrient.Name = "cbMaintainViewOrient";
            this.cbMaintainViewOrient.Size = new System.Drawing.Size(143, 23);
            this.cbMaintainViewOrient.TabIndex = 15;
            this.cbMaintainViewOrient.Text = "Maintain view orientation";
            this.cbMaintainViewOrient.UseVisualStyleBackColor = true;
            // 
            // cbEditTableSettings
            // 
            this.cbEditTableSettings.AutoSize = true;
            this.cbEditTableSettings.Checked = true;
            this.cbEditTableSettings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEditTableSettings.Location = new System.Drawing.Point(6, 0);
            this.cbEditTableSettings.Name = "cbEditTableSettings";
            this.cbEditTableSettings.Size = new System.Drawing.Size(15, 14);
            this.cbEditTableSettings.TabIndex = 50;
            this.cbEditTableSettings.UseVisualStyleBackColor = true;
            this.cbEditTableSettings.CheckedChanged += new System.EventHandler(this.cbEditTableSettings_CheckedChanged);
            // 
            // gbEditTextSettings
            // 
            this.gbEditTextSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbEditTextSettings.Controls.Add(this.pnlEditTextSettings);
            this.gbEditTextSettings.Controls.Add(this.cbEditTextSettings);
            this.gbEditTextSettings.Location = new System.Drawing.Point(6, 116);
            this.gbEditTextSettings.Name = "gbEditTextSettings";
            this.gbEditTextSettings.Size = new System.Drawing.Size(392, 259);
            this.gbEditTextSettings.TabIndex = 47;
            this.gbEditTextSettings.TabStop = false;
            this.gbEditTextSettings.Text = "     Edit Text Settings";
            this.gbEditTextSettings.Click += new System.EventHandler(this.gbEditTextSettings_Click);
            // 
            // pnlEditTextSettings
            // 
            this.pnlEditTextSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlEditTextSettings.ColumnCount = 2;
            this.pnlEditTextSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.pnlEditTextSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.pnlEditTextSettings.Controls.Add(this.cmbDataStyle, 0, 5);
            this.pnlEditTextSettings.Controls.Add(this.label3, 0, 4);
            this.pnlEditTextSettings.Controls.Add(this.label4, 1, 0);
            this.pnlEditTextSettings.Controls.Add(this.label5, 1, 2);
            this.pnlEditTextSettings.Controls.Add(this.tbTitleStyleHeight, 1, 1);
            this.pnlEditTextSettings.Controls.Add(this.tbHeaderStyleHeight, 1, 3);
            this.pnlEditTextSettings.Controls.Add(this.label6, 1, 4);
            this.pnlEditTextSettings.Controls.Add(this.cmbHeaderStyle, 0, 3);
            this.pnlEditTextSettings.Controls.Add(this.tbDataStyleHeight, 1, 5);
            this.pnlEditTextSettings.Controls.Add(this.cmbTitleStyle, 0, 1);
            this.pnlEditTextSettings.Controls.Add(this.label1, 0, 0);
            this.pnlEditTextSettings.Controls.Add(this.label2, 0, 2);
            this.pnlEditTextSettings.Location = new System.Drawing.Point(16, 19);
            this.pnlEditTextSettings.Name = "pnlEditTextSettings";
            this.pnlEditTextSettings.RowCount = 6;
            this.pnlEditTextSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.pnlEditTextSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.pnlEditTextSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.pnlEditTextSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.pnlEditTextSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.pnlEditTextSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.pnlEditTextSettings.Size = new System.Drawing.Size(370, 229);
            this.pnlEditTextSettings.TabIndex = 50;
            // 
            // cmbDataStyle
            // 
            this.cmbDataStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDataStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataStyle.FormattingEnabled = true;
            this.cmbDataStyle.Location = new System.Drawing.Point(3, 193);
            this.cmbDataStyle.Name = "cmbDataStyle";
            this.cmbDataStyle.Size = new System.Drawing.Size(253, 21);
            this.cmbDataStyle.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 177);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Data Style:";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(262, 25);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Height:";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(262, 101);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Height:";
            // 
            // tbTitleStyleHeight
            // 
            this.tbTitleStyleHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTitleStyleHeight.Location = new System.Drawing.Point(262, 41);
            this.tbTitleStyleHeight.Name = "tbTitleStyleHeight";
            this.tbTitleStyleHeight.Size = new System.Drawing.Size(105, 20);
            this.tbTitleStyleHeight.TabIndex = 6;
            this.tbTitleStyleHeight.Text = "0.1500";
            this.tbTitleStyleHeight.Leave += new System.EventHandler(this.tbTitleStyleHeight_Leave);
            // 
            // tbHeaderStyleHeight
            // 
            this.tbHeaderStyleHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbHeaderStyleHeight.Location = new System.Drawing.Point(262, 117);
            this.tbHeaderStyleHeight.Name = "tbHeaderStyleHeight";
            this.tbHeaderStyleHeight.Size = new System.Drawing.Size(105, 20);
            this.tbHeaderStyleHeight.TabIndex = 9;
            this.tbHeaderStyleHeight.Text = "0.1000";
            this.tbHeaderStyleHeight.Leave += new System.EventHandler(this.tbHeaderStyleHeight_Leave);
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(262, 177);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(41, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "Height:";
            // 
            // cmbHeaderStyle
            // 
            this.cmbHeaderStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbHeaderStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHeaderStyle.FormattingEnabled = true;
            this.cmbHeaderStyle.Location = new System.Drawing.Point(3, 117);
            this.cmbHeaderStyle.Name = "cmbHeaderStyle";
            this.cmbHeaderStyle.Size = new System.Drawing.Size(253, 21);
            this.cmbHeaderStyle.TabIndex = 2;
            // 
            // tbDataStyleHeight
            // 
            this.tbDataStyleHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbDataStyleHeight.Location = new System.Drawing.Point(262, 193);
            this.tbDataStyleHeight.Name = "tbDataStyleHeight";
            this.tbDataStyleHeight.Size = new System.Drawing.Size(105, 20);
            this.tbDataStyleHeight.TabIndex = 10;
            this.tbDataStyleHeight.Text = "0.1000";
            this.tbDataStyleHeight.Leave += new System.EventHandler(this.tbDataStyleHeight_Leave);
            // 
            // cmbTitleStyle
            // 
            this.cmbTitleStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbTitleStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTitleStyle.FormattingEnabled = true;
            this.cmbTitleStyle.Location = new System.Drawing.Point(3, 41);
            this.cmbTitleStyle.Name = "cmbTitleStyle";
            this.cmbTitleStyle.Size = new System.Drawing.Size(253, 21);
            this.cmbTitleStyle.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Title Style:";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 101);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Header Style:";
            // 
            // cbEditTextSettings
            // 
            this.cbEditTextSettings.AutoSize = true;
            this.cbEditTextSettings.Checked = true;
            this.cbEditTextSettings.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEditTextSettings.Location = new System.Drawing.Point(6, 0);
            this.cbEditTextSettings.Name = "cbEditTextSettings";
            this.cbEditTextSettings.Size = new System.Drawing.Size(15, 14);
            this.cbEditTextSettings.TabIndex = 49;
            this.cbEditTextSettings.UseVisualStyleBackColor = true;
            this.cbEditTextSettings.CheckedChanged += new System.EventHandler(this.cbEditTextSettings_CheckedChanged);
            // 
            // Display
            // 
            this.Display.BackColor = System.Drawing.Color.Transparent;
            this.Display.Controls.Add(this.componentDisplay);
            this.Display.Controls.Add(this.cbModifyDisplay);
            this.Display.Location = new System.Drawing.Point(4, 22);
            this.Display.Name = "Display";
            this.Display.Padding = new System.Windows.Forms.Padding(3);
            this.Display.Size = new System.Drawing.Size(680, 400);
            this.Display.TabIndex = 2;
            this.Display.Text = "Display";
            this.Display.UseVisualStyleBackColor = true;
            // 
            // componentDisplay
            // 
            this.componentDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.componentDisplay.ComponentDisplayTables = null;
            this.componentDisplay.Location = new System.Drawing.Point(2, 40);
            this.componentDisplay.MinimumSize = new System.Drawing.Size(675, 360);
            this.componentDisplay.Name = "componentDisplay";
            this.componentDisplay.Size = new System.Drawing.Size(675, 360);
            this.componentDisplay.TabIndex = 14;
            // 
            // cbModifyDisplay
            // 
            this.cbModifyDisplay.AutoSize = true;
            this.cbModifyDisplay.Checked = true;
            this.cbModifyDisplay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbModifyDisplay.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.cbModifyDisplay.Location = new System.Drawing.Point(9, 17);
            this.cbModifyDisplay.Name = "cbModifyDisplay";
            this.cbModifyDisplay.Size = new System.Drawing.Size(94, 17);
            this.cbModifyDisplay.TabIndex = 13;
            this.cbModifyDisplay.Text = "Modify Display";
            this.cbModifyDisplay.UseVisualStyleBackColor = true;
            this.cbModifyDisplay.CheckedChanged += new System.EventHandler(this.cbModifyDisplay_CheckedChanged);
            // 
            // EditStylesTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(712, 476);
            this.Controls.Add(this.tcEditTableStyles);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOkay);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(720, 510);
            this.Name = "EditStylesTable";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Table Styles";
            this.Load += new System.EventHandler(this.EditStylesTable_Load);
            this.tcEditTableStyles.ResumeLayout(false);
            this.DrawingandStyleSelection.ResumeLayout(false);
            this.DataProperties.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.gbEditSortingSettings.ResumeLayout(false);
            this.gbEditSortingSettings.PerformLayout();
            this.pnlEditSortingSettings.ResumeLayout(false);
            this.pnlEditSortingSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupSortingColumn)).EndInit();
            this.gbEditTableSettings.ResumeLayout(false);
            this.gbEditTableSettings.PerformLayout();
            this.pnlTableSettings.ResumeLayout(false);
            this.pnlTableSettings.PerformLayout();
            this.gbEditTextSettings.ResumeLayout(false);
            this.gbEditTextSettings.PerformLayout();
            this.pnlEditTextSettings.ResumeLayout(false);
            this.pnlEditTextSettings.PerformLayout();
            this.Display.ResumeLayout(false);
            this.Display.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
