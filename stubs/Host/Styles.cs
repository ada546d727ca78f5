// Stands in for the host (AutoCAD with Civil 3D): PIPELABELSTYLE makes a pipe plan/profile label
// style and child styles of it; NETLOAD passes over methods that need an assembly missing here.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices.Styles;

namespace Host
{
    internal static partial class Program
    {
        /// <summary>The method's [CommandMethod]s; none where its signature needs an assembly missing here (WPF under Mono).</summary>
        private static IEnumerable<CommandMethodAttribute> commandMethods(MethodInfo method)
        {
            try { return method.GetCustomAttributes(typeof(CommandMethodAttribute), false).Cast<CommandMethodAttribute>(); }
            catch (FileNotFoundException) { return Enumerable.Empty<CommandMethodAttribute>(); }
        }

        /// <summary>PIPELABELSTYLE: a pipe plan/profile label style of the name given, then a child style of it per name given; Enter ends.</summary>
        private static void pipeLabelStyle()
        {
            PromptResult name = editor.GetString(new PromptStringOptions("\nEnter label style name: ") { AllowSpaces = true });
            if (name.Status != PromptStatus.OK) return;
            using (Transaction tr = database.TransactionManager.StartTransaction())
            {
                ObjectId id = CivilApplication.ActiveDocument.Styles.LabelStyles.PipeLabelStyles.PlanProfileLabelStyles.Add(name.StringResult);
                var style = (LabelStyle)tr.GetObject(id, OpenMode.ForWrite);
                PromptResult child;
                while ((child = editor.GetString(new PromptStringOptions("\nEnter child style name: ") { AllowSpaces = true, AllowNone = true })).Status == PromptStatus.OK)
                    style.AddChild(child.StringResult);
                tr.Commit();
            }
        }
    }
}
