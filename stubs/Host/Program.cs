// Stands in for the host (AutoCAD with Civil 3D): acad.exe, its command line. `acad.exe SCRIPT`
// opens one new civil drawing and reads the script as the host reads a script file, one item a
// line: a command name runs that command and the lines after it answer its prompts (an empty line
// is Enter). NETLOAD loads an add-in; -LAYER, POINT and LINE, and the civil commands of Civil.cs,
// make input objects; LIST prints the drawing. Prompts, answers and every message go to stdout.
// A modeless window is served between commands, and after the script until it is closed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Exception = System.Exception;
using Forms = System.Windows.Forms;

namespace Host
{
    internal static partial class Program
    {
        private static readonly Dictionary<string, Action> commands = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase)
        {
            ["NETLOAD"] = netload,
            ["LIST"] = list,
            ["-LAYER"] = layer,
            ["POINT"] = point,
            ["LINE"] = line,
            ["COGOPOINT"] = cogoPoint,
            ["ALIGNMENT"] = alignment,
            ["PROFILE"] = profile,
            ["PROFILEVIEW"] = profileView,
            ["TINSURFACE"] = tinSurface,
            ["ASSEMBLY"] = assembly,
            ["CORRIDOR"] = corridor,
            ["PIPELABELSTYLE"] = pipeLabelStyle,
            ["BLOCK"] = block,
            ["INSERT"] = insert,
        };
        private static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        private static Editor editor => Application.DocumentManager.MdiActiveDocument.Editor;
        private static Database database => Application.DocumentManager.MdiActiveDocument.Database;

        [STAThread]
        private static void Main(string[] args)
        {
            // As on the host, the thread's culture can be changed (PrivaNex.EvdeTix sets a NumberFormat digit count).
            Thread.CurrentThread.CurrentCulture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
            Application.DocumentManager.MdiActiveDocument = Application.DocumentManager.Add("acad.dwt");
            var script = new Script(args.Length > 0 ? File.OpenText(args[0]) : Console.In);
            Editor.Input = script;
            string line;
            while (true)
            {
                Console.Out.Write("\nCommand: ");
                if ((line = script.ReadLine()) == null) break;
                Console.Out.Write(line);
                string[] words = line.Trim().Split(new[] { ' ' }, 2);
                if (words[0].Length == 0) continue;
                if (!commands.TryGetValue(words[0], out Action command))
                {
                    Console.Out.Write("\nUnknown command \"" + words[0].ToUpperInvariant() + "\".");
                    continue;
                }
                // "NETLOAD path.dll": the rest of the line answers the first prompt.
                if (words.Length > 1) script.Push(words[1]);
                try { command(); }
                catch (Exception e) { Console.Out.Write("\n" + ((e as TargetInvocationException)?.InnerException ?? e)); }
                // A modeless window a command showed is drawn and answers between commands.
                if (Forms.Application.OpenForms.Count > 0) Forms.Application.DoEvents();
            }
            Console.Out.WriteLine();
            // The host stays open while a modeless window is: it ends when the user has closed them all.
            while (Forms.Application.OpenForms.Count > 0)
            {
                Forms.Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Creates the add-in's ExtensionApplication and registers its public [CommandMethod]s.</summary>
        private static void netload()
        {
            PromptResult path = editor.GetString(new PromptStringOptions("\nAssembly file name: ") { AllowSpaces = true });
            if (path.Status != PromptStatus.OK) return;
            Assembly assembly = Assembly.LoadFrom(path.StringResult);
            foreach (ExtensionApplicationAttribute application in assembly.GetCustomAttributes(typeof(ExtensionApplicationAttribute), false))
                ((IExtensionApplication)Activator.CreateInstance(application.Type)).Initialize();
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            foreach (Type type in types.Where(t => t.IsPublic))
                foreach (MethodInfo method in type.GetMethods())
                    foreach (CommandMethodAttribute attribute in commandMethods(method))
                        commands[attribute.GlobalName] = () => method.Invoke(method.IsStatic ? null : instance(type), null);
        }

        private static object instance(Type type) => instances.TryGetValue(type, out object obj) ? obj : instances[type] = Activator.CreateInstance(type);

        /// <summary>Each live object of the drawing: handle, type and the properties of its own classes (an entity's layer among them).</summary>
        private static void list()
        {
            foreach (DBObject obj in database.Objects.Where(o => !o.IsErased))
            {
                Console.Out.Write("\n" + obj.Handle + " " + obj.GetType().Name + (obj.OwnerId.Object is DBDictionary owner ? "  Key=" + owner.KeyOf(obj.ObjectId) : ""));
                var classes = new List<Type>();
                for (Type type = obj.GetType(); type != typeof(DBObject); type = type.BaseType) classes.Insert(0, type);
                foreach (PropertyInfo property in classes.SelectMany(t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)).Where(p => p.GetIndexParameters().Length == 0))
                {
                    object value = property.GetValue(obj);
                    if (value != null && value.GetType().GetMethod("ToString", Type.EmptyTypes).DeclaringType != typeof(object))
                        Console.Out.Write("  " + property.Name + "=" + Convert.ToString(value, CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>-LAYER: New makes layers of the names given (separated by commas); Enter ends.</summary>
        private static void layer()
        {
            var options = new PromptKeywordOptions("\nEnter an option ") { AllowNone = true };
            options.Keywords.Add("New");
            while (editor.GetKeywords(options).Status == PromptStatus.OK)
            {
                PromptResult names = editor.GetString(new PromptStringOptions("\nEnter name list for new layer(s): "));
                if (names.Status != PromptStatus.OK) continue;
                using (Transaction tr = database.TransactionManager.StartTransaction())
                {
                    var table = (LayerTable)tr.GetObject(database.LayerTableId, OpenMode.ForWrite);
                    foreach (string name in names.StringResult.Split(',').Select(n => n.Trim()).Where(n => !table.Has(n)))
                    {
                        var record = new LayerTableRecord { Name = name };
                        table.Add(record);
                        tr.AddNewlyCreatedDBObject(record, true);
                    }
                    tr.Commit();
                }
            }
        }

        private static void point()
        {
            PromptPointResult position = editor.GetPoint("\nSpecify a point: ");
            if (position.Status == PromptStatus.OK) append(new DBPoint(position.Value));
        }

        /// <summary>LINE: a line from each point to the next; Enter ends.</summary>
        private static void line()
        {
            PromptPointResult from = editor.GetPoint("\nSpecify first point: ");
            PromptPointResult to;
            while (from.Status == PromptStatus.OK
                && (to = editor.GetPoint(new PromptPointOptions("\nSpecify next point: ") { AllowNone = true })).Status == PromptStatus.OK)
            {
                append(new Line(from.Value, to.Value));
                from = to;
            }
        }

        private static void append(Entity entity)
        {
            using (Transaction tr = database.TransactionManager.StartTransaction())
            {
                var space = (BlockTableRecord)tr.GetObject(database.CurrentSpaceId, OpenMode.ForWrite);
                space.AppendEntity(entity);
                tr.AddNewlyCreatedDBObject(entity, true);
                tr.Commit();
            }
        }

        /// <summary>The script's lines, read as prompts ask; a line can be put back in front.</summary>
        private class Script : TextReader
        {
            private readonly TextReader reader;
            private readonly Stack<string> pushed = new Stack<string>();
            public Script(TextReader reader) { this.reader = reader; }
            public void Push(string line) => pushed.Push(line);
            public override string ReadLine() => pushed.Count > 0 ? pushed.Pop() : reader.ReadLine();
        }
    }
}
