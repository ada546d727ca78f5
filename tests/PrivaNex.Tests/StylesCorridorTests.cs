/*
 * Tests run the PrivaNex.EvdeTix style import, global style editing and corridor utility jobs in
 * new drawings, then check the drawing's styles, subassemblies and assemblies. A form a command
 * shows is caught by `working`, which polls the open forms on a timer while the command runs. Its
 * controls are looked up by name and worked through clicks or protected handlers called by
 * reflection. `editing` builds on `working` and `pick`: it ticks styles, sets the prefix and
 * creator, runs the test's extra steps, then presses OK. The corridor jobs are made without
 * running a constructor, given their private fields, and then have their private steps called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;
using Autodesk.Civil.DatabaseServices.Styles;
using PrivaNex.AutoCAD.Dictionary;
using PrivaNex.Civil3D.Objects;
using PrivaNex.EvdeTix.CorridorUtilities;
using PrivaNex.EvdeTix.CorridorUtilities.DeleteAssemblies;
using PrivaNex.EvdeTix.CorridorUtilities.RenameSubassemblies;
using PrivaNex.EvdeTix.Styles.GlobalEditing;
using PrivaNex.EvdeTix.Styles.Import;
using PrivaNex.EvdeTix.Styles.TreeView;
using PrivaNex.WPF.ViewModel;
using Xunit;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using CivilAssembly = Autodesk.Civil.DatabaseServices.Assembly;
using EditCommands = PrivaNex.EvdeTix.Styles.GlobalEditing.Commands;
using Forms = System.Windows.Forms.Application;
using StyleDrawing = PrivaNex.Civil3D.Styles.Data.Drawing;
using Subassembly = Autodesk.Civil.DatabaseServices.Subassembly;
using TableStyle = Autodesk.Civil.DatabaseServices.Styles.TableStyle;
using Xrecord = PrivaNex.EvdeTix.CorridorUtilities.RenameSubassemblies.Xrecord;

namespace PrivaNex.Tests
{
    /// <summary>PrivaNex.EvdeTix's style and corridor jobs; WinForms forms are worked under Xvfb, WPF windows through their view models.</summary>
    public class StylesCorridorTests
    {
        [Fact]
        public void ImportStylesExportsTheCheckedStyleOfTheDrawingItOpenedAndClosesThatDrawing()
        {
            string file = Path.GetTempFileName();
            Drawing.New();
            Document target = Drawing.New(file);
            StyleCollectionBase surfaceStyles = CivilApplication.ActiveDocument.Styles.SurfaceStyles;
            // Erasing the target's own "Standard" means the single "Standard" style found
            // afterwards can only have come in through the import.
            style(surfaceStyles["Standard"]).Erase();
            Document source = null;

            working<ImportStyles>(PrivaNex.EvdeTix.Styles.Import.Commands.RunImportStyles, form =>
            {
                click(form, "btnOpenDwg");
                // The form's export drawing is read straight after the open, while it is still
                // listed, so the asserts can later check that it was closed.
                source = form.ExportDoc;
                pick(form.Drawings.Find(d => d.Document == source), "SurfaceStyles", "Standard");
                // Mono's OK button (DialogResult OK) closes a modal form before its Click handler runs; the host's runs the handler first.
                call(form, "btnOkay_Click", null, EventArgs.Empty);
            });

            // The opened drawing is the temp file, and the one ticked style reached the target.
            // The source is then no longer open, and the target is active again.
            Assert.Equal(file, source.Name);
            Assert.Equal("Standard", style(Assert.Single(surfaceStyles)).Name);
            Assert.DoesNotContain(source, Application.DocumentManager.Cast<Document>());
            Assert.Same(target, Application.DocumentManager.MdiActiveDocument);
        }

        [Fact]
        public void EditStylesAllPrefixesTheCheckedStylesAndSetsTheirCreatedBy()
        {
            Drawing.New();
            StyleCollectionBase styles = CivilApplication.ActiveDocument.Styles.AlignmentStyles;
            styles.Add("Lane");
            styles.Add("Curb");

            // The extra action is empty, so only the prefix and creator set by `editing` are
            // applied.
            editing<EditStylesAll>(EditCommands.RunEditStylesAll, "AlignmentStyles", form => { });

            // "Standard" was not ticked, so it keeps its name and its creator, the current user
            // name, while only "Lane" and "Curb" change.
            Assert.Equal(new[] { "Standard", "X-Lane", "X-Curb" }, styles.Select(id => style(id).Name));
            Assert.Equal(new[] { Environment.UserName, "Ann", "Ann" }, styles.Select(id => style(id).CreateBy));
        }

        [Fact]
        public void EditStylesTableEditsTheCheckedTableStylesIncludingTheirDataTextHeight()
        {
            Drawing.New();
            TableStyleCollection styles = CivilApplication.ActiveDocument.Styles.TableStyles.PointTableStyles;
            styles.Add("Lane");
            styles.Add("Curb");

            editing<EditStylesTable>(EditCommands.RunEditStylesTable, "PointTableStyles", form =>
            {
                find<CheckBox>(form, "cbEditTextSettings").Checked = true;
                var height = find<TextBox>(form, "tbDataStyleHeight");
                height.Text = "0.6";
                // `OnLeave` is protected and no focus change happens under test, so it is invoked
                // by reflection to make the box commit the typed height.
                typeof(Control).GetMethod("OnLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(height, new object[] { EventArgs.Empty });
            });

            TableStyle[] edited = styles.Select(id => (TableStyle)style(id)).ToArray();
            Assert.Equal(new[] { "Standard", "X-Lane", "X-Curb" }, edited.Select(s => s.Name));
            Assert.Equal(new[] { Environment.UserName, "Ann", "Ann" }, edited.Select(s => s.CreateBy));
            // The 0.6 typed in the box is stored as 0.05, one twelfth of it. Rounding to 9 places
            // removes floating-point noise before the exact comparison, and the unticked
            // "Standard" keeps 0.1.
            Assert.Equal(new[] { 0.1, 0.05, 0.05 }, edited.Select(s => Math.Round(s.DataTextHeight, 9)));
        }

        [Fact]
        public void EditStylesTableKeepsTheScalesAndHeightsItShowsInACommaDecimalCulture()
        {
            Drawing.New();
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // A comma-decimal culture checks that the form's formatting and parsing agree. The old
            // culture is restored in `finally` so that later tests on this thread are unaffected.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                working<EditStylesTable>(EditCommands.RunEditStylesTable, form =>
                {
                    var height = find<TextBox>(form, "tbDataStyleHeight");
                    // Leaving the box unchanged must reformat its value without losing it: four
                    // decimals and an inch mark, with a comma.
                    call(height, "OnLeave", EventArgs.Empty); // left as shown
                    Assert.Equal("1,2000\"", height.Text);

                    DataGridView grid = componentGrid(form);
                    int scale = grid.Columns["LTScale"].Index;
                    grid.Rows[0].Cells[scale].Value = "2,5";
                    call(grid, "OnCellEndEdit", new DataGridViewCellEventArgs(scale, 0));
                    // The second end-edit parses the form's own "2,5000" again, so the value
                    // survives a round trip through the comma culture.
                    call(grid, "OnCellEndEdit", new DataGridViewCellEventArgs(scale, 0)); // edited again, as shown
                    Assert.Equal("2,5000", grid.Rows[0].Cells[scale].Value);

                    grid.Rows[1].Selected = true;
                    ComponentDisplay display = find<ComponentDisplay>(form, "componentDisplay");
                    // With row 1 selected, the right-click opens the scale menu, and Enter on its
                    // default text sets that row to "1,0000".
                    rightClick(grid, scale, 1);
                    call(display, "gvTextBox_KeyPress", null, new KeyPressEventArgs('\r')); // Enter on the default text
                    Assert.Equal("1,0000", grid.Rows[1].Cells[scale].Value);
                    // Cancel closes the form without saving what was tested.
                    click(form, "btnCancel");
                });
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void EditStylesTableLinetypeScaleMenuLeftByEscapeOrAClickElsewhereChangesNoRow()
        {
            Drawing.New();

            working<EditStylesTable>(EditCommands.RunEditStylesTable, form =>
            {
                DataGridView grid = componentGrid(form);
                int scale = grid.Columns["LTScale"].Index;
                grid.Rows[0].Cells[scale].Value = "2.5000";
                grid.Rows[0].Selected = true;
                // The menu is a private field of the component display, read by reflection so it
                // can be closed with a chosen reason.
                var menu = (ContextMenuStrip)field(find<ComponentDisplay>(form, "componentDisplay"), "gvContextMenuTextBox");
                foreach (var reason in new[] { ToolStripDropDownCloseReason.Keyboard, ToolStripDropDownCloseReason.AppClicked })
                {
                    rightClick(grid, scale, 0);
                    // Closing by Escape (Keyboard) or by a click elsewhere (AppClicked) must not
                    // write the menu's text into the row.
                    menu.Close(reason);
                    Assert.Equal("2.5000", grid.Rows[0].Cells[scale].Value);
                }
                click(form, "btnCancel");
            });
        }

        [Fact]
        public void EditStylesTableKeepsItsTemporaryTableStyleWhileOpenAndRemovesItWhenClosed()
        {
            Drawing.New();
            TableStyleCollection styles = CivilApplication.ActiveDocument.Styles.TableStyles.PointTableStyles;
            // With "Standard" erased, the temporary style is the only table style while the form
            // is open, and the collection is empty after it closes.
            style(styles["Standard"]).Erase();

            working<EditStylesTable>(EditCommands.RunEditStylesTable, form =>
            {
                Assert.Equal("evdetix_temptablestyle", style(Assert.Single(styles)).Name);
                click(form, "btnCancel");
            });

            Assert.Empty(styles);
        }

        [Fact]
        public void RenameSubassembliesNamesThemBySideNumbersAClashAndStoresTheAbbreviations()
        {
            Drawing.New("\n");
            assembly("Road", ("a", "Subassembly.LaneSuperelevationAOR", SubassemblySideType.Left), ("b", "Subassembly.LaneSuperelevationAOR", SubassemblySideType.Right),
                ("c", "BasicCurb", SubassemblySideType.Left), ("d", "BasicCurb", SubassemblySideType.Left), ("e", "Subassembly.MarkPoint", null));
            // The job type is looked up by name in the EvdeTix assembly, in the namespace of
            // `NameMappings`, and created without its constructor. Only the fields the rename
            // steps read are then set.
            object job = FormatterServices.GetUninitializedObject(typeof(EvdeTix.Commands).Assembly.GetType(typeof(NameMappings).Namespace + ".RenameSubassemblies"));
            set(job, "ed", Application.DocumentManager.MdiActiveDocument.Editor);
            // `getAssembliesOnScreen` prompts through the editor stored in "ed" just before.
            var assemblies = new Assemblies((ObjectIdCollection)call(job, "getAssembliesOnScreen"));
            var mappings = new NameMappings(assemblies);
            mappings.Single(m => m.Name == "BasicCurb").Abbreviation = "CURB"; // as typed in the window
            set(job, "_assemblies", assemblies);
            set(job, "_nameMappings", mappings);

            call(job, "proceedWithRename");
            // As the command stores them after the rename.
            new SettingsDictionary("EVDETIX_SETTINGS", "RENAME_SUBASSEMBLIES_SETTINGS").Data = Serialization.SerializeXrecordData(new Xrecord(mappings));

            // Each name is the assembly name, the abbreviation and the side (LT or RT, none when
            // the side is null). Class names are shortened to their capitals without the
            // "Subassembly." prefix, so LaneSuperelevationAOR becomes LSAOR. The second left
            // "CURB" clashes with the first and gets " 1".
            Assert.Equal(new[] { "Road LSAOR LT", "Road LSAOR RT", "Road CURB LT", "Road CURB LT 1", "Road MP" },
                CivilApplication.ActiveDocument.SubassemblyCollection.Select(id => ((Subassembly)id.Object).Name));
            // Mappings built over an empty assembly list still yield all five abbreviations, side
            // ones included, so they come from the stored settings.
            Assert.Equal("CURB LSAOR LT MP RT", string.Join(" ", new NameMappings(new Assemblies()).Select(m => m.Abbreviation)));
        }

        [Fact]
        public void DeleteAssembliesOffersOnlyUnusedAssembliesAndErasesTheTickedOnes()
        {
            Drawing.New();
            ObjectId used = assembly("Road"), spare = assembly("Spare"), kept = assembly("Kept");
            // The corridor uses "Road", so it must be left out of the offered rows and survive the
            // delete.
            Drawing.Add(new Corridor("Main", new[] { new[] { used } }));
            var job = (DeleteAssemblies)FormatterServices.GetUninitializedObject(typeof(DeleteAssemblies));
            var offered = new Assemblies(false);
            var rows = new AssemblyViewModels(offered);
            // Only the unused assemblies are offered, in name order.
            Assert.Equal(new[] { "Kept", "Spare" }, rows.Select(r => r.Name));
            rows[0].Include = false; // "Kept" unticked in the window
            set(job, "_assemblies", offered);

            call(job, "proceedWithDelete");

            // Only the ticked, unused "Spare" is erased.
            Assert.Equal(new[] { false, true, false }, new[] { used, spare, kept }.Select(id => id.IsErased));
        }

        private static StyleBase style(ObjectId id) => (StyleBase)id.Object;

        private static ObjectId assembly(string name, params (string name, string className, SubassemblySideType? side)[] subassemblies)
        {
            var made = new CivilAssembly(name);
            Drawing.Add(made);
            // Each subassembly is added after its assembly so that it can refer to the assembly's
            // ObjectId.
            foreach (var s in subassemblies) Drawing.Add(new Subassembly(s.name, s.className, s.side, made.ObjectId));
            return made.ObjectId;
        }

        private static object call(object target, string method, params object[] arguments) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, arguments);

        private static object field(object target, string name) => target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);

        /// <summary>The component display's grid, its tab shown and "Modify display" ticked.</summary>
        private static DataGridView componentGrid(Form form)
        {
            find<TabControl>(form, "tcEditTableStyles").SelectedTab = find<TabPage>(form, "Display");
            find<CheckBox>(form, "cbModifyDisplay").Checked = true;
            return find<DataGridView>(form, "gvComponentDisplay");
        }

        /// <summary>A right-click on the grid's cell, which opens the column's menu.</summary>
        private static void rightClick(DataGridView grid, int column, int row)
        {
            System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
            // The point two pixels inside the cell's top-left corner makes the grid's hit test
            // land on that cell.
            call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0));
        }

        private static void set(object target, string field, object value) => target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);

        /// <summary>As the style tree's window: none ticked but the named styles of the category, then OK.</summary>
        private static void pick(StyleDrawing drawing, string category, params string[] names)
        {
            var tree = new CategoriesViewModel(drawing);
            // Everything is unticked first, so only the named styles are ticked when OK is run.
            tree.CheckNoneCommand.Execute(null);
            foreach (StyleViewModel node in nodes(tree.CategoryViewModels).OfType<CategoryViewModel>().Single(c => c.Name == category).Children)
                if (names.Contains(node.Name)) node.IsChecked = true;
            tree.OKCommand.Execute(null);
        }

        /// <summary>
        /// Flattens the tree depth first, with each node listed before its children, so categories
        /// at any depth can be found by name.
        /// </summary>
        private static IEnumerable<TreeViewItemViewModel> nodes(IEnumerable<TreeViewItemViewModel> level) => level.SelectMany(n => nodes(n.Children).Prepend(n));

        /// <summary>In the editing form: "Lane" and "Curb" of the category ticked in the active drawing, prefix "X-", created by "Ann", more, then OK.</summary>
        private static void editing<T>(Action command, string category, Action<T> more) where T : Form
        {
            // The drawing is captured before the command runs, so styles are picked in the drawing
            // that was active when it started.
            Document document = Application.DocumentManager.MdiActiveDocument;
            working<T>(command, form =>
            {
                pick(find<DrawingStyleSelection>(form, "drawingStyleSelection").Drawings.Find(d => d.Document == document), category, "Lane", "Curb");
                var prefix = find<EditStylePrefixSuffix>(form, "editStylePrefixSuffix");
                prefix.Checked = true;
                prefix.Prefix = "X-";
                var createdBy = find<EditStyleCreatedBy>(form, "editStyleCreatedBy");
                createdBy.Checked = true;
                createdBy.Value = "Ann";
                more(form);
                click(form, "btnOkay");
            });
        }

        /// <summary>
        /// Searches nested controls too and takes the first match. A missing name throws an
        /// IndexOutOfRangeException.
        /// </summary>
        private static T find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        private static void click(Form form, string button) => find<Button>(form, button).PerformClick();

        /// <summary>Runs the command and works the form it shows, once up (a modeless one when the command returns).</summary>
        private static void working<T>(Action command, Action<T> work) where T : Form
        {
            // The timer ticks on the UI thread while a modal form's loop runs inside `command()`.
            // The first tick that sees a form of type T works it once, and `shown` stops any
            // repeat.
            Exception failed = null;
            bool shown = false;
            void run(T form)
            {
                shown = true;
                try { Assert.True(form.Visible); work(form); }
                catch (Exception e) { failed = e; form.Close(); }
            }
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) => { if (!shown && Forms.OpenForms.OfType<T>().FirstOrDefault() is T form) run(form); };
                timer.Start();
                // Disposing the timer after the command returns stops further ticks.
                command();
            }
            // A modeless form is still open when the command returns without a tick having seen
            // it, so it is worked here and must be the only one of its type.
            if (!shown) run(Forms.OpenForms.OfType<T>().Single());
            if (failed != null) throw failed;
        }
    }
}
