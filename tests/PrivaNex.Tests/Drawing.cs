using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Xunit;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Forms = System.Windows.Forms;

// The tests share the host stand-in's active drawing, answers and output: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrivaNex.Tests
{
    /// <summary>Does the host's part for a test: a fresh civil drawing made active, its answers and its output.</summary>
    public static class Drawing
    {
        public static StringWriter Output { get; private set; }

        /// <summary>Makes a new civil drawing active; its prompts read the answers, one a line.</summary>
        public static Document New(string answers = "")
        {
            Thread.CurrentThread.CurrentCulture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            Answer(answers);
            Console.SetOut(Output = new StringWriter());
            Document document = Application.DocumentManager.Add("acad.dwt");
            Application.DocumentManager.MdiActiveDocument = document;
            return document;
        }

        /// <summary>Sets the answers the prompts read next, one a line ("" is Enter).</summary>
        public static void Answer(string answers) => Editor.Input = new StringReader(answers);

        /// <summary>Adds the entity to model space and returns its handle, as answers give it.</summary>
        public static string Add(Entity entity)
        {
            Database database = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = database.TransactionManager.StartTransaction())
            {
                ((BlockTableRecord)tr.GetObject(database.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(entity);
                tr.Commit();
            }
            return entity.Handle.ToString();
        }

        /// <summary>Runs the action, closing each form it shows (message boxes, dialogs); returns how many it showed.</summary>
        public static int ClosingForms(Action action)
        {
            int shown = 0;
            using (var timer = new Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Forms.Form form in Forms.Application.OpenForms.Cast<Forms.Form>().ToList())
                    {
                        form.Close();
                        shown++;
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }
    }
}
