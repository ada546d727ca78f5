// Stands in for the host (AutoCAD): its COM interop interfaces, with only the members the project
// calls. The stand-in's own objects implement them (ApplicationServices.cs).
namespace Autodesk.AutoCAD.Interop
{
    public partial interface IAcadApplication { }

    public partial interface AcadApplication : IAcadApplication { }

    public partial interface AcadDocument { }
}
