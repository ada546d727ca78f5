/*
 * Builds an AutoCAD table of the gathered points and adds it to model space. The constructor reads
 * settings and asks for an insertion point, and stops if the prompt is not OK. Otherwise it picks
 * a table style, has Points sort SortedPoints, and createTable fills an optional title row, a
 * header row and one row per point. Each cell goes through configureCell, which can apply text and
 * margin overrides scaled by getC3DScale. Columns without a fixed width grow to fit the widest
 * measured text.
 */
using System;
using System.Linq;
using PrivaNex.AutoCAD;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using PrivaNex.AutoCAD.Objects;
using PrivaNex.Civil3D.PointTable.Settings;
using PrivaNex.Civil3D.PointTable.Support;

namespace PrivaNex.Civil3D.PointTable.Objects
{
    public partial class Table
    {
        private readonly Settings.Settings _settings;
        private Point3d _insertionPoint;
        private readonly TextStyles _textStyles;
        private readonly TableStyles _tableStyles;
        private PrivaNex.AutoCAD.Objects.TableStyle _tableStyle;
        private readonly Points _points;

        public Table(Points points)
        {
            _textStyles = new TextStyles(Active.Document);
            _tableStyles = new TableStyles(Active.Document);
            _settings = Support.Support.ReadSettings();

            _points = points;

            // Cancelling the point prompt creates no table and skips sorting.
            if (!getInsertionPoint()) return;

            getTableStyle();
            _points.SortPoints(_settings);

            createTable();
        }

        // table style named in settings, otherwise the current table style
        private void getTableStyle()
        {
            // Returns null when the drawing has neither a style with the name from settings nor
            // the current style.
            _tableStyle = _tableStyles.Find(ts => ts.Name == _settings.TableStyle) ??
                          _tableStyles.Find(ts => ts.TableStyleId == Active.Database.Tablestyle);
        }

        // TextStyleId by Name from _textStyles or CurrentTextStyle if *Current*
        private ObjectId getTextStyleId(string name)
        {
            // An unknown name gives ObjectId.Null, which configureCell treats as no text style
            // override.
            if (name == "*Current*") return Active.Database.Textstyle;

            var textStyle = _textStyles.Find(ts => ts.Name == name);
            return textStyle?.TextStyleTableRecord.Id ?? ObjectId.Null;
        }

        // prompt user for Insertion Point
        private bool getInsertionPoint()
        {
            var pointResult = Active.Editor.GetPoint("\nPick Insertion Point for Table: ");
            if (pointResult.Status == PromptStatus.OK)
            {
                _insertionPoint = pointResult.Value;
                return true;
            }

            return false;
        }

        private void createTable()
        {
            var table = new Autodesk.AutoCAD.DatabaseServices.Table();

            // Table Style
            table.TableStyle = _tableStyle.TableStyleId;
            // With "*Current*" or an invalid name, no layer is set here.
            if (_settings.TableLayer != "*Current*" && Layer.NameIsValid(_settings.TableLayer))
            {
                table.Layer = _settings.TableLayer;
            }

            // Size of table: rows = data rows + 1 header row + maybe 1 title row, columns = specified count
            table.SetSize(_points.SortedPoints.Count + 2, _settings.Columns.Count);
            table.Position = _insertionPoint;

            // azimuth of view
            var azimuth = Convert.ToDouble(Application.GetSystemVariable("ViewTwist").ToString());

            // rotate
            if (Math.Abs(azimuth - 0.0) > 0.00001)
            {
                // ViewTwist is in radians; rotating by its negative about the insertion point
                // around Z keeps the table level in a twisted view.
                var rotation = Matrix3d.Rotation(-azimuth, Vector3d.ZAxis, _insertionPoint);
                table.TransformBy(rotation);
            }

            // variables to loop through cells
            var columnIndex = 0;
            // For example, 10 points and 4 columns give 12 rows: title in row 0, header in row 1,
            // data in rows 2 to 11. Without a title, row 0 is deleted, so the header is row 0 and
            // data fills rows 1 to 10.
            var dataRow = 2;

            // title row, or remove it when there is no title
            if (!string.IsNullOrEmpty(_settings.TableTitle))
            {
                // The title cell gets no column setting, so it gets no alignment, tooltip or
                // custom data.
                var titleCell = table.Cells[0, 0];
                configureCell(titleCell, null, _settings.TableTitle, "Title");
            }
            else
            {
                // Removing row 0 shifts the header to row 0, so dataRow becomes 1.
                table.DeleteRows(0, 1);
                dataRow = 1;
            }

            // create header cells and size
            foreach (var column in _settings.Columns)
            {
                var headerCell = table.Cells[dataRow - 1, columnIndex];
                configureCell(headerCell, column, column.Title, "Header");

                // A fixed width from settings is scaled for the drawing; otherwise the header text
                // width becomes the starting width.
                if (column.Width > 0.0) table.Columns[columnIndex].Width = column.Width * getC3DScale();
                else
                    table.Columns[columnIndex].Width =
                        getColumnWidth(headerCell);

                columnIndex++;
            }

            // for each point
            foreach (var point in _points.SortedPoints)
            {
                columnIndex = 0;

                foreach (var column in _settings.Columns)
                {
                    var dataCell = table.Cells[dataRow, columnIndex];
                    configureCell(dataCell, column, Points.GetPointProperty(column.Contents, point), "Data");

                    if (column.Width > 0.0) table.Columns[columnIndex].Width = column.Width * getC3DScale();
                    else
                    {
                        var width = getColumnWidth(dataCell);
                        // Auto-width columns only grow, so each ends as wide as the widest of its
                        // header and data cells.
                        if (width > table.Columns[columnIndex].Width) table.Columns[columnIndex].Width = width;
                    }

                    columnIndex++;
                }

                dataRow++;
            }

            table.GenerateLayout();

            // The document is locked and model space is opened for write. AddNewlyCreatedDBObject
            // hands the new table to the transaction, and Commit keeps it.
            using (Active.Document.LockDocument())
            {
                using (var trans = Active.Database.TransactionManager.StartTransaction())
                {
                    using (var bt = (BlockTable) trans.GetObject(Active.Database.BlockTableId, OpenMode.ForRead))
                    {
                        using (var btr =
                            (BlockTableRecord) trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite))
                        {
                            btr.AppendEntity(table);
                            trans.AddNewlyCreatedDBObject(table, true);
                            trans.Commit();
                        }
                    }
                }
            }
        }

        // get CellAlignment for column; default to center
        private CellAlignment getCellAlignment(ColumnSetting columnSetting)
        {
            // Any value other than "Left" or "Right", including null, centers the text.
            switch (columnSetting.Justification)
            {
                case "Left": return CellAlignment.MiddleLeft;
                case "Right": return CellAlignment.MiddleRight;
                default: return CellAlignment.MiddleCenter;
            }
        }

        // column width
        private double getColumnWidth(Cell cell)
        {
            // Measures the text by laying it out in a temporary MText with width 0, so it does not
            // wrap, using the cell's height and text style.
            using (var mText = new MText())
            {
                mText.Contents = cell.TextString;
                mText.Attachment = AttachmentPoint.MiddleCenter;
                mText.Width = 0;
                mText.TextHeight =
                    cell.TextHeight.Value;
                mText.TextStyleId = cell.TextStyleId.Value;
                var textPoints = mText.GetBoundingPoints();
                // Width is the X difference between two of the bounding points. For example, text
                // 2.0 wide with margin 0.06 and scale 20 gives 2.0 + 0.06 × 20 × 3 = 5.6.
                var width = textPoints[1].X -
                            textPoints[2].X;
                return width + _settings.HorizontalMargin * getC3DScale() * 3;
            }
        }

        // set cell alignment, tooltip, custom data and contents, and apply overrides
        private void configureCell(Cell cell, ColumnSetting columnSetting, string contents, string cellStyleName)
        {
            if (columnSetting != null)
            {
                cell.Alignment = getCellAlignment(columnSetting);
                cell.ToolTip = columnSetting.Contents;
                // Records the column's Contents in the cell under a fixed key.
                cell.SetCustomData("CALTANOR_POINTTABLE", columnSetting.Contents);
            }

            // A content item is added first so that Contents[0] exists to hold the text.
            cell.Contents.Add();
            cell.Contents[0].TextString = contents;

            // without overrides the table style's formatting is kept
            if (!_settings.ApplyOverrides) return;

            // otherwise, apply overrides to Text Style, Height and Margins
            var setting = _settings.CellStyles.Find(c => c.Name == cellStyleName);
            // Overrides apply only when settings hold a cell style named for this row kind:
            // "Title", "Header" or "Data".
            if (setting == null) return;

            cell.Contents[0].TextHeight = setting.TextHeight * getC3DScale();

            var textStyleId = getTextStyleId(setting.TextStyle);
            if (textStyleId != ObjectId.Null)
            {
                cell.Contents[0].TextStyleId = textStyleId;
            }

            cell.Borders.Horizontal.Margin = _settings.HorizontalMargin * getC3DScale();
            cell.Borders.Top.Margin = _settings.VerticalMargin * getC3DScale();
            cell.Borders.Bottom.Margin = _settings.VerticalMargin * getC3DScale();
        }

        /// <summary>
        /// Scale for every height, width and margin. Metric drawings divide DrawingScale by 1000,
        /// so 500 in meters gives 0.5, while 50 in other units stays 50.
        /// </summary>
        private static double getC3DScale()
        {
            if (CivilApplication.ActiveDocument.Settings.DrawingSettings.UnitZoneSettings.DrawingUnits ==
                Autodesk.Civil.Settings.DrawingUnitType.Meters)
                return CivilApplication.ActiveDocument.Settings.DrawingSettings.UnitZoneSettings.DrawingScale / 1000;
            return CivilApplication.ActiveDocument.Settings.DrawingSettings.UnitZoneSettings.DrawingScale;
        }
    }
}
