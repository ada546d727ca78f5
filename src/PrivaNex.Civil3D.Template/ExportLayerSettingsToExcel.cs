/*
 * Writes the object-layer settings of the active Civil 3D drawing to a new Excel worksheet. The
 * constructor enumerates every SettingsObjectLayerType value and writes a header row. It then
 * calls getObjectLayer once per value with a row counter that starts at 2, advancing a progress
 * meter as it goes. Excel stays hidden while cells are filled and is shown after the columns are
 * auto-fitted.
 */
using System;
using PrivaNex.Excel;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.Settings;

namespace PrivaNex.Civil3D.Template
{
    public class ExportLayerSettingsToExcel
    {
        private readonly ExcelWorkbook _workBook;
        private readonly ExcelWorksheet _workSheet;
        private readonly ExcelApplication _excelApplication;
        /// <summary>
        /// Taken from the document that is active when this object is built. Both the connection
        /// failure and per-type read errors are reported here.
        /// </summary>
        private readonly Autodesk.AutoCAD.EditorInput.Editor ed =  Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

        public ExportLayerSettingsToExcel()
        {
            
            Array settingsLayerTypes = Enum.GetValues(typeof (SettingsObjectLayerType));

            //Progress Bar Setup
            var prog = new ProgressMeter();
            prog.SetLimit(settingsLayerTypes.GetLength(0));

            _excelApplication = new ExcelApplication();
            // When no Excel instance is available, only a message is written: no workbook is
            // created and the meter is never started.
            if (_excelApplication.Application == null)
            {
                ed.WriteMessage("\nUnable to connect to Excel.");
            }
            else
            {
                _workBook = new ExcelWorkbook(_excelApplication, true);
                _workSheet = _workBook.Worksheets[0];
                _workSheet.Name = "Civil 3D Object Layers";
                _excelApplication.Visible = false;

                //Begin Progress Bar
                prog.Start("Exporting Object Layers");

                int rowNumber = 1;
                _workSheet.SetCellValue(rowNumber,1,"Object");
                _workSheet.SetCellValue(rowNumber,2,"Layer");
                _workSheet.SetCellValue(rowNumber,3,"Modifier");
                _workSheet.SetCellValue(rowNumber,4,"Value");
                _workSheet.SetCellValue(rowNumber,5,"Locked");
                _workSheet.SetCellValue(rowNumber,6,"Note");
                rowNumber++;

                foreach (SettingsObjectLayerType settingsLayerType in settingsLayerTypes)
                {
                    getObjectLayer(settingsLayerType, rowNumber);
                    prog.MeterProgress();
                    rowNumber++;
                }

                prog.Stop();
                prog.Dispose();
                // With N layer types, data fills rows 2 to N+1 and rowNumber ends at N+2, so the
                // fit range runs from A1 to F(N+1).
                _workSheet.AutoFit("A1","F" + (rowNumber - 1));
                _excelApplication.Visible = true;

            }
        }


        /// <summary>
        /// Starts from defaults of None, no value and unlocked. If reading the modifier, its value
        /// or the lock flag throws, the error goes to the command line. The properties not yet read
        /// keep their defaults and the row is still written.
        /// </summary>
        private void getObjectLayer(SettingsObjectLayerType settingsObjectLayerType,int rowNumber)
        {
            
            SettingsObjectLayers objectLayerList = CivilApplication.ActiveDocument.Settings.DrawingSettings.ObjectLayerSettings;
            SettingsObjectLayer objectLayer = objectLayerList.GetObjectLayerSetting(settingsObjectLayerType);
            string layer = objectLayer.LayerName;
            string modifier = "None";
            string value = null;
            bool locked = false;

            try
            {
                modifier = objectLayer.Modifier.ToString();
                value = objectLayer.ModifierValue;
                locked = objectLayer.Locked;
            }
            catch (System.Exception ex)
            {
                string message = String.Format("Problem exporting object layer properties for {0}: {1}.", settingsObjectLayerType.ToString(), ex.Message);
                ed.WriteMessage(message);
            }

            _workSheet.SetCellValue(rowNumber,1,settingsObjectLayerType.ToString());
            _workSheet.SetCellValue(rowNumber,2,layer);
            _workSheet.SetCellValue(rowNumber,3,modifier);
            _workSheet.SetCellValue(rowNumber,4,value);
            _workSheet.SetCellValue(rowNumber,5,locked.ToString());
        }
    }
}
