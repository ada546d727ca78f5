/*
 * Shows one grid of component display settings per view direction and lets the user change them,
 * using the DataTables held by ComponentDisplayTables. Load fills the view direction list, and
 * each committed combo change rebinds the grid to the matching table. A left click on a layer,
 * color, linetype, lineweight or plot style cell opens an AutoCAD picker for that one row. A right
 * click stores the column in clickedColumn and opens a context menu whose handler applies one
 * value to every selected row. Edits go only into the bound grid cells; nothing in this control
 * writes them to the drawing.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using System.Drawing;
using System.Globalization;
using PrivaNex.AutoCAD.Utilities;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace PrivaNex.EvdeTix.Styles.GlobalEditing
{
    public partial class ComponentDisplay : UserControl
    {
        /// <summary>
        /// Set by the right-button MouseDown handler and read later by
        /// gvContextMenuEdit_ItemClicked, so the menu always acts on the column that was
        /// right-clicked.
        /// </summary>
        private DataGridViewColumn clickedColumn;

        /// <summary>
        /// Must be assigned before the control loads: Load reads it once, and it is left untouched
        /// when null, which leaves the combo and grid empty.
        /// </summary>
        public ComponentDisplayTables ComponentDisplayTables { get; set; }

        public ComponentDisplay()
        {
            InitializeComponent();
        }
        private void ComponentDisplay_Load(object sender, EventArgs e)
        {
            if (ComponentDisplayTables != null)
            {
                // Each table adds one combo entry, its ViewDirection string;
                // PopulateComponentDisplay later finds the table again by comparing with that same
                // string.
                foreach (ComponentDisplayTables.Table table in ComponentDisplayTables.Tables)
                {
                    cmbViewDirection.Items.Add(table.ViewDirection);
                }
                // The combo holds the tables' own ViewDirection values, so this selection works
                // only when PrimaryViewDirection equals one of them.
                cmbViewDirection.SelectedItem = ComponentDisplayTables.PrimaryViewDirection;
                PopulateComponentDisplay(cmbViewDirection.SelectedItem.ToString());
            }
        }
        private void PopulateComponentDisplay(string viewDirection)
        {
            // Takes the first table whose ViewDirection equals the given text; List.Find returns
            // null when none matches.
            ComponentDisplayTables.Table dsComponents = ComponentDisplayTables.Tables.Find(foundTable => foundTable.ViewDirection == viewDirection);
            // Turned off so the grid keeps only the eight designer columns, each filled from the
            // DataTable column named in its DataPropertyName; extra DataTable columns stay hidden.
            gvComponentDisplay.AutoGenerateColumns = false;
            gvComponentDisplay.DataSource = dsComponents.DataTable;
        }
        /// <summary>
        /// SelectionChangeCommitted fires only for user choices, so setting SelectedItem in Load
        /// does not rebind a second time.
        /// </summary>
        private void cmbViewDirection_SelectionChangeCommitted(object sender, EventArgs e)
        {
            PopulateComponentDisplay(cmbViewDirection.SelectedItem.ToString());
        }
        private void gvComponentDisplay_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a column header click, which must not open a picker.
            if (e.RowIndex == -1) { return; }
            // This local hides the clickedColumn field, so a left click leaves the column that the
            // context menus act on unchanged.
            DataGridViewColumn clickedColumn = gvComponentDisplay.Columns[e.ColumnIndex];
            // Only the five picker columns react; clicks on ComponentType, Visible or LT Scale do
            // nothing here.
            switch (clickedColumn.Name)
            {
                case "Layer":
                    // The grid stays disabled while the picker is open so no further click can
                    // reach it; each case turns it back on whether or not a value was chosen.
                    gvComponentDisplay.Enabled = false;
                    DataGridViewTextBoxCell dgvcLayer = (DataGridViewTextBoxCell)gvComponentDisplay.Rows[e.RowIndex].Cells[Layer.Name];
                    LayerTableRecord layerTableRecord = GetLayer();
                    if (layerTableRecord != null)
                    {
                        dgvcLayer.Value = layerTableRecord.Name;
                    }
                    gvComponentDisplay.Enabled = true;
                    break;
                case "Color":
                    gvComponentDisplay.Enabled = false;
                    DataGridViewTextBoxCell dgvcColor = (DataGridViewTextBoxCell)gvComponentDisplay.Rows[e.RowIndex].Cells[Color.Name];
                    Autodesk.AutoCAD.Colors.Color colorValue = GetColor();
                    // GetColor returns null on cancel, so the cell keeps its old value; the Color
                    // object itself is stored and shown through its ToString.
                    if (colorValue != null) dgvcColor.Value = colorValue;
                    gvComponentDisplay.Enabled = true;
                    break;
                case "Linetype":
                    gvComponentDisplay.Enabled = false;
                    DataGridViewTextBoxCell dgvcLinetype = (DataGridViewTextBoxCell)gvComponentDisplay.Rows[e.RowIndex].Cells[Linetype.Name];
                    if (GetLinetype(out string linetypeValue)) dgvcLinetype.Value = linetypeValue;
                    gvComponentDisplay.Enabled = true;
                    break;
                case "Lineweight":
                    gvComponentDisplay.Enabled = false;
                    DataGridViewTextBoxCell dgvcLineweight = (DataGridViewTextBoxCell)gvComponentDisplay.Rows[e.RowIndex].Cells["Lineweight"];
                    if (GetLineweight(out LineWeight lineweightValue)) dgvcLineweight.Value = lineweightValue;
                    gvComponentDisplay.Enabled = true;
                    break;
                case "PlotStyle":
                    gvComponentDisplay.Enabled = false;
                    DataGridViewTextBoxCell dgvcPlotStyle = (DataGridViewTextBoxCell)gvComponentDisplay.Rows[e.RowIndex].Cells[PlotStyle.Name];
                    if (GetPlotStyle(out string plotStyleValue)) dgvcPlotStyle.Value = plotStyleValue;
                    gvComponentDisplay.Enabled = true;
                    break;
            }
        }

        private void gvComponentDisplay_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewColumn editedColumn = gvComponentDisplay.Columns[e.ColumnIndex];
            // LT Scale is the only editable text column; Visible is editable too but is a check
            // box, and every other column is read-only.
            if (editedColumn.Name == "LTScale")
            {
                DataGridViewTextBoxCell dgvcltScale = (DataGridViewTextBoxCell)gvComponentDisplay.Rows[e.RowIndex].Cells[LTScale.Name];
                if (IsValidNumber(dgvcltScale.Value.ToString(), out double result))
                {
                    // Normalises to four decimals, so an entry of 2.5 becomes "2.5000" in a
                    // culture that uses a dot.
                    dgvcltScale.Value = string.Format("{0:0.0000}", result);
                }
                else
                {
                    // Invalid text such as "abc" or "0" is replaced by "1.0000" before the warning
                    // is shown.
                    dgvcltScale.Value = string.Format("{0:0.0000}", 1);
                    MessageBox.Show("Invalid Input", "Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }
        private void gvComponentDisplay_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTest = gvComponentDisplay.HitTest(e.X, e.Y);
                // Right clicks on a row cell or on a column header count; clicks on empty grid
                // space are ignored.
                if (hitTest.Type == DataGridViewHitTestType.Cell | hitTest.Type == DataGridViewHitTestType.ColumnHeader)
                {
                    // This handler does not change the row selection, so the menu handlers below
                    // act on whatever rows were selected beforehand.
                    clickedColumn = gvComponentDisplay.Columns[hitTest.ColumnIndex];
                    // These five columns share one "Edit..." menu, and its handler dispatches on
                    // clickedColumn. ComponentType falls through every branch and gets no menu.
                    if (clickedColumn.Name == Layer.Name | clickedColumn.Name == Color.Name | clickedColumn.Name == Linetype.Name | clickedColumn.Name == Lineweight.Name | clickedColumn.Name == PlotStyle.Name)
                    {
                        gvContextMenuEdit.Show(gvComponentDisplay, new Point(e.X, e.Y));
                    }
                    else if (clickedColumn.Name == cbVisible.Name)
                    {
                        gvContextMenuVisible.Show(gvComponentDisplay, new Point(e.X, e.Y));
                    }
                    else if (clickedColumn.Name == LTScale.Name)
                    {
                        gvContextMenuTextBox.Show(gvComponentDisplay, new Point(e.X, e.Y));
                    }
                }
            }
        }
        private void gvContextMenuEdit_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The menu has a single item, so only the column matters and not which item was
            // clicked.
            switch (clickedColumn.Name)
            {
                case "Layer":
                    gvComponentDisplay.Enabled = false;
                    LayerTableRecord layerTableRecord = GetLayer();
                    // The picker runs once and its single result is written to every selected row;
                    // a cancelled picker leaves every row unchanged.
                    if (layerTableRecord != null)
                    {
                        foreach (DataGridViewRow dgvrLayer in gvComponentDisplay.SelectedRows)
                        {
                            DataGridViewTextBoxCell dgvcLayer = (DataGridViewTextBoxCell)dgvrLayer.Cells[Layer.Name];
                            dgvcLayer.Value = layerTableRecord.Name;
                        }
                    }
                    break;
                case "Color":
                    gvComponentDisplay.Enabled = false;
                    Autodesk.AutoCAD.Colors.Color colorValue = GetColor();
                    if (colorValue != null)
                    {
                        foreach (DataGridViewRow dgvrColor in gvComponentDisplay.SelectedRows)
                        {
                            DataGridViewTextBoxCell dgvcColor = (DataGridViewTextBoxCell)dgvrColor.Cells[Color.Name];
                            dgvcColor.Value = colorValue;
                        }
                    }
                    break;
                case "Linetype":
                    gvComponentDisplay.Enabled = false;
                    if (GetLinetype(out string linetypeValue))
                    {
                        foreach (DataGridViewRow dgvrLinetype in gvComponentDisplay.SelectedRows)
                        {
                            DataGridViewTextBoxCell dgvcLinetype = (DataGridViewTextBoxCell)dgvrLinetype.Cells[Linetype.Name];
                            dgvcLinetype.Value = linetypeValue;
                        }
                    }
                    break;
                case "Lineweight":
                    gvComponentDisplay.Enabled = false;
                    if (GetLineweight(out LineWeight lineweightValue))
                    {
                        foreach (DataGridViewRow dgvrLineweight in gvComponentDisplay.SelectedRows)
                        {
                            DataGridViewTextBoxCell dgvcLineweight = (DataGridViewTextBoxCell)dgvrLineweight.Cells["Lineweight"];
                            dgvcLineweight.Value = lineweightValue;
                        }
                    }
                    break;
                case "PlotStyle":
                    gvComponentDisplay.Enabled = false;
                    if (GetPlotStyle(out string plotStyleValue))
                    {
                        foreach (DataGridViewRow dgvrPlotStyle in gvComponentDisplay.SelectedRows)
                        {
                            DataGridViewTextBoxCell dgvcPlotStyle = (DataGridViewTextBoxCell)dgvrPlotStyle.Cells[PlotStyle.Name];
                            dgvcPlotStyle.Value = plotStyleValue;
                        }
                    }
                    break;
                default:
                    return;
            }
            // Re-enables the grid after any of the five cases. The default case returns early
            // because it never disabled the grid.
            gvComponentDisplay.Enabled = true;
        }
        private void gvContextMenuTextBox_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Escape, a click elsewhere or a switch to another window cancels; only Enter, which
            // closes the menu through gvTextBox_KeyPress, applies the text to all selected rows.
            if (e.CloseReason == ToolStripDropDownCloseReason.Keyboard || e.CloseReason == ToolStripDropDownCloseReason.AppClicked || e.CloseReason == ToolStripDropDownCloseReason.AppFocusChange) { return; }
            // Items[0] is gvTextBox; its MaxLength of 7 fits values such as "12.5000".
            if (IsValidNumber(gvContextMenuTextBox.Items[0].Text, out double result))
            {
                foreach (DataGridViewRow dgvrLTScale in gvComponentDisplay.SelectedRows)
                {
                    DataGridViewTextBoxCell dgvcLTScale = (DataGridViewTextBoxCell)dgvrLTScale.Cells[LTScale.Name];
                    dgvcLTScale.Value = string.Format("{0:0.0000}", result);
                }
            }
            else
            {
                // On invalid input no row is changed; the box goes back to "1.0000" before the
                // warning.
                gvContextMenuTextBox.Items[0].Text = string.Format("{0:0.0000}", 1);
                MessageBox.Show("Invalid Input", "Entry Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        private void gvContextMenuTextBox_Opened(object sender, EventArgs e)
        {
            // Each opening starts from "1.0000" rather than keeping the last value typed.
            gvContextMenuTextBox.Items[0].Text = string.Format("{0:0.0000}", 1);
        }
        private void gvTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Closing here with no reason argument gives a CloseReason that the Closed handler
                // does not treat as a cancel, so the typed value gets applied.
                gvContextMenuTextBox.Close();
            }
        }
        private void gvContextMenuVisible_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            foreach (DataGridViewRow dgvrVisible in gvComponentDisplay.SelectedRows)
            {
                DataGridViewCheckBoxCell dgvcVisible = (DataGridViewCheckBoxCell)dgvrVisible.Cells[cbVisible.Name];
                // The item's Name decides the value: true for "Checked" and false for "Unchecked",
                // applied to every selected row.
                dgvcVisible.Value = e.ClickedItem.Name == visibleChecked.Name;
            }
        }
        /// <summary>
        /// Accepts only strictly positive numbers, parsed with the current culture in which the
        /// cells and the menu box show them. One trailing inch mark is dropped first, so "2.5\""
        /// gives 2.5 where a dot is the decimal separator, while "0" and "-1" are rejected.
        /// </summary>
        bool IsValidNumber(string numberAsString, out double result)
        {
            string numberToCheck;
            if (numberAsString.EndsWith("\""))
                numberToCheck = numberAsString.Substring(0, numberAsString.Length - 1);
            else
                numberToCheck = numberAsString;
            // NumberStyles.Any also accepts thousands separators, exponents and parentheses, so
            // "1e2" gives 100 and is accepted, while "(1)" gives -1 and is rejected.
            if (double.TryParse(numberToCheck, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out result))
            {
                return result > 0;
            }
            else
                return false;
        }
        /// <summary>
        /// Callers treat a null LayerTableRecord as no choice and leave the cells unchanged.
        /// </summary>
        private LayerTableRecord GetLayer()
        {
            LayerDialog layerDialog = new LayerDialog(Application.DocumentManager.MdiActiveDocument);
            return layerDialog.LayerTableRecord;
        }
        private Autodesk.AutoCAD.Colors.Color GetColor()
        {
            Autodesk.AutoCAD.Colors.Color result = null;
            Autodesk.AutoCAD.Windows.ColorDialog colorDialog = new Autodesk.AutoCAD.Windows.ColorDialog();
            // Lets ByBlock and ByLayer be picked as well as actual colors; the same flag is set on
            // the linetype, lineweight and plot style pickers.
            colorDialog.IncludeByBlockByLayer = true;
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                result = colorDialog.Color;
            }
            return (result);
        }
        private bool GetLinetype(out string linetypeValue)
        {
            linetypeValue = null;
            Autodesk.AutoCAD.Windows.LinetypeDialog linetypeDialog = new Autodesk.AutoCAD.Windows.LinetypeDialog();
            linetypeDialog.IncludeByBlockByLayer = true;
            if (linetypeDialog.ShowDialog() == DialogResult.OK)
            {
                // The picker returns only an ObjectId, so a read transaction opens it to get the
                // name. Nothing is written, and the transaction is disposed without a commit.
                using (Transaction transaction = Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
                {
                    if (transaction.GetObject(linetypeDialog.Linetype, OpenMode.ForRead) is LinetypeTableRecord selectedLinetype)
                    {
                        linetypeValue = selectedLinetype.Name;
                    }
                }
                // Returns true on OK even when the object is not a LinetypeTableRecord;
                // linetypeValue then stays null, and callers write that null into the cells.
                return true;
            }
            else
                return false;
        }
        private bool GetLineweight(out LineWeight lineWeight)
        {
            // ByBlock is only a placeholder required by the out parameter; callers use the value
            // only when this returns true.
            lineWeight = LineWeight.ByBlock;
            Autodesk.AutoCAD.Windows.LineWeightDialog lineweightDialog = new Autodesk.AutoCAD.Windows.LineWeightDialog();
            lineweightDialog.IncludeByBlockByLayer = true;
            if (lineweightDialog.ShowDialog() == DialogResult.OK)
            {
                lineWeight = lineweightDialog.LineWeight;
                return true;
            }
            else
                return false;
        }
        private bool GetPlotStyle(out string plotStyleValue)
        {
            plotStyleValue = null;
            // The active document stays locked while the plot style picker is open; the using
            // block releases the lock on both return paths.
            using (Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                Autodesk.AutoCAD.Windows.PlotStyleDialog plotStyleDialog = new Autodesk.AutoCAD.Windows.PlotStyleDialog();
                plotStyleDialog.IncludeByBlockByLayer = true;
                if (plotStyleDialog.ShowDialog() == DialogResult.OK)
                {
                    // The result is the plot style name as a string, which the callers store in
                    // the cells unchanged.
                    plotStyleValue = plotStyleDialog.PlotStyle;
                    return true;
                }
                return false;
            }
        }
    }
}
