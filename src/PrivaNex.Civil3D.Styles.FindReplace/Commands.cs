/*
 * Registers the AutoCAD commands for the style tools and holds several test routines. The two
 * Session commands only construct FindReplace or BackgroundMask and turn an AutoCAD runtime
 * exception into a message box. The test1 command opens a fixed child pipe label style and reads
 * the border linetype of its first text component. The Test methods have no CommandMethod
 * attribute. Test, Test2 and Test3 build a records collection from the active documents, print its
 * entries to the command line and then call Replace. Test4, Test5 and Test6 open particular styles
 * in a transaction and commit.
 */
using System;
using System.Windows.Forms;

using Acad = Autodesk.AutoCAD;
using Civ = Autodesk.Civil;

namespace PrivaNex.Civil3D.Styles.FindReplace
{
    public static class Commands
    {

        /// <summary>
        /// CommandFlags.Session runs the handler in the application context. Only
        /// Autodesk.AutoCAD.Runtime.Exception is caught, so any other exception type passes out of
        /// the command.
        /// </summary>
        [Acad.Runtime.CommandMethod("cmi_c3d_style_fr", Acad.Runtime.CommandFlags.Session)]
        public static void RunFindReplaceStyles()
        {
            try
            {

                // The constructor does all the work, including showing the window modally, so this
                // line returns only after the window closes.
                new FindReplace();
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                MessageBox.Show(string.Format("Error: {0}", ex.Message), "Find Replace Styles Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        [Acad.Runtime.CommandMethod("cmi_c3d_style_bmtoggle", Acad.Runtime.CommandFlags.Session)]
        public static void RunBackgroundMaskToggle()
        {
            try
            {

                // Construction runs the whole prompt and replacement, and a cancelled prompt
                // simply returns from the constructor.
                new BackgroundMask();
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                MessageBox.Show(string.Format("Error: {0}", ex.Message), "Background Mask Toggle Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// This command has no Session flag, so it runs in the document context, and it still takes
        /// an explicit document lock. The HandleProcessCorruptedStateExceptions attribute lets this
        /// method's catch blocks receive corrupted-state exceptions that the .NET Framework would
        /// otherwise not hand to managed code.
        /// </summary>
        [Acad.Runtime.CommandMethod("test1")]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        public static void TestLinetypeProblem()
        {
            using (Acad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Acad.DatabaseServices.Transaction tr = Acad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
                {
                    // Both style names are fixed. Only the linetype read below sits inside a try,
                    // so a failure in these lookups is not handled in this method.
                    Acad.DatabaseServices.ObjectId id = Civ.ApplicationServices.CivilApplication.ActiveDocument.Styles.LabelStyles.PipeLabelStyles.PlanProfileLabelStyles["Name Only"];
                    Civ.DatabaseServices.Styles.LabelStyle parent = tr.GetObject(id, Acad.DatabaseServices.OpenMode.ForRead) as Civ.DatabaseServices.Styles.LabelStyle;

                    // Indexing a label style by name yields the ObjectId of one of its child
                    // styles.
                    Acad.DatabaseServices.ObjectId subID = parent["(E) Name Only"];
                    Civ.DatabaseServices.Styles.LabelStyle sub = tr.GetObject(subID, Acad.DatabaseServices.OpenMode.ForRead) as Civ.DatabaseServices.Styles.LabelStyle;
                    Acad.DatabaseServices.ObjectIdCollection oIDs = sub.GetComponents(Civ.DatabaseServices.Styles.LabelStyleComponentType.Text);
                    // Only the first text component of the child style is examined.
                    Acad.DatabaseServices.ObjectId oid = oIDs[0];
                    Civ.DatabaseServices.Styles.LabelStyleTextComponent textComp = tr.GetObject(oid, Acad.DatabaseServices.OpenMode.ForRead) as Civ.DatabaseServices.Styles.LabelStyleTextComponent;

                    try
                    {
                        // The value is read and discarded. What matters is whether reading
                        // Border.Linetype throws, and if it does, its message is shown.
                        string linetype = textComp.Border.Linetype.Value;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }

                    // Committing after read-only access ends the transaction normally rather than
                    // aborting it.
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Lists every TextStyles record as type, style name, path and value, then passes "romans"
        /// to Replace.
        /// </summary>
        public static void Test()
        {
            Acad.EditorInput.Editor ed = Acad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            var records = new PrivaNex.Civil3D.Styles.FindReplace.Records.TextStyles(Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument, Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument);
            foreach (PrivaNex.Civil3D.Styles.FindReplace.Records.Property record in records)
            {
                // A record without a Style is printed with a fixed tag in place of its type and
                // name, because Style.Name would need a Style.
                if (record.Style == null)
                {
                    ed.WriteMessage(string.Format("\n {0}  {1}  {2}", "DefaultLabelStyle", record.Path, record.Value));
                    continue;
                }

                ed.WriteMessage(string.Format("\n {0}  {1}  {2}  {3}", record.StyleType, record.Style.Name, record.Path, record.Value));
            }

            records.Replace("romans");
        }

        public static void Test2()
        {
            Acad.EditorInput.Editor ed = Acad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            var records = new PrivaNex.Civil3D.Styles.FindReplace.Records.Layers(Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument, Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument, "0");
            // RecordsUnfiltered is iterated here rather than the collection itself.
            foreach (var record in records.RecordsUnfiltered)
            {
                // This line reads record.Style.Name before the null check below, so it needs Style set
                // whenever Value is null.
                if (record.Value == null) ed.WriteMessage("\n" + record.Style.Name + " " + record.PropertyInfo.Name + " " + record.PropertyInfo.PropertyType.Name);
                if (record.Style == null)
                {
                    continue;
                }

                // The cast throws only when Value holds a non-null object that is not a string,
                // and that case prints the style, the property name and its type. A null Value
                // casts without error.
                try
                {
                    string str = (string)record.Value;
                }
                catch
                {

                    ed.WriteMessage("\n" + record.Style.Name + " " + record.PropertyInfo.Name + " " + record.PropertyInfo.PropertyType.Name);
                }
            }

            records.Replace("drew");
        }

        public static void Test3()
        {
            Acad.EditorInput.Editor ed = Acad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            // Follows the same print-then-Replace pattern as Test, using Blocks records and a "No
            // Style" tag.
            var records = new PrivaNex.Civil3D.Styles.FindReplace.Records.Blocks(Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument, Autodesk.Civil.ApplicationServices.CivilApplication.ActiveDocument);
            foreach (PrivaNex.Civil3D.Styles.FindReplace.Records.Property record in records)
            {
                if (record.Style == null)
                {
                    ed.WriteMessage(string.Format("\n {0}  {1}  {2}", "No Style", record.Path, record.Value));
                    continue;
                }

                ed.WriteMessage(string.Format("\n {0}  {1}  {2}  {3}", record.StyleType, record.Style.Name, record.Path, record.Value));
            }

            records.Replace("drew");
        }

        /// <summary>
        /// Opens the first mass haul view style for write and commits without changing it. Index 0
        /// needs at least one such style in the drawing.
        /// </summary>
        public static void Test4()
        {
            var doc = Civ.ApplicationServices.CivilApplication.ActiveDocument;
            Acad.DatabaseServices.ObjectId id = doc.Styles.MassHaulViewStyles[0];
            Acad.DatabaseServices.Database db = Acad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            using (Acad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
            {

                using (Acad.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var style = tr.GetObject(id, Acad.DatabaseServices.OpenMode.ForWrite) as Civ.DatabaseServices.Styles.MassHaulViewStyle;
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Prints the plan display style layer of the first intersection style, sets it to C-ANNO
        /// and commits the change.
        /// </summary>
        public static void Test5()
        {
            Acad.EditorInput.Editor ed = Acad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            var doc = Civ.ApplicationServices.CivilApplication.ActiveDocument;
            Acad.DatabaseServices.ObjectId id = doc.Styles.IntersectionStyles[0];
            Acad.DatabaseServices.Database db = Acad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
                using (Acad.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
                {
                    var style = tr.GetObject(id, Acad.DatabaseServices.OpenMode.ForWrite) as Civ.DatabaseServices.Styles.IntersectionStyle;

                    Civ.DatabaseServices.Styles.DisplayStyle ds = style.GetDisplayStylePlan();
                    ed.WriteMessage("\n" + ds.Layer);
                    ds.Layer = "C-ANNO";
                    tr.Commit();
                }
        }

        /// <summary>
        /// Opens the "Standard" alignment line label style and its child "Standard [Child]" for
        /// write. It turns on background masking for the child's dragged state and for each text
        /// component's border, then shows each border linetype.
        /// </summary>
        public static void Test6()
        {
            Acad.DatabaseServices.ObjectId id = Civ.ApplicationServices.CivilApplication.ActiveDocument.Styles.LabelStyles.AlignmentLabelStyles.LineLabelStyles["Standard"];
            using (Acad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Acad.DatabaseServices.Transaction tr = Acad.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
                {
                    Civ.DatabaseServices.Styles.LabelStyle parent = tr.GetObject(id, Acad.DatabaseServices.OpenMode.ForWrite) as Civ.DatabaseServices.Styles.LabelStyle;
                    Acad.DatabaseServices.ObjectId subID = parent["Standard [Child]"];
                    Civ.DatabaseServices.Styles.LabelStyle child = tr.GetObject(subID, Acad.DatabaseServices.OpenMode.ForWrite) as Civ.DatabaseServices.Styles.LabelStyle;


                    Acad.DatabaseServices.ObjectIdCollection oidcTypeText = child.GetComponents(Civ.DatabaseServices.Styles.LabelStyleComponentType.Text);

                    foreach (Acad.DatabaseServices.ObjectId objectId in oidcTypeText)
                    {
                        Civ.DatabaseServices.Styles.LabelStyleTextComponent textComp = tr.GetObject(objectId, Acad.DatabaseServices.OpenMode.ForWrite) as Civ.DatabaseServices.Styles.LabelStyleTextComponent;
                        // This sits inside the loop, so it is set once per text component with the
                        // same value, and not at all when the child has no text components.
                        child.Properties.DraggedStateComponents.UseBackgroundMask.Value = true;
                        textComp.Border.BackgroundMask.Value = true;
                        try
                        {
                            string linetype = textComp.Border.Linetype.Value;
                            System.Windows.MessageBox.Show(linetype);
                        }
                        catch (Autodesk.AutoCAD.Runtime.Exception ex)
                        {
                            // Shows the inner exception, or the exception itself when it has none.
                            System.Windows.MessageBox.Show((ex.InnerException ?? ex).ToString());
                            // The rethrow skips tr.Commit, so disposing the uncommitted
                            // transaction aborts every mask change made in this run.
                            throw;
                        }
                    }

                    // Committing here keeps the mask changes for all the text components.
                    tr.Commit();
                }
            }
        }
    }
}
