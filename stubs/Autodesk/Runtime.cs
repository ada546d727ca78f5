// Stands in for the host (AutoCAD/Civil 3D): its runtime types (errors, command and add-in
// registration, progress meter, runtime classes), with only the members the project calls.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("acad")]

namespace Autodesk.AutoCAD.Runtime
{
    public enum ErrorStatus { NullObjectId, UnknownHandle, WasErased, KeyNotFound, DuplicateRecordName, NoActiveTransactions, FileNotFound }

    public partial class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus) : base("e" + errorStatus) { ErrorStatus = errorStatus; }
        public ErrorStatus ErrorStatus { get; }
    }

    public enum CommandFlags { Modal, Session }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public partial class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public CommandMethodAttribute(string globalName, CommandFlags flags) : this(globalName) { Flags = flags; }
        public string GlobalName { get; }
        public CommandFlags Flags { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    public partial class ExtensionApplicationAttribute : Attribute
    {
        public ExtensionApplicationAttribute(Type type) { Type = type; }
        public Type Type { get; }
    }

    public partial interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    /// <summary>The host's status-bar progress: it only counts.</summary>
    public partial class ProgressMeter : IDisposable
    {
        public int Limit { get; private set; }
        public int Position { get; private set; }
        public void Start(string displayString) { Position = 0; }
        public void SetLimit(int max) { Limit = max; }
        public void MeterProgress() { Position++; }
        public void Stop() { }
        public void Dispose() { }
    }

    public partial class RXObject
    {
        public static RXClass GetClass(Type type) => new RXClass(type);
    }

    public partial class RXClass
    {
        internal RXClass(Type type) { Type = type; }
        internal Type Type { get; }
        /// <summary>
        /// This stub gives the .NET class name, such as Line, where the host gives the ObjectARX
        /// class name, such as AcDbLine.
        /// </summary>
        public string Name => Type.Name;
        public bool IsDerivedFrom(RXClass other) => other.Type.IsAssignableFrom(Type);
    }
}
