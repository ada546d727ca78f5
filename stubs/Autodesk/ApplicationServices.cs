// Stands in for the host (AutoCAD): the application, its documents and document locks, with only
// the members the project calls. The document collection is the application's COM face and a
// document is its own COM document (AutoCAD, land and survey).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.UiSurvey;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Runtime;
using Exception = Autodesk.AutoCAD.Runtime.Exception;

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static partial class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        public static Version Version { get; } = new Version(24, 1);
        public static object AcadApplication => DocumentManager;

        /// <summary>Reads a system variable of the active drawing.</summary>
        public static object GetSystemVariable(string name) =>
            DocumentManager.MdiActiveDocument.Database.Variables.TryGetValue(name, out object value) ? value : throw new Exception(ErrorStatus.KeyNotFound);

        public static bool? ShowModalWindow(System.Windows.Window formToShow) => formToShow.ShowDialog();
        public static DialogResult ShowModalDialog(Form formToShow) => formToShow.ShowDialog();
        public static void ShowModelessDialog(Form formToShow) => formToShow.Show();
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static partial class Application
    {
        public static DocumentCollection DocumentManager => Core.Application.DocumentManager;
        public static Version Version => Core.Application.Version;
        public static object AcadApplication => Core.Application.AcadApplication;
        public static object GetSystemVariable(string name) => Core.Application.GetSystemVariable(name);
        public static bool? ShowModalWindow(System.Windows.Window formToShow) => Core.Application.ShowModalWindow(formToShow);
        public static DialogResult ShowModalDialog(Form formToShow) => Core.Application.ShowModalDialog(formToShow);
        public static void ShowModelessDialog(Form formToShow) => Core.Application.ShowModelessDialog(formToShow);
    }

    public partial class DocumentCollection : AcadApplication
    {
        private readonly List<Document> documents = new List<Document>();

        public Document MdiActiveDocument { get; set; }

        /// <summary>Opens a new (civil) drawing from the template; it becomes active when set as MdiActiveDocument.</summary>
        public Document Add(string templateFileName)
        {
            var database = new Database(true, false) { Filename = templateFileName };
            var document = new Document(database, "Drawing" + (documents.Count + 1) + ".dwg");
            documents.Add(document);
            return document;
        }
    }

    public partial class Document : AcadDocument, IAeccDocument, AeccSurveyDocument
    {
        internal Document(Database database, string name)
        {
            Database = database;
            Name = name;
            Editor = new Editor(this);
        }

        public Database Database { get; }
        public Editor Editor { get; }
        public string Name { get; }
        public DocumentLock LockDocument() => new DocumentLock();
    }

    /// <summary>Locks nest freely: the stand-in runs one command at a time.</summary>
    public partial class DocumentLock : IDisposable
    {
        internal DocumentLock() { }
        public void Dispose() { }
    }
}
