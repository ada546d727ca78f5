// Stands in for the host (Civil 3D): the civil application, its document for each drawing and the
// root of the drawing's settings. Later files add the members the parts call (partial classes).
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.Settings;

namespace Autodesk.Civil.ApplicationServices
{
    public static partial class CivilApplication
    {
        public static CivilDocument ActiveDocument =>
            CivilDocument.GetCivilDocument(Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database);
    }

    public partial class CivilDocument
    {
        private CivilDocument(Database database)
        {
            Database = database;
            Settings = new SettingsRoot();
        }

        internal Database Database { get; }
        public SettingsRoot Settings { get; }

        public static CivilDocument GetCivilDocument(Database database) =>
            database.CivilDocument ?? (database.CivilDocument = new CivilDocument(database));
    }
}

namespace Autodesk.Civil.Settings
{
    public partial class SettingsRoot
    {
        public SettingsDrawing DrawingSettings { get; } = new SettingsDrawing();
    }

    public partial class SettingsDrawing { }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public partial class Database
    {
        internal Autodesk.Civil.ApplicationServices.CivilDocument CivilDocument;
    }
}
