// Stands in for the host (AutoCAD): its pickers (file, colour, linetype, lineweight, plot style),
// with only the members the project calls. Each asks on the active drawing's command line, as the
// host does with its dialogs turned off: Enter or Cancel is Cancel, an answer not on offer asks again.
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Autodesk.AutoCAD.Windows
{
    internal static class Dialog
    {
        internal static DialogResult Ask(string message, Func<string, bool> take)
        {
            Editor editor = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptResult answer;
            while ((answer = editor.GetString(new PromptStringOptions(message) { AllowSpaces = true, AllowNone = true })).Status == PromptStatus.OK)
            {
                if (take(answer.StringResult)) return DialogResult.OK;
                editor.WriteMessage("\nNot on offer: " + answer.StringResult);
            }
            return DialogResult.Cancel;
        }

        internal static Database Database => Application.DocumentManager.MdiActiveDocument.Database;

        internal static bool IsByBlockByLayer(string answer) =>
            answer.Equals("ByBlock", StringComparison.OrdinalIgnoreCase) || answer.Equals("ByLayer", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>File names are separated by ";" and must exist.</summary>
    public partial class OpenFileDialog
    {
        public enum OpenFileDialogFlags { AllowMultiple = 1 }

        private readonly string title;
        private readonly OpenFileDialogFlags flags;
        private string[] filenames = new string[0];

        /// <summary>
        /// The stub ignores defaultName, extension and dialogName, so any existing file is taken
        /// whatever its extension, whereas the host's dialog starts from the default name and
        /// filters by the extension.
        /// </summary>
        public OpenFileDialog(string title, string defaultName, string extension, string dialogName, OpenFileDialogFlags flags)
        {
            this.title = title;
            this.flags = flags;
        }

        public string[] GetFilenames() => (string[])filenames.Clone();

        public DialogResult ShowDialog() => Dialog.Ask("\n" + title + ": ", a =>
        {
            string[] names = a.Split(';').Select(n => n.Trim()).ToArray();
            if (!names.All(System.IO.File.Exists) || names.Length > 1 && (flags & OpenFileDialogFlags.AllowMultiple) == 0) return false;
            filenames = names;
            return true;
        });
    }

    /// <summary>An index 1-255, or ByLayer/ByBlock where included.</summary>
    public partial class ColorDialog
    {
        public bool IncludeByBlockByLayer { get; set; }
        public Color Color { get; set; }

        /// <summary>
        /// Only an index colour is taken, and the Color already set is not offered as a default;
        /// the host's dialog also offers true colours and colour books.
        /// </summary>
        public DialogResult ShowDialog() => Dialog.Ask("\nColor: ", a =>
        {
            if (short.TryParse(a, out short index) && index >= 1 && index <= 255) Color = Color.FromColorIndex(ColorMethod.ByAci, index);
            else if (IncludeByBlockByLayer && Dialog.IsByBlockByLayer(a))
                Color = a.Equals("ByLayer", StringComparison.OrdinalIgnoreCase) ? Color.FromColorIndex(ColorMethod.ByLayer, 256) : Color.FromColorIndex(ColorMethod.ByBlock, 0);
            else return false;
            return true;
        });
    }

    /// <summary>A linetype of the active drawing by name.</summary>
    public partial class LinetypeDialog
    {
        public bool IncludeByBlockByLayer { get; set; }
        public ObjectId Linetype { get; set; }

        public DialogResult ShowDialog() => Dialog.Ask("\nLinetype: ", a =>
        {
            var table = (LinetypeTable)Dialog.Database.LinetypeTableId.Object;
            if (!table.Has(a) || Dialog.IsByBlockByLayer(a) && !IncludeByBlockByLayer) return false;
            Linetype = table[a];
            return true;
        });
    }

    /// <summary>A lineweight by name.</summary>
    public partial class LineWeightDialog
    {
        public bool IncludeByBlockByLayer { get; set; }
        public LineWeight LineWeight { get; set; }

        public DialogResult ShowDialog() => Dialog.Ask("\nLineweight: ", a =>
        {
            // Answers are LineWeight member names, matched without case, where the host's dialog
            // lists the widths to pick from.
            if (!Enum.GetNames(typeof(LineWeight)).Contains(a, StringComparer.OrdinalIgnoreCase) || Dialog.IsByBlockByLayer(a) && !IncludeByBlockByLayer) return false;
            LineWeight = (LineWeight)Enum.Parse(typeof(LineWeight), a, true);
            return true;
        });
    }

    /// <summary>A named plot style of the active drawing, or ByLayer/ByBlock where included.</summary>
    public partial class PlotStyleDialog
    {
        public bool IncludeByBlockByLayer { get; set; }
        public string PlotStyle { get; set; }

        public DialogResult ShowDialog() => Dialog.Ask("\nPlot style: ", a =>
        {
            var styles = (DBDictionary)Dialog.Database.PlotStyleNameDictionaryId.Object;
            if (!(styles.Contains(a) || Dialog.IsByBlockByLayer(a) && IncludeByBlockByLayer)) return false;
            PlotStyle = a;
            return true;
        });
    }
}
