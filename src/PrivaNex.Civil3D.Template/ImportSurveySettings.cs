/*
 * Builds survey settings in a Civil 3D drawing from one worksheet of a workbook open in Excel. The
 * constructor connects to Excel, records the workbook name and its sheet names, and shows
 * ImportSurveySettingsView bound to an ImportSurveySettingsViewModel that wraps this object. The
 * public methods then act on the drawing. InsertBlocks loads block definitions from a folder of
 * drawings, and the create methods read rows of the sheet named by WorksheetName to make point
 * styles, a description key set and figure prefixes, or to place one sample point per point style.
 * Point styles need the blocks they name, and description keys can use point styles only once
 * those exist.
 */
using System;
using System.Collections.Generic;
using PrivaNex.Excel;
using System.IO;
using System.Linq;
using System.Windows;
using PrivaNex.Civil3D.COM;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using PrivaNex.AutoCAD.Objects;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.DatabaseServices.Styles;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.Survey;
using Autodesk.Civil.ApplicationServices;

namespace PrivaNex.Civil3D.Template
{
    public class ImportSurveySettings
    {
        private readonly ExcelWorkbook _workBook;
        /// <summary>
        /// Captured once, from the document that is active at construction.
        /// </summary>
        private readonly Autodesk.AutoCAD.EditorInput.Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
        private readonly Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
        private readonly ExcelApplication _excelApplication;

        public string ExcelFilename { get; set; }
        public List<string> WorksheetNames { get; set; }
        public string DescriptionKeySetName { get; set; }
        public string FigurePrefixLibraryName { get; set; }
        public string WorksheetName { get; set; }
        private ExcelWorksheet WorkSheet
        {
            get
            {
                return _workBook.Worksheets.FirstOrDefault(workSheet => workSheet.Name == WorksheetName);
            }
        }
        public ImportSurveySettings()
        {
            WorksheetNames = new List<string>();
            if (!ExcelApplication.IsExcelOpen())
            {
                MessageBox.Show("Unable to Connect to Excel", "Connect to Excel", 
                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            
            try
            {
                _excelApplication = new ExcelApplication();
                _workBook = new ExcelWorkbook(_excelApplication, false); //opens the user selected workbook.
                
                ExcelFilename = _workBook.Name;
                
                // A workbook without sheets returns before the dialog is shown.
                if (_workBook.Worksheets.Count == 0) return;
                
                foreach (ExcelWorksheet workSheet in _workBook.Worksheets)

                {
                    WorksheetNames.Add(workSheet.Name);
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                MessageBox.Show("Unable to Connect to Excel.","Connect to Excel Error", 
                    MessageBoxButton.OK,MessageBoxImage.Exclamation);
                return;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Connect to Excel Error"
                    , MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            var vm = new ImportSurveySettingsViewModel(this);
            var wpf = new ImportSurveySettingsView();

            wpf.DataContext = vm;
            Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowModalWindow(wpf);
        }
        
        
        
        /// <summary>
        /// Loads each .dwg file directly inside folderPath, not in subfolders, as a block
        /// definition named after the file without its extension. Names that are already defined
        /// are skipped. All files share one transaction, committed after the last one.
        /// </summary>
        public void InsertBlocks(string folderPath)
        {
            TransactionManager tm = db.TransactionManager;
            string[] filenames;

            try
            {
                // Any failure listing the folder, such as a missing or malformed path, ends the
                // method with a message before anything is locked.
                filenames = Directory.GetFiles(folderPath, "*.dwg");
            }
            catch
            {
                MessageBox.Show("Invalid Path.", "CALTANOR Import Survey Settings"
                    , MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            //Progress Bar Setup
            
            var prog = new ProgressMeter();
            prog.SetLimit(filenames.Count());
            prog.Start("Inserting Block Definitions");

            using (Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())
                {
                    using (BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead))
                    {
                        try
                        {
                            foreach (string filename in filenames)
                            {
                                string blockName = Path.GetFileNameWithoutExtension(filename);
                                
                                try
                                {
                                    ObjectId btrId = Blocks.GetTableRecordId(bt.Id, blockName);
                                    // Only a missing block is read in. An existing definition with
                                    // the same name is left unchanged.
                                    if (btrId.IsNull)
                                    {
                                        using (Database dbNew = new Database(false, false))
                                        {
                                            // The file is read into a separate database with no
                                            // document and inserted into this drawing as a block.
                                            // The new record is then renamed to the base name, so
                                            // a file MH.dwg becomes block MH.
                                            dbNew.ReadDwgFile(filename, FileShare.Read, true, "");
                                            btrId = db.Insert(filename, dbNew, false);
                                            BlockTableRecord btr =
                                                (BlockTableRecord)tr.GetObject(btrId, OpenMode.ForWrite);
                                            btr.Name = blockName;
                                            btr.Dispose();
                                        }
                                    }

                                }
                                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                                {
                                    // A runtime error on one file is reported and the loop goes
                                    // on, keeping the blocks already inserted in the same
                                    // transaction.
                                    ed.WriteMessage("\nProblem inserting block " + blockName + " because " + ex.Message);
                                }
                                // The meter advances for each file, whether or not it was
                                // inserted.
                                prog.MeterProgress();
                            }
                            tr.Commit();

                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception ex)
                        {
                            // A runtime error outside the per-file handler aborts the transaction,
                            // which undoes every block inserted in this run.
                            tr.Abort();
                            ed.WriteMessage("\nProblem occured because " + ex.Message);
                        }
                    }
                }
            }
            prog.Stop();
            prog.Dispose();

            MessageBox.Show("Block Definition Insertion Complete.", "CALTANOR Import Survey Settings", MessageBoxButton.OK);
        }
        
        /// <summary>
        /// Makes or updates one point style for each data row that names a style in column F and a
        /// block in column G that is already in the drawing. All rows run in one transaction,
        /// committed after the last row.
        /// </summary>
        public void CreatePointStyles()
        {
            TransactionManager tm = db.TransactionManager;

            using (Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = tm.StartTransaction())
                {
                    using (BlockTable bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead))
                    {
                        CivilDocument civilDoc = CivilApplication.ActiveDocument;

                        for (int rowNumber = 2; rowNumber <= WorkSheet.RowCount; rowNumber++)
                        {
                            if (WorkSheet.GetCellValue(rowNumber, 1) == null)
                            {
                                break;
                            }
                            string pointStyleName = Convert.ToString(WorkSheet.GetCellValue(rowNumber, 6));
                            // Rows without a style name are skipped, so the same sheet can hold
                            // description keys that set no style.
                            if (string.IsNullOrEmpty(pointStyleName.Trim()))
                            {
                                continue;
                            }
                            // The style is created only when its block exists, so InsertBlocks has
                            // to run first. Otherwise the row is reported and skipped.
                            if (Blocks.GetTableRecordId(bt.Id
                                , Convert.ToString(WorkSheet.GetCellValue(rowNumber, 7))).IsNull)
                            {
                                ed.WriteMessage("\nBlock " + Convert.ToString(WorkSheet.GetCellValue(rowNumber, 7)) 
                                    + " not found in drawing. Point style " + pointStyleName + " will not be created.");
                                continue;
                            }

                            ObjectId id;
                            try
                            {
                                // If Add throws, for example because the name is taken, the
                                // existing style of that name is fetched instead. Running again
                                // therefore updates styles in place.
                                id = civilDoc.Styles.PointStyles.Add(pointStyleName);
                            }
                            catch 
                            {
                                id = civilDoc.Styles.PointStyles[pointStyleName];
                            }
                            
                            PointStyle pointStyle = tr.GetObject(id, OpenMode.ForWrite) as PointStyle;
                            pointStyle.MarkerType = PointMarkerDisplayType.UseSymbol;
                            pointStyle.MarkerSymbolName = Convert.ToString(WorkSheet.GetCellValue(rowNumber, 7));
                            pointStyle.SizeType = MarkerSizeType.UseDrawingScale;
                            try
                            {
                                // Column H is divided by 12, so 1.5 gives a marker size of 0.125.
                                // A value that cannot be converted falls back to 0.0125.
                                pointStyle.MarkerSize = (Convert.ToDouble(WorkSheet.GetCellValue(rowNumber, 8)))
                                    / 12;
                            }
                            catch
                            {
                                pointStyle.MarkerSize = 0.0125d;
                            }
                        }
                        tr.Commit();
                        MessageBox.Show("Creation of Point Styles Complete.", "Point Style Creation"
                            , MessageBoxButton.OK);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the whole description key set named DescriptionKeySetName. Any set of that name
        /// is removed first, ignoring errors such as a missing set. Then an empty set is added and
        /// filled row by row through the COM interface, with no transaction.
        /// </summary>
        public void CreateDescriptionKeys()
        {
            if (string.IsNullOrEmpty(DescriptionKeySetName))
            {
                MessageBox.Show("Please enter a name for the description key set.", "CALTANOR Import Survey Settings", MessageBoxButton.OK, MessageBoxImage.Exclamation);
               return;
            }
           
            try
            {
                COM.COM.C3D_Doc.PointDescriptionKeySets.Remove(DescriptionKeySetName);
            }
            catch
            {
            }
            
            var dKeySet = COM.COM.C3D_Doc.PointDescriptionKeySets.Add(DescriptionKeySetName);

            for (int rowNumber = 2; rowNumber <= WorkSheet.RowCount; rowNumber++)
            {
                if (WorkSheet.GetCellValue(rowNumber, 1) == null)
                {
                    break;
                }
                Autodesk.AECC.Interop.Land.AeccPointDescriptionKey descriptionKey;
                try
                {
                    // Each row's column B becomes the key code. When Add throws, for example on a
                    // repeated code, the row is skipped entirely.
                    descriptionKey = dKeySet.Add(Convert.ToString(WorkSheet.GetCellValue(rowNumber, 2)));
                }
                catch
                {
                    continue;
                }
                
                descriptionKey.Format = Convert.ToString(WorkSheet.GetCellValue(rowNumber, 4));
               
                // A non-empty column E turns on the layer override with that layer. An empty cell
                // turns it off.
                if (WorkSheet.GetCellValue(rowNumber, 5) != null)
                {
                    descriptionKey.OverrideLayer = true;
                    descriptionKey.Layer = Convert.ToString(WorkSheet.GetCellValue(rowNumber, 5));
                }
                else
                {
                    descriptionKey.OverrideLayer = false;
                }

                string pointStyleName = Convert.ToString(WorkSheet.GetCellValue(rowNumber, 6));
                // A style is assigned only when column F is filled and a point style of that name
                // exists. If the lookup or assignment throws, the override is switched back off
                // and the key is reported by name.
                if (pointStyleName != null && pointStyleName.Trim() != "")
                {
                    descriptionKey.OverridePointStyle = true;
                    
                    try
                    {
                        AeccPointStyle pointStyle =
                            COM.COM.C3D_Doc.PointStyles[Convert.ToString(WorkSheet.GetCellValue(rowNumber, 6))];
                        descriptionKey.set_PointStyle(pointStyle);

                    }
                    catch
                    {
                        ed.WriteMessage("\nUnable to set point style for description key " + descriptionKey.Name + ".");
                        descriptionKey.OverridePointStyle = false;
                    }
                }
                else
                {
                    descriptionKey.OverridePointStyle = false;
                }
                // Scale and label style are never overridden by these keys.
                descriptionKey.OverrideScaleParameter = false;

                descriptionKey.OverridePointLabelStyle = false;
                
                
            }
            MessageBox.Show("Description Key Creation Complete.", "CALTANOR Import Survey Settings", MessageBoxButton.OK);
        }

        /// <summary>
        /// Finds the figure prefix library named FigurePrefixLibraryName, and creates it when the
        /// lookup fails or returns nothing. It then creates or updates a prefix for each row
        /// flagged in column I.
        /// </summary>
        public void CreateFigurePrefixes()
        {
            

            AeccSurveyFigurePrefixDatabase figureDatabase = null;
            
            if (string.IsNullOrEmpty(FigurePrefixLibraryName))
            {
                MessageBox.Show("Please enter a name for the figure prefix library.", "CALTANOR Import Survey Settings", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            try
            {
                figureDatabase = COM.COM.C3D_Doc_Survey.FigurePrefixDatabases.FindItem(FigurePrefixLibraryName);
            }
            catch {}

            if (figureDatabase == null)
            {
                figureDatabase = COM.COM.C3D_Doc_Survey.FigurePrefixDatabases.Create(FigurePrefixLibraryName);    
            }
           
            
            for (int rowNumber = 2; rowNumber <= WorkSheet.RowCount; rowNumber++)
            {
                if (WorkSheet.GetCellValue(rowNumber, 1) == null)
                {
                    break;
                }
                bool writeToLibrary = false;
                try
                {
                    // Only a cell that unboxes to bool true writes the row. Text, numbers and
                    // empty cells all leave it out.
                    writeToLibrary = (bool)WorkSheet.GetCellValue(rowNumber, 9);
                }
                catch
                {
                }
                if (writeToLibrary)
                {
                    AeccSurveyFigurePrefix figurePrefix = null;
                    string prefixString = Convert.ToString(WorkSheet.GetCellValue(rowNumber, 2));
                    // Asterisks are stripped from the column B code, so EP* becomes the prefix EP.
                    prefixString = prefixString.Replace("*", "");

                    try
                    {
                        // A failed match is ignored and treated like no match, which creates a new
                        // prefix.
                        figurePrefix = figureDatabase.GetMatchedFigurePrefix(prefixString);
                    }
                    catch {}


                    try
                    {
                        if (figurePrefix == null)
                            figurePrefix = figureDatabase.Create(prefixString);
                        
                        // A flag is on only when its cell is 1. An empty cell converts to 0.
                        // Non-numeric text throws, and the row is reported and left unsaved.
                        int isBreakline = Convert.ToInt32(WorkSheet.GetCellValue(rowNumber, 10));
                        int isLotline = Convert.ToInt32(WorkSheet.GetCellValue(rowNumber, 11));

                        figurePrefix.IsBreakline = (isBreakline == 1);
                        figurePrefix.IsLotLine = (isLotline == 1);
                        figurePrefix.Layer = Convert.ToString(WorkSheet.GetCellValue(rowNumber, 12));
                        figurePrefix.Save();
                    }
                    catch (System.Exception ex)
                    {
                        ed.WriteMessage("\nProblem saving figure prefix " + prefixString + " because " + ex.Message);
                    }
                    
                }
            }
            MessageBox.Show("Figure Prefix Creation Complete.", "CALTANOR Import Survey Settings", MessageBoxButton.OK);
        }

        /// <summary>
        /// Places one point for each point style in C3D_Doc's PointStyles, with its raw description
        /// set to the style name and drawn in that style. The points form rows of five starting at
        /// 5000,5000, stepping 20 in X, and each new row moves 20 down in Y. The worksheet is not
        /// read.
        /// </summary>
        public void CreatePoints()
        {
            

            var points = COM.COM.C3D_Doc.Points; //AeccPoints
            double x = 5000d;
            double y = 5000d;
            const double xSpacing = 20d;
            const double ySpacing = -20d;
            int row = 1;

            foreach (AeccPointStyle pointStyle in COM.COM.C3D_Doc.PointStyles)
            {
                var coord = new[] { x, y, 0.0 };
                var point = points.Add(coord);
                point.RawDescription = pointStyle.Name;
                point.set_Style(pointStyle);

                row++;
                // row counts the next slot. After the fifth point it reaches 6, so the sixth point
                // returns to X 5000 at Y 4980.
                if (row == 6)
                {
                    row = 1;
                    x = 5000d;
                    y+=ySpacing;
                }
                else
                {
                    x+=xSpacing;
                } 
            }
            MessageBox.Show("Point Creation Complete.", "CALTANOR Import Survey Settings", MessageBoxButton.OK);
        }
    }
}
