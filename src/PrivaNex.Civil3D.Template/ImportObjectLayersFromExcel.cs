/*
 * Applies object-layer settings from a user-chosen Excel worksheet to the active Civil 3D drawing,
 * reading columns A to E as type name, layer, modifier, modifier value and lock flag. The
 * constructor connects to a running Excel, lists the workbook's sheets, and shows
 * ImportObjectLayersView bound to ImportObjectLayersViewModel. Only when the dialog returns true
 * does it pick the chosen sheet and call proceedWithImport. That method runs SetObjectLayer for
 * every SettingsObjectLayerType value under a progress meter, and each type commits in its own
 * transaction.
 */
using System;
using System.Collections.Generic;
using PrivaNex.Excel;
using System.Windows;
using PrivaNex.AutoCAD.Objects;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.Settings;

namespace PrivaNex.Civil3D.Template
{
    public class ImportObjectLayersFromExcel
    {
        private readonly string _filename;
        private readonly ExcelApplication _excelApplication;
        private readonly ExcelWorkbook _workBook;
        private readonly ExcelWorksheet _workSheet;

        
        public ImportObjectLayersFromExcel()
        {
            var ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            var sheetNames = new List<string>();

            // Excel must already be running. Otherwise the constructor stops before any workbook
            // object is created.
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

                _filename = _workBook.Name;

                // A workbook with no sheets ends here without a dialog, which also keeps the view
                // model from indexing an empty list.
                if (_workBook.Worksheets.Count == 0) return;

                foreach (ExcelWorksheet sheet in _workBook.Worksheets)

                {
                    sheetNames.Add(sheet.Name);
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // A COM failure gets a short message and any other exception shows its full text.
                // In either case nothing is imported.
                MessageBox.Show("Unable to Connect to Excel.","Connect to Excel Error", 
                    MessageBoxButton.OK,MessageBoxImage.Exclamation);
                return;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Connect to Excel Error"
                    , MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            var vm = new ImportObjectLayersViewModel(_filename,sheetNames);
            var wpf = new ImportObjectLayersView();

            wpf.DataContext = vm;
            Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowModalWindow(wpf);

            // DialogResult is true only when the view's OK button or a double-click in the sheet
            // list set it. Closing the window any other way leaves it null or false, and the
            // import is skipped.
            if (wpf.DialogResult != null && wpf.DialogResult.Value)
            {
                // The selected name comes from the list built from these same sheets, so one of
                // them matches it.
                foreach (ExcelWorksheet sheet in _workBook.Worksheets)
                {
                    if (sheet.Name == vm.SelectedWorksheet)
                    {
                        _workSheet = sheet;
                    }
                }
            }
            else
            {
                _workSheet = null;
                ed.WriteMessage("\nNo Worksheet Selected.");
                return;
            }


            proceedWithImport();

        }

        private void proceedWithImport()
        {
            
            Array settingsLayerTypes = Enum.GetValues(typeof(SettingsObjectLayerType));

            //Progress Bar Setup
            var prog = new ProgressMeter();
            prog.SetLimit(settingsLayerTypes.GetLength(0));

            //Begin Progress Bar
            prog.Start("Importing Object Layers");
             
            // The finally block stops and disposes the meter even if SetObjectLayer throws
            // partway. Types already processed stay committed.
            try
            {
                foreach (SettingsObjectLayerType settingsLayerType in settingsLayerTypes)
                {
                    SetObjectLayer(settingsLayerType);
                    prog.MeterProgress();
                }
            }
            finally
            {
                prog.Stop();
                prog.Dispose();
            }
        }

        /// <summary>
        /// Scans data rows from row 2 and applies only the first row whose column A text equals the
        /// type's name, then returns, so later duplicates are ignored. The scan also ends at the
        /// first row with an empty column A. A type listed below such a gap, or not listed at all,
        /// keeps its current settings.
        /// </summary>
        private void SetObjectLayer(SettingsObjectLayerType settingsObjectLayerType)
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            var tm = db.TransactionManager;
            SettingsObjectLayers objectLayerList = CivilApplication.ActiveDocument.Settings.DrawingSettings.ObjectLayerSettings;

            for (int rowNumber = 2; rowNumber <= _workSheet.RowCount; rowNumber++)
            {
                if (_workSheet.GetCellValue(rowNumber, 1) == null)
                {
                    return;
                }
                if (Convert.ToString(_workSheet.GetCellValue(rowNumber, 1)) == settingsObjectLayerType.ToString())
                {
                    string objectLayerName = Convert.ToString(_workSheet.GetCellValue(rowNumber, 2));
                    // Column C is compared without regard to case. NONE and PREFIX select those
                    // modifiers, and any other text, empty included, selects Suffix.
                    string modifier = Convert.ToString(_workSheet.GetCellValue(rowNumber, 3)).ToUpper();
                    string value = Convert.ToString(_workSheet.GetCellValue(rowNumber, 4));
                    bool locked = false;
                    try
                    {
                        // A cell that does not unbox to bool, such as text, leaves the layer
                        // unlocked.
                        locked = (bool)_workSheet.GetCellValue(rowNumber, 5);
                    }
                    catch {}
                    

                    using (doc.LockDocument())
                    {
                        using (Transaction tr = tm.StartTransaction())
                        {
                            SettingsObjectLayer objectLayer = objectLayerList.GetObjectLayerSetting(settingsObjectLayerType);
                            Layer layer = new Layer(doc, objectLayerName);
                            // The layer name changes only when a layer of that name already exists
                            // in the drawing. Otherwise the setting keeps its current layer, while
                            // the modifier and lock fields are still applied.
                            if (layer.LayerTableRecord != null)
                            {
                                objectLayer.LayerName = objectLayerName;
                            }
                            
                            objectLayer.Modifier = ObjectLayerModifierType.None;
                            
                            if (modifier.ToUpper() == "NONE")
                            {
                                objectLayer.Modifier = ObjectLayerModifierType.None;
                            }
                            else if (modifier.ToUpper() == "PREFIX")
                            {
                                objectLayer.Modifier = ObjectLayerModifierType.Prefix;
                            }
                            else
                            {
                                objectLayer.Modifier = ObjectLayerModifierType.Suffix;
                            }
                            if (value != null)
                            {
                                objectLayer.ModifierValue = value;
                            }
                           
                            objectLayer.Locked = locked;
    
                            tr.Commit();
                        }
                    }

                    return;
                }
            }
        }
    }
}
