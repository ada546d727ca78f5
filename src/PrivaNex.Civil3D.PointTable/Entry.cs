/*
 * Opens the modal WPF dialogs behind the commands, setting each view's DataContext to a view model
 * that wraps its model before showing it. Run refuses to open when the Civil document has no
 * points, while Settings and Update open without checks. StudyTableStyle writes the cell styles of
 * the first table style to the editor. It then edits the margins of the database's current table
 * style inside a document lock and a transaction.
 */
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using PrivaNex.Civil3D.PointTable.Settings;
using PrivaNex.Civil3D.PointTable.Support;
using PrivaNex.AutoCAD;

namespace PrivaNex.Civil3D.PointTable
{
    public class Entry
    {
        public void Run()
        {
            // Check to ensure points exist in drawings
            if (Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument.GetAllPointIds().Count == 0)
            {
                // The check happens before a Model is built, so no settings are read and no dialog
                // appears for an empty drawing.
                Active.Editor.WriteMessage("\nNo points exist in drawing.");
                return;
            }
            
            // The Model constructor reads the stored command settings and loads point groups and
            // points. The view model below seeds its alignment option from those settings.
            Model model = new Model();
            ViewModel viewModel = new ViewModel(model);
            // DataContext is set before ShowModalWindow so the bindings resolve when the window
            // first renders.
            View view = new View {DataContext = viewModel};
            Application.ShowModalWindow(view);        
        }

        public void Settings()
        {
            SettingsModel settingsModel = new SettingsModel();
            SettingsViewModel settingsViewModel = new SettingsViewModel(settingsModel);
            SettingsView settingsView = new SettingsView {DataContext = settingsViewModel};
            Application.ShowModalWindow(settingsView);
        }

        public void Update()
        {
            Update.UpdateTable updateTable = new Update.UpdateTable();

            Update.ViewModel viewModel = new Update.ViewModel(updateTable);
            Update.View view = new Update.View { DataContext = viewModel };
            Application.ShowModalWindow(view);
        }

        public void StudyTableStyle()
        {
            // Study a Civil 3D Table Style
            PrivaNex.AutoCAD.Objects.TableStyles tableStyles = new PrivaNex.AutoCAD.Objects.TableStyles(AutoCAD.Active.Document);
            // First throws when the drawing has no table styles, and the exception then reaches
            // the command's catch block.
            PrivaNex.AutoCAD.Objects.TableStyle AutoCADTableStyle = tableStyles.First();
            object cellStyle = AutoCADTableStyle.TableStyleRecord.CellStyles[0];

            foreach (object CellStyle in AutoCADTableStyle.TableStyleRecord.CellStyles)
            {
                Active.Editor.WriteMessage("\n" + $"CellStyle Type: '{CellStyle.GetType()}'; " + $"CellStyle.ToString: {CellStyle.ToString()}");
            }

            // Making manual edits to a Civil 3D Table Style
            using (Active.Document.LockDocument())
            {
                // A session-context command must lock the document itself before it writes to the
                // database. The using block releases the lock after the transaction is disposed.
                using (Autodesk.AutoCAD.DatabaseServices.Transaction transaction = AutoCAD.Active.Database.TransactionManager.StartTransaction())
                {
                    // The style is opened for read and then upgraded, so it is write-enabled only
                    // while its margins change.
                    Autodesk.AutoCAD.DatabaseServices.TableStyle tableStyle = transaction.GetObject(AutoCAD.Active.Database.Tablestyle, Autodesk.AutoCAD.DatabaseServices.OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.TableStyle;

                    // Open the table style for write
                    tableStyle.UpgradeOpen();

                    // Change existing table's style Left to right cell margins
                    tableStyle.HorizontalCellMargin = 1;

                    // Top to bottom cell margins
                    tableStyle.VerticalCellMargin = 1;

                    // The same bottom margin of 5 is applied under two cell style names, one with
                    // and one without the leading underscore.
                    tableStyle.SetMargin(Autodesk.AutoCAD.DatabaseServices.CellMargins.Bottom, 5, "_HEADER");
                    tableStyle.SetMargin(Autodesk.AutoCAD.DatabaseServices.CellMargins.Bottom, 5, "Header");

                    // Put the table style back to being of readonly access
                    tableStyle.DowngradeOpen();
                    // Without Commit, disposing the transaction would discard the margin edits.
                    transaction.Commit();
                }
            } // Unlock Active Document
        }
    }
}
