// Stands in for the host (AutoCAD): the editor (its command line) with its prompts, options and
// results, with only the members the project calls. Answers are read from Editor.Input, one a line,
// as a script gives them: a point "x,y[,z]", an entity by its handle, a selection as handles
// separated by spaces, numbers (angles in degrees), keywords and strings as typed. An empty line is
// Enter: the default keyword if there is one, else None where AllowNone, else the prompt asks
// again; "*Cancel*" or the end of the input is Cancel. Prompts, answers and messages go to stdout.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { OK, None, Keyword, Cancel, Error }

    public partial class KeywordCollection
    {
        private readonly List<string> keywords = new List<string>();
        public string Default { get; set; }
        public void Add(string globalName) => keywords.Add(globalName);

        public string GetDisplayString(bool showNoDefault) =>
            keywords.Count == 0 ? "" : "[" + string.Join("/", keywords) + "]" + (showNoDefault || Default == null ? "" : " <" + Default + ">");

        internal int Count => keywords.Count;
        internal string Match(string answer) => keywords.FirstOrDefault(k => k.StartsWith(answer, StringComparison.OrdinalIgnoreCase));
    }

    public abstract partial class PromptOptions
    {
        protected PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public bool AllowNone { get; set; }
        internal virtual string Text => Message + (Keywords.Count > 0 ? Keywords.GetDisplayString(false) + ": " : "");
    }

    public partial class PromptKeywordOptions : PromptOptions
    {
        public PromptKeywordOptions(string message) : base(message) { }
    }

    public partial class PromptStringOptions : PromptOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        /// <summary>
        /// AllowSpaces is ignored in this stub: GetString takes the whole trimmed line, spaces
        /// included, while AutoCAD ends the string at the first space when AllowSpaces is false.
        /// </summary>
        public bool AllowSpaces { get; set; }
    }

    public partial class PromptPointOptions : PromptOptions
    {
        public PromptPointOptions(string message) : base(message) { }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
        public bool UseDashedLine { get; set; }
    }

    public partial class PromptAngleOptions : PromptPointOptions
    {
        public PromptAngleOptions(string message) : base(message) { }
    }

    public partial class PromptDoubleOptions : PromptOptions
    {
        public PromptDoubleOptions(string message) : base(message) { }
        public bool AllowNegative { get; set; } = true;
        public bool AllowZero { get; set; } = true;
        // Enter where AllowNone answers the default when UseDefaultValue is set.
        public double DefaultValue { get; set; }
        public bool UseDefaultValue { get; set; }
    }

    public partial class PromptEntityOptions : PromptOptions
    {
        internal readonly List<Tuple<Type, bool>> AllowedClasses = new List<Tuple<Type, bool>>();
        internal string RejectMessage;
        public PromptEntityOptions(string message) : base(message) { }
        public void SetRejectMessage(string message) => RejectMessage = message;
        /// <summary>
        /// This stub accepts an allowed class at any time, while AutoCAD throws when
        /// AddAllowedClass is called before SetRejectMessage.
        /// </summary>
        public void AddAllowedClass(Type type, bool exactMatch) => AllowedClasses.Add(Tuple.Create(type, exactMatch));
    }

    public partial class PromptNestedEntityOptions : PromptOptions
    {
        public PromptNestedEntityOptions(string message) : base(message) { }
    }

    public partial class PromptSelectionOptions : PromptOptions
    {
        // Enter ends a selection (Error when nothing was selected).
        public PromptSelectionOptions() : base("\nSelect objects: ") { AllowNone = true; }
        public string MessageForAdding { get => Message; set => Message = value; }
        public bool AllowDuplicates { get; set; }
        public bool SingleOnly { get; set; }
        public event EventHandler<SelectionTextInputEventArgs> KeywordInput;
        internal override string Text => Message;
        internal void OnKeywordInput(string input) => KeywordInput?.Invoke(this, new SelectionTextInputEventArgs(input));
    }

    public partial class SelectionTextInputEventArgs : EventArgs
    {
        internal SelectionTextInputEventArgs(string input) { Input = input; }
        public string Input { get; }
    }

    public partial class PromptSaveFileOptions : PromptOptions
    {
        public PromptSaveFileOptions(string message) : base(message) { }
        public string Filter { get; set; }
        public string InitialDirectory { get; set; }
    }

    public partial class PromptResult
    {
        internal PromptResult() { }
        public PromptStatus Status { get; internal set; }
        public string StringResult { get; internal set; }
    }

    public partial class PromptPointResult : PromptResult
    {
        public Point3d Value { get; internal set; }
    }

    public partial class PromptDoubleResult : PromptResult
    {
        public double Value { get; internal set; }
    }

    public partial class PromptEntityResult : PromptResult
    {
        public ObjectId ObjectId { get; internal set; }
    }

    public partial class PromptNestedEntityResult : PromptEntityResult { }

    public partial class PromptSelectionResult : PromptResult
    {
        public SelectionSet Value { get; internal set; }
    }

    public partial class PromptFileNameResult : PromptResult { }

    public partial class SelectionSet
    {
        private readonly ObjectId[] ids;
        internal SelectionSet(ObjectId[] ids) { this.ids = ids; }
        public int Count => ids.Length;
        public ObjectId[] GetObjectIds() => (ObjectId[])ids.Clone();
    }

    public partial class SelectionFilter
    {
        private readonly TypedValue[] values;
        public SelectionFilter(TypedValue[] value) { values = value; }

        /// <summary>
        /// An entity passes when its DXF name is one of the filter's DxfCode.Start names (an "&lt;or"
        /// group of them, the only grouping the project uses, selects the same).
        /// </summary>
        internal bool Passes(Entity entity)
        {
            var names = values.Where(v => v.TypeCode == (int)DxfCode.Start).Select(v => (string)v.Value).ToList();
            return names.Count == 0 || names.Contains(entity.DxfName, StringComparer.OrdinalIgnoreCase);
        }
    }

    public partial class Editor
    {
        private readonly Document document;

        internal Editor(Document document) { this.document = document; }

        /// <summary>Where the answers come from: set by the host or a test.</summary>
        public static TextReader Input { get; set; } = TextReader.Null;

        private static TextWriter output => Console.Out;

        public void WriteMessage(string message) => output.Write(message);

        public void WriteMessage(string message, params object[] parameter) => output.Write(message, parameter);

        public PromptPointResult GetPoint(string message) => GetPoint(new PromptPointOptions(message));

        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            Point3d? point = null;
            PromptStatus status = ask(options, a => (point = parsePoint(a)) != null || fail("\nInvalid point."), out string answer);
            return new PromptPointResult { Status = status, StringResult = answer, Value = point ?? default(Point3d) };
        }

        public PromptDoubleResult GetDouble(string message) => GetDouble(new PromptDoubleOptions(message));

        public PromptDoubleResult GetDouble(PromptDoubleOptions options)
        {
            double value = 0;
            PromptStatus status = ask(options, a =>
                !double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? fail("\nRequires a number.")
                : !options.AllowNegative && value < 0 ? fail("\nValue must be positive.")
                : !options.AllowZero && value == 0 ? fail("\nValue must be nonzero.")
                : true, out string answer);
            if (status == PromptStatus.None && options.UseDefaultValue) { status = PromptStatus.OK; value = options.DefaultValue; }
            return new PromptDoubleResult { Status = status, StringResult = answer, Value = value };
        }

        /// <summary>The angle is typed in degrees and returned in radians.</summary>
        public PromptDoubleResult GetAngle(PromptAngleOptions options)
        {
            double value = 0;
            // This stub accepts only a typed number, while AutoCAD also accepts an angle shown by
            // picking points.
            PromptStatus status = ask(options, a => double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out value) || fail("\nRequires an angle."), out string answer);
            return new PromptDoubleResult { Status = status, StringResult = answer, Value = value * Math.PI / 180 };
        }

        public PromptResult GetString(PromptStringOptions options)
        {
            PromptStatus status = ask(options, a => true, out string answer);
            return new PromptResult { Status = status, StringResult = answer };
        }

        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            PromptStatus status = ask(options, a => fail("\nInvalid option keyword."), out string answer);
            return new PromptResult { Status = status == PromptStatus.Keyword ? PromptStatus.OK : status, StringResult = answer };
        }

        public PromptFileNameResult GetFileNameForSave(PromptSaveFileOptions options)
        {
            // This stub ignores Filter and InitialDirectory and takes the file name exactly as
            // typed, while AutoCAD applies them when it asks for the file.
            PromptStatus status = ask(options, a => true, out string answer);
            return new PromptFileNameResult { Status = status, StringResult = answer };
        }

        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            Entity picked = null;
            PromptStatus status = ask(options, a =>
            {
                picked = entity(a);
                if (picked == null) return false;
                return options.AllowedClasses.Count == 0 || options.AllowedClasses.Any(c => c.Item2 ? picked.GetType() == c.Item1 : c.Item1.IsInstanceOfType(picked))
                    || fail(options.RejectMessage);
            }, out string answer);
            return new PromptEntityResult { Status = status, StringResult = answer, ObjectId = status == PromptStatus.OK ? picked.ObjectId : ObjectId.Null };
        }

        public PromptNestedEntityResult GetNestedEntity(PromptNestedEntityOptions options)
        {
            Entity picked = null;
            PromptStatus status = ask(options, a => (picked = entity(a)) != null, out string answer);
            return new PromptNestedEntityResult { Status = status, StringResult = answer, ObjectId = status == PromptStatus.OK ? picked.ObjectId : ObjectId.Null };
        }

        /// <summary>One line of handles; entities the filter does not pass are left out. A keyword raises KeywordInput and asks again; Enter or nothing selected is Error.</summary>
        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            var ids = new List<ObjectId>();
            PromptStatus status;
            string answer;
            while ((status = ask(options, a => true, out answer)) == PromptStatus.Keyword) options.OnKeywordInput(answer);
            if (status == PromptStatus.OK)
                foreach (string handle in answer.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Entity picked = entity(handle);
                    if (picked != null && filter.Passes(picked) && (options.AllowDuplicates || !ids.Contains(picked.ObjectId))) ids.Add(picked.ObjectId);
                }
            if (options.SingleOnly && ids.Count > 1) ids.RemoveRange(1, ids.Count - 1);
            return selection(status == PromptStatus.None ? PromptStatus.Error : status, ids);
        }

        /// <summary>Every entity of the drawing's layouts that the filter passes.</summary>
        public PromptSelectionResult SelectAll(SelectionFilter filter) =>
            selection(PromptStatus.OK, document.Database.Objects.OfType<Entity>()
                .Where(e => !e.IsErased && (e.OwnerId.Object as BlockTableRecord)?.IsLayout == true && filter.Passes(e)).Select(e => e.ObjectId).ToList());

        private static PromptSelectionResult selection(PromptStatus status, List<ObjectId> ids) =>
            status == PromptStatus.OK && ids.Count == 0 ? new PromptSelectionResult { Status = PromptStatus.Error }
            : new PromptSelectionResult { Status = status, Value = status == PromptStatus.OK ? new SelectionSet(ids.ToArray()) : null };

        /// <summary>
        /// Asks until an answer is taken and returns its status; answer is the text taken or the
        /// keyword. take says whether the text is taken (having said why not).
        /// </summary>
        private static PromptStatus ask(PromptOptions options, Func<string, bool> take, out string answer)
        {
            while (true)
            {
                output.Write(options.Text);
                answer = Input.ReadLine();
                if (answer == null) return PromptStatus.Cancel;
                output.Write(answer);
                answer = answer.Trim();
                if (answer == "*Cancel*") return PromptStatus.Cancel;
                if (answer.Length == 0)
                {
                    if (options.Keywords.Default != null) answer = options.Keywords.Default;
                    else if (options.AllowNone) return PromptStatus.None;
                    else continue;
                }
                string keyword = options.Keywords.Count > 0 ? options.Keywords.Match(answer) : null;
                if (keyword != null)
                {
                    answer = keyword;
                    return PromptStatus.Keyword;
                }
                if (take(answer)) return PromptStatus.OK;
            }
        }

        private static bool fail(string message)
        {
            output.Write(message);
            return false;
        }

        private static Point3d? parsePoint(string text)
        {
            var parts = text.Split(',');
            var numbers = new double[3];
            if (parts.Length < 2 || parts.Length > 3) return null;
            for (int i = 0; i < parts.Length; i++)
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])) return null;
            return new Point3d(numbers[0], numbers[1], numbers[2]);
        }

        /// <summary>The live entity of the drawing with that handle, or null (having said so).</summary>
        private Entity entity(string handle)
        {
            if (long.TryParse(handle, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out long value)
                && document.Database.TryGetObjectId(new Handle(value), out ObjectId id) && id.Object is Entity found && !found.IsErased)
                return found;
            fail("\nNo entity has the handle " + handle + ".");
            return null;
        }
    }
}
